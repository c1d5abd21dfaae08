/*
 * Describes one blacklist record: a numeric Id, an application Guid and e-mail, an IP address, an
 * SMTP recipient, the targeted feature, whether it warns or blocks, a message, and two strings,
 * Iacv and Stdt. All members are plain get/set properties with no checks. A new instance has
 * Guid.Empty, PASSWORD_MODULE, WARNING and null strings until set.
 */
using System;

namespace BusinessEntities.TransverseEntities
{
    public class UserBlackListed
    {
        private int _id;
        private Guid _appId;
        private string _appEmail;
        private string _ipAddress;
        private string _smtpEmailTo;
        private BlackListFunctionality _functionality;
        private BlackListType _type; 
        private string _message;
        private string _iacv;
        private string _stdt;

        public UserBlackListed() { }

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public Guid AppId
        {
            get { return _appId; }
            set { _appId = value; }
        }
        public string AppEmail
        {
            get { return _appEmail; }
            set { _appEmail = value; }
        }
        public string IpAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }
        public string SmtpEmailTo
        {
            get { return _smtpEmailTo; }
            set { _smtpEmailTo = value; }
        }
        /// <summary>
        /// The public name is Fonctionality while the field is _functionality; any code that binds
        /// by property name must use the public spelling.
        /// </summary>
        public BlackListFunctionality Fonctionality
        {
            get { return _functionality; }
            set { _functionality = value; }
        }
        public BlackListType Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
        public string Iacv
        {
            get { return _iacv; }
            set { _iacv = value; }
        }
        public string Stdt
        {
            get { return _stdt; }
            set { _stdt = value; }
        }
    }
}
