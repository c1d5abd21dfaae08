/*
 * Abstract base for AppUserInfosEntity and BetaTesterInfosDataEntity, holding a Guid id, last and
 * first name, Pseudo, e-mail and a culture id. The protected constructor means only subclasses can
 * create instances.
 */
using System;

namespace BusinessEntities.TransverseEntities
{
    public abstract class UserInfosEntity
    {
        private Guid _id;
        private string _lastname;
        private string _firstname;
        private string _pseudo;
        private string _email;
        private int _cultureId;

        protected UserInfosEntity() { }

        /// <summary>
        /// Defaults to Guid.Empty; nothing here generates a new Guid.
        /// </summary>
        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Lastname
        {
            get { return _lastname; }
            set { _lastname = value; }
        }
        public string Firstname
        {
            get { return _firstname; }
            set { _firstname = value; }
        }
        public string Pseudo
        {
            get { return _pseudo; }
            set { _pseudo = value; }
        }
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }
        /// <summary>
        /// Holds a plain int rather than a CultureEntity; nothing here matches it to a
        /// CultureEntity.Id.
        /// </summary>
        public int CultureId
        {
            get { return _cultureId; }
            set { _cultureId = value; }
        }
    }
}
