/*
 * Saves and loads beta-tester info, app user info and the blacklisted users as XML files through
 * XmlSerializer, behind one lazily created shared instance. The methods are explicit interface
 * implementations, so callers need an ITransverseAccess reference to use them. Each read or write
 * makes its own serializer and opens and closes its file within the call. A missing file on read
 * gives a new object or an empty list, never null. Unreadable XML is not caught here and surfaces
 * as the serializer's own exception.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using BusinessEntities.TransverseEntities;

namespace DataAccessLayer.TransverseDAL
{
    public sealed class TransverseAccess : ITransverseAccess
    {
        private static TransverseAccess instance = null;
        static readonly object padlock = new object();

        TransverseAccess() { }

        #region Properties

        public static TransverseAccess Instance
        {
            get
            {
                // The outer check skips the lock once the instance exists; the inner check stops a
                // thread that waited on the lock from creating another object.
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new TransverseAccess();
                        }
                    }
                }
                return instance;
            }
        }

        #endregion Properties

        #region SerializeMethods

        void ITransverseAccess.SerializeAppUserInfoDataEntity(AppUserInfosEntity entity, string filename)
        {
            XmlSerializer writer = new XmlSerializer(typeof(AppUserInfosEntity));
            // StreamWriter truncates an existing file, so each save replaces the previous content
            // rather than appending to it.
            using (StreamWriter wfile = new StreamWriter(filename))
            {
                writer.Serialize(wfile, entity);
            }
        }

        AppUserInfosEntity ITransverseAccess.DeserializeAppUserInfoDataEntity(string filename)
        {
            if (System.IO.File.Exists(filename))
            {
                AppUserInfosEntity entity;

                XmlSerializer reader = new XmlSerializer(typeof(AppUserInfosEntity));
                using (StreamReader rfile = new StreamReader(filename))
                {
                    entity = (AppUserInfosEntity)(reader.Deserialize(rfile));
                }
                return entity;
            }
            else
            {
                // A missing file is treated as a first run: the entity comes back as its own
                // constructor leaves it, not null.
                return new AppUserInfosEntity();
            }
        }

        void ITransverseAccess.SerializeBetaTesterInfoDataEntity(BetaTesterInfosDataEntity entity, string filename)
        {
            XmlSerializer writer = new XmlSerializer(typeof(BetaTesterInfosDataEntity));
            using (StreamWriter wfile = new StreamWriter(filename))
            {
                writer.Serialize(wfile, entity);
            }
        }

        BetaTesterInfosDataEntity ITransverseAccess.DeserializeBetaTesterInfoDataEntity(string filename)
        {
            if (System.IO.File.Exists(filename))
            {
                BetaTesterInfosDataEntity entity;

                XmlSerializer reader = new XmlSerializer(typeof(BetaTesterInfosDataEntity));
                using (StreamReader rfile = new StreamReader(filename))
                {
                    entity = (BetaTesterInfosDataEntity)(reader.Deserialize(rfile));
                }
                return entity;
            }
            else
            {
                return new BetaTesterInfosDataEntity();
            }
        }

        void ITransverseAccess.SerializeUsersBlackListedDataEntity(List<UserBlackListed> entities, string filename)
        {
            // The serializer is built for the list type itself, so the list is the XML root and
            // the file must be read back as the same list type.
            XmlSerializer writer = new XmlSerializer(typeof(List<UserBlackListed>));
            using (StreamWriter wfile = new StreamWriter(filename))
            {
                writer.Serialize(wfile, entities);
            }
        }

        List<UserBlackListed> ITransverseAccess.DeserializeUsersBlackListedDataEntity(string filename)
        {
            if (System.IO.File.Exists(filename))
            {
                List<UserBlackListed> entity;

                XmlSerializer reader = new XmlSerializer(typeof(List<UserBlackListed>));
                using (StreamReader rfile = new StreamReader(filename))
                {
                    entity = (List<UserBlackListed>)(reader.Deserialize(rfile));
                }
                return entity;
            }
            else
            {
                // When no file exists, an empty list stands for no blacklisted users, so callers
                // can iterate without a null check.
                return new List<UserBlackListed>();
            }
        }

        #endregion SerializeMethods

    }
}
