/*
 * Ties a numeric culture id to a LanguageEntity and a CountryEntity and builds a readable label
 * from the two names.
 */
namespace BusinessEntities.TransverseEntities
{
    public class CultureEntity
    {
        private int _id;
        private LanguageEntity _language;
        private CountryEntity _country;

        public CultureEntity(int cultureId, LanguageEntity language, CountryEntity country)
        {
            Id = cultureId;
            Language = language;
            Country = country;
        }

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public LanguageEntity Language
        {
            get { return _language; }
            set { _language = value; }
        }
        public CountryEntity Country
        {
            get { return _country; }
            set { _country = value; }
        }
        public string CultureLabel
        {
            // Built fresh on each read: Language.Name "French" with Country.Name "Canada" gives
            // "French (Canada)". A null Language or Country throws a NullReferenceException here.
            get { return Language.Name + " (" + Country.Name + ")"; }
        }
    }
}
