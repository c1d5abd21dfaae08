/*
 * Persists password data and general parameters as XML files through XmlSerializer, behind one
 * lazily created shared instance. The methods are explicit interface implementations, so callers
 * reach them only through an IPasswordAccess reference. Each call builds its own serializer and
 * opens and closes its file within the call, so no file state is kept between calls. A missing
 * password file yields an empty entity with empty lists, while a missing parameters file yields
 * null, so callers must handle the two reads differently.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using BusinessEntities.PasswordEntities;
using System.Xml.Schema;

namespace DataAccessLayer.PasswordDAL
{
    public sealed class PasswordAccess : IPasswordAccess
    {
        private static PasswordAccess instance = null;
        static readonly object padlock = new object();

        /// <summary>
        /// The constructor is private, so Instance is the only way to obtain an object.
        /// </summary>
        PasswordAccess() { }

        #region Properties

        public static PasswordAccess Instance
        {
            get
            {
                // The outer check avoids taking the lock once the instance exists; the inner check
                // stops a thread that waited on the lock from creating a second object.
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new PasswordAccess();
                        }
                    }
                }
                return instance;
            }
        }

        #endregion Properties

        #region SerializeMethods

        void IPasswordAccess.SerializePasswordsDataEntity(PasswordsDataEntity entity, string filename)
        {
            XmlSerializer writer = new XmlSerializer(typeof(PasswordsDataEntity));
            // StreamWriter overwrites an existing file, so each save replaces the whole previous
            // content.
            using (StreamWriter wfile = new StreamWriter(filename))
            {
                writer.Serialize(wfile, entity);
            }
        }

        PasswordsDataEntity IPasswordAccess.DeserializePasswordsDataEntity(string filename)
        {
            try
            {
                PasswordsDataEntity entity;

                if (System.IO.File.Exists(filename))
                {
                    XmlSerializer reader = new XmlSerializer(typeof(PasswordsDataEntity));
                    using (StreamReader rfile = new StreamReader(filename))
                    {
                        entity = (PasswordsDataEntity)(reader.Deserialize(rfile));
                    }
                    return entity;
                }
                else
                {
                    // With no file yet, both lists are created so callers can add to them without
                    // null checks.
                    entity = new PasswordsDataEntity();
                    entity.AdditionalSecurity = new List<string>();
                    entity.PasswordList = new List<PasswordEntity>();
                    return entity;
                }
            }
            catch (InvalidOperationException ex)
            {
                // XmlSerializer reports malformed or mismatched XML as InvalidOperationException,
                // which is rewrapped here with the cause kept as the inner exception; other
                // errors, such as IO failures, pass through unchanged.
                throw new Exception("Invalid content file", ex);
            }
        }

        void IPasswordAccess.SerializeGeneralParametersEntity(GeneralParametersEntity paramEntity, string filename)
        {
            XmlSerializer writer = new XmlSerializer(typeof(GeneralParametersEntity));
            using (StreamWriter wfile = new StreamWriter(filename))
            {
                writer.Serialize(wfile, paramEntity);
            }
        }

        GeneralParametersEntity IPasswordAccess.DeserializeGeneralParametersEntity(string filename)
        {
            if (File.Exists(filename))
            {
                GeneralParametersEntity entity;

                XmlSerializer reader = new XmlSerializer(typeof(GeneralParametersEntity));
                using (StreamReader rfile = new StreamReader(filename))
                {
                    entity = (GeneralParametersEntity)reader.Deserialize(rfile);
                }

                return entity;
            }
            else
                return null;
        }

        #endregion SerializeMethods

    }
}
