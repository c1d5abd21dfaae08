/*
 * Names a continent by Code2 and Name and holds its countries. The constructor sets only the code
 * and name, so Countries stays null until a list is assigned.
 */
using System.Collections.Generic;

namespace BusinessEntities.TransverseEntities
{
    public class ContinentEntity
    {
        private string _code2;
        private string _name;
        private List<CountryEntity> _countries;

        /// <summary>
        /// Stores both arguments as given with no validation, so null or empty values are accepted.
        /// </summary>
        public ContinentEntity(string code2, string name)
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
        public List<CountryEntity> Countries
        {
            get { return _countries; }
            set { _countries = value; }
        }
    }
}
