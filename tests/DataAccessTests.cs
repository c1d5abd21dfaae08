/*
 * Checks that the password and transverse data-access singletons save entities to files and load
 * them back with the same values, and what each loader returns when its file does not exist. xUnit
 * builds a new instance of the class for each test and calls Dispose after it, so each test writes
 * into a folder of its own that is deleted afterwards. The accessors themselves are shared across
 * tests, so this folder is the only thing keeping tests apart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BusinessEntities.PasswordEntities;
using BusinessEntities.TransverseEntities;
using DataAccessLayer.PasswordDAL;
using DataAccessLayer.TransverseDAL;
using Xunit;

namespace PasswordManager.Tests
{
    public class DataAccessTests : IDisposable
    {
        /// <summary>
        /// Runs once per test instance. The Guid makes the folder name unique, so runs do not share
        /// files, and FullName gives the absolute path that PathOf builds on.
        /// </summary>
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "password-manager-dal-" + Guid.NewGuid())).FullName;
        private readonly IPasswordAccess _passwordAccess = PasswordAccess.Instance;
        private readonly ITransverseAccess _transverseAccess = TransverseAccess.Instance;

        public void Dispose()
        {
            // Recursive deletion is needed because the tests leave their files inside the folder,
            // and deleting a non-empty folder without it throws.
            Directory.Delete(_folder, true);
        }

        private string PathOf(string name)
        {
            return Path.Combine(_folder, name);
        }

        [Fact]
        public void Password_data_and_general_parameters_are_saved_then_loaded()
        {
            // Fills a nested list of strings, a version with a number and a date, and one
            // password, so a single round trip covers each kind of member.
            PasswordsDataEntity data = new PasswordsDataEntity
            {
                UserNameEncrypted = "user",
                AdditionalSecurity = new List<string> { "TERRE" },
                Version = new DataVersionEntity { VersionNumber = 3, VersionDateTime = new DateTime(2014, 3, 15) },
                PasswordList = new List<PasswordEntity> { new PasswordEntity { Id = 1, Title = "Mail", Login = "me", Pswd = "pw" } }
            };
            // Saves and loads through the same path, then compares values field by field, since
            // the loaded object is a different instance.
            _passwordAccess.SerializePasswordsDataEntity(data, PathOf("data.xml"));
            PasswordsDataEntity loaded = _passwordAccess.DeserializePasswordsDataEntity(PathOf("data.xml"));
            Assert.Equal("user", loaded.UserNameEncrypted);
            Assert.Equal(new[] { "TERRE" }, loaded.AdditionalSecurity);
            Assert.Equal(3, loaded.Version.VersionNumber);
            Assert.Equal(new DateTime(2014, 3, 15), loaded.Version.VersionDateTime);
            // Assert.Single fails unless the list holds exactly one entry, and returns that entry
            // for the title check.
            Assert.Equal("Mail", Assert.Single(loaded.PasswordList).Title);

            // Port 2121 and a true flag differ from the type defaults, so reading them back shows
            // the values came from the file.
            GeneralParametersEntity parameters = new GeneralParametersEntity { FtpServerName = "ftp.local", FtpPort = 2121, FtpUseFtpPasswordDataFile = true };
            _passwordAccess.SerializeGeneralParametersEntity(parameters, PathOf("params.xml"));
            GeneralParametersEntity loadedParameters = _passwordAccess.DeserializeGeneralParametersEntity(PathOf("params.xml"));
            Assert.Equal("ftp.local", loadedParameters.FtpServerName);
            Assert.Equal(2121, loadedParameters.FtpPort);
            Assert.True(loadedParameters.FtpUseFtpPasswordDataFile);
        }

        [Fact]
        public void User_infos_beta_tester_infos_and_blacklist_are_saved_then_loaded()
        {
            Guid id = Guid.NewGuid();
            // The same id is reused for the beta tester and as the blacklist entry's AppId, so
            // each check compares against one known Guid.
            _transverseAccess.SerializeAppUserInfoDataEntity(new AppUserInfosEntity { Id = id, Pseudo = "Dalrovik", CultureId = 2 }, PathOf("user.xml"));
            AppUserInfosEntity user = _transverseAccess.DeserializeAppUserInfoDataEntity(PathOf("user.xml"));
            Assert.Equal(id, user.Id);
            Assert.Equal("Dalrovik", user.Pseudo);
            Assert.Equal(2, user.CultureId);

            _transverseAccess.SerializeBetaTesterInfoDataEntity(new BetaTesterInfosDataEntity { Id = id, Email = "beta@example.org" }, PathOf("beta.xml"));
            Assert.Equal("beta@example.org", _transverseAccess.DeserializeBetaTesterInfoDataEntity(PathOf("beta.xml")).Email);

            // The accented message checks that non-ASCII text survives the save and load.
            List<UserBlackListed> list = new List<UserBlackListed> { new UserBlackListed { Id = 7, AppId = id, Type = BlackListType.BLOCKING, Message = "Bloqué" } };
            _transverseAccess.SerializeUsersBlackListedDataEntity(list, PathOf("blacklist.xml"));
            UserBlackListed entry = Assert.Single(_transverseAccess.DeserializeUsersBlackListedDataEntity(PathOf("blacklist.xml")));
            Assert.Equal(id, entry.AppId);
            Assert.Equal(BlackListType.BLOCKING, entry.Type);
            Assert.Equal("Bloqué", entry.Message);
        }

        /// <summary>
        /// Password data and user or beta infos come back as objects with null, empty or Guid.Empty
        /// members rather than null, and the blacklist comes back as an empty list.
        /// </summary>
        [Fact]
        public void Missing_files_give_the_documented_defaults()
        {
            PasswordsDataEntity data = _passwordAccess.DeserializePasswordsDataEntity(PathOf("none.xml"));
            Assert.Null(data.UserNameEncrypted);
            Assert.Empty(data.AdditionalSecurity);
            Assert.Empty(data.PasswordList);
            // General parameters are the only loader expected to return null for a missing file,
            // so callers must check that one for null.
            Assert.Null(_passwordAccess.DeserializeGeneralParametersEntity(PathOf("none.xml")));
            Assert.Equal(Guid.Empty, _transverseAccess.DeserializeAppUserInfoDataEntity(PathOf("none.xml")).Id);
            Assert.Equal(Guid.Empty, _transverseAccess.DeserializeBetaTesterInfoDataEntity(PathOf("none.xml")).Id);
            Assert.Empty(_transverseAccess.DeserializeUsersBlackListedDataEntity(PathOf("none.xml")));
        }
    }
}
