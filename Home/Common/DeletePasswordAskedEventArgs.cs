/*
 * Event data holding the password entry that a delete request refers to, set once in the
 * constructor and exposed read-only.
 */
using System;
using BusinessEntities.PasswordEntities;

namespace Home.Common
{
    public class DeletePasswordAskedEventArgs : EventArgs
    {
        private PasswordEntity _passwordToDelete;

        public DeletePasswordAskedEventArgs(PasswordEntity passwordToDelete)
        {
            _passwordToDelete = passwordToDelete;
        }

        public PasswordEntity PasswordToDelete
        {
            get
            {
                return _passwordToDelete;
            }
        }
    }
}
