/*
 * Holds one stored entry: a numeric Id, title, URL, login, the password text in Pswd and a free
 * description, all plain get/set properties with no checks.
 */
namespace BusinessEntities.PasswordEntities
{
    public class PasswordEntity
    {
        private int _id;
        private string _title;
        private string _url;
        private string _login;
        private string _pswd;
        private string _description;

        public PasswordEntity() { }

        /// <summary>
        /// Defaults to 0, and nothing here keeps it unique across a list.
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
        public string Login
        {
            get { return _login; }
            set { _login = value; }
        }
        /// <summary>
        /// Stores the text exactly as given; this class performs no encryption.
        /// </summary>
        public string Pswd
        {
            get { return _pswd; }
            set { _pswd = value; }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
    }
}
