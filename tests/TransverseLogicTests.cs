/*
 * Tests TransverseLogic's saving and reading of the user and beta-tester profiles, its cached
 * users blacklist and its culture lookups, plus the logging helpers. TransverseLogicTests builds
 * the logic on a new folder under the user's application-data folder and deletes that folder on
 * Dispose. LoggerServiceTests works in the shared Logger.LogFolder and removes only the file it
 * deliberately keeps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BusinessEntities.TransverseEntities;
using BusinessLogicLayer.TransverseBLL;
using BusinessLogicLayer.Utils;
using ConstantLayer;
using EncryptionAPI;
using Xunit;

namespace PasswordManager.Tests
{
    public class TransverseLogicTests : IDisposable
    {
        private readonly string _appDataFolderName = "password-manager-test-" + Guid.NewGuid();
        private readonly ITransverseLogic _logic;

        public TransverseLogicTests()
        {
            _logic = new TransverseLogic(_appDataFolderName, "Data");
        }

        public void Dispose()
        {
            Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _appDataFolderName), true);
        }

        [Fact]
        public void User_and_beta_tester_profiles_are_saved_then_found_again()
        {
            // A fresh folder has neither profile, and saving the user profile does not create the
            // beta-tester one.
            Assert.False(_logic.IsUserInfosExist());
            Assert.False(_logic.IsBetaTesterInfosExist());

            Guid id = Guid.NewGuid();
            _logic.SaveUserInfos(new AppUserInfosEntity { Id = id, Pseudo = "Dalrovik", Email = "user@example.org", CultureId = 2 });
            Assert.True(_logic.IsUserInfosExist());
            Assert.False(_logic.IsBetaTesterInfosExist());
            AppUserInfosEntity user = _logic.GetUserInfos();
            Assert.Equal(id, user.Id);
            Assert.Equal("Dalrovik", user.Pseudo);
            Assert.Equal("user@example.org", user.Email);
            Assert.Equal(2, user.CultureId);

            _logic.SaveBetaTesterInfos(new BetaTesterInfosDataEntity { Id = id, Pseudo = "Testeur", Email = "beta@example.org", CultureId = 1 });
            Assert.True(_logic.IsBetaTesterInfosExist());
            BetaTesterInfosDataEntity beta = _logic.GetBetaTesterInfos();
            Assert.Equal(id, beta.Id);
            Assert.Equal("Testeur", beta.Pseudo);
            Assert.Equal("beta@example.org", beta.Email);
            Assert.Equal(1, beta.CultureId);
        }

        [Fact]
        public void Blacklist_is_cached_then_decrypted_or_refused()
        {
            // Encryption.Instance is a shared instance, so the key set here is the one in force
            // when the entries are encrypted.
            IEncryption e = Encryption.Instance;
            e.Key = Strgs.Str6;
            Guid id = Guid.NewGuid();
            List<UserBlackListed> list = new List<UserBlackListed>
            {
                new UserBlackListed
                {
                    Id = 1, AppId = id, Type = BlackListType.BLOCKING, Fonctionality = BlackListFunctionality.PASSWORD_MODULE,
                    AppEmail = e.Encrypt("user@example.org", EncryptionMode.AES),
                    IpAddress = e.Encrypt("203.0.113.7", EncryptionMode.AES),
                    Message = e.Encrypt("Accès bloqué", EncryptionMode.AES),
                    Iacv = e.Encrypt("x", EncryptionMode.AES),
                    Stdt = e.Encrypt("20140315", EncryptionMode.AES)
                }
            };
            _logic.SaveUsersBlackList(list);
            // The key is changed after caching; decryption below still succeeds, so
            // DecryptUsersBlackListed relies on a key of its own rather than the one left on the
            // shared instance.
            e.Key = "another key";

            UserBlackListed entry = Assert.Single(_logic.DecryptUsersBlackListed(_logic.GetUsersBlackList()));
            Assert.Equal(id, entry.AppId);
            Assert.Equal(BlackListType.BLOCKING, entry.Type);
            Assert.Equal("user@example.org", entry.AppEmail);
            Assert.Equal("203.0.113.7", entry.IpAddress);
            Assert.Equal("Accès bloqué", entry.Message);
            Assert.Equal("20140315", entry.Stdt);
            // A field never set comes back as an empty string, not null.
            Assert.Equal(string.Empty, entry.SmtpEmailTo);

            // A field that is not in encrypted form makes the whole call return null instead of
            // throwing.
            Assert.Null(_logic.DecryptUsersBlackListed(new List<UserBlackListed> { new UserBlackListed { Message = "plain text" } }));
        }

        [Fact]
        public void Cultures_are_found_by_id_and_by_codes_in_either_case()
        {
            List<CultureEntity> all = _logic.GetAllCultures();
            // Exactly two cultures, in this order, each with a positive id.
            Assert.Equal(new[] { "fr-FR", "en-US" }, all.Select(c => c.Language.Code + "-" + c.Country.Code2));
            Assert.All(all, c => Assert.True(c.Id > 0));

            // Arguments are the language code then the country code, compared without regard to
            // case, so ("FR", "fr") finds French.
            CultureEntity french = _logic.GetCultureByLanguageCodeAndCountryCode("FR", "fr");
            Assert.Equal("fr", french.Language.Code);
            // The id lookup returns the very same object, so both lookups read from one shared
            // list.
            Assert.Same(french, _logic.GetCultureById(french.Id));
            Assert.Equal("en", _logic.GetCultureByLanguageCodeAndCountryCode("en", "US").Language.Code);

            // Id 0 and unknown codes give null rather than an exception.
            Assert.Null(_logic.GetCultureById(0));
            Assert.Null(_logic.GetCultureByLanguageCodeAndCountryCode("de", "DE"));
        }
    }

    public class LoggerServiceTests
    {
        [Fact]
        public void Log_writes_the_message_into_the_log_file()
        {
            string message = "Message de test " + Guid.NewGuid();
            LoggerService.Log(LogModule.PASSWORDSLIST, LogType.Error, message);
            Logger.GetLogger(typeof(LoggerServiceTests)).Info(message + " par type");

            // Every file in the log folder is read because the test does not fix which file the
            // lines land in.
            string text = string.Concat(Directory.GetFiles(Logger.LogFolder).Select(File.ReadAllText));
            Assert.Contains("ERROR PASSWORDSLIST - " + message, text);
            Assert.Contains(typeof(LoggerServiceTests).FullName + " - " + message + " par type", text);
        }

        [Fact]
        public void Old_log_files_are_deleted_and_newer_ones_kept()
        {
            Directory.CreateDirectory(Logger.LogFolder);
            // Age is taken from the last-write time, not the file name: this file is named like an
            // old log but deletion follows the 61-day-old timestamp.
            string oldFile = Path.Combine(Logger.LogFolder, "20000101.log");
            string newFile = Path.Combine(Logger.LogFolder, "old-but-kept.log");
            File.WriteAllText(oldFile, "old");
            File.WriteAllText(newFile, "new");
            // Ages of 61 and 59 days fall either side of the 60-day limit passed below.
            File.SetLastWriteTime(oldFile, DateTime.Now.AddDays(-61));
            File.SetLastWriteTime(newFile, DateTime.Now.AddDays(-59));

            LoggerService.DeleteOldLogFiles(60);

            Assert.False(File.Exists(oldFile));
            Assert.True(File.Exists(newFile));
            // The kept file is removed by hand since it sits in the shared log folder.
            File.Delete(newFile);
        }
    }
}
