/*
 * Pairs a language code with a name, both set at construction and writable later; CultureEntity
 * uses Name as the first part of its label.
 */
namespace BusinessEntities.TransverseEntities
{
    public class LanguageEntity
    {
        private string _code;
        private string _name;

        public LanguageEntity(string code, string name)
        {
            Code = code;
            Name = name;
        }

        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
