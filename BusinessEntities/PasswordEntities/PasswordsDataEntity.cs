/*
 * Bundles the UserNameEncrypted string, a list of extra security strings, a DataVersionEntity and
 * the list of PasswordEntity items. The constructor creates neither the lists nor the version, so
 * all four members stay null until assigned.
 */
using System;
using System.Collections.Generic;

namespace BusinessEntities.PasswordEntities
{
    public class PasswordsDataEntity
    {
        private string _userNameEncrypted;
        private List<string> _additionnalSecurity;
        private DataVersionEntity _version;
        private List<PasswordEntity> _passwordList;

        public PasswordsDataEntity() { }

        public string UserNameEncrypted
        {
            get { return _userNameEncrypted; }
            set { _userNameEncrypted = value; }
        }
        public List<string> AdditionalSecurity
        {
            get { return _additionnalSecurity; }
            set { _additionnalSecurity = value; }
        }
        public DataVersionEntity Version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        /// The getter returns the live list, so items added through it are kept here; callers must
        /// assign a list before adding to it.
        /// </summary>
        public List<PasswordEntity> PasswordList
        {
            get { return _passwordList; }
            set { _passwordList = value; }
        }
    }
}
