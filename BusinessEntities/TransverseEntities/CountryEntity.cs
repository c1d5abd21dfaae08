/*
 * Pairs a country code with a name, both set at construction and still writable later;
 * CultureEntity reads Name to build its label.
 */
namespace BusinessEntities.TransverseEntities
{
    public class CountryEntity
    {
        private string _code2;
        private string _name;

        public CountryEntity(string code2, string name)
        {
            Code2 = code2;
            Name = name;
        }

        public string Code2
        {
            get { return _code2; }
            set { _code2 = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
