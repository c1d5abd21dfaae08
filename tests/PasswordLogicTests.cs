/*
 * Tests PasswordLogic's account creation and sign-in, account change, encrypted saving of entries,
 * general parameters, backup and restore, and reset. PasswordLogicFixture gives each test instance
 * a PasswordLogic on a new folder under the user's application-data folder and rebuilds the same
 * paths, so tests can read the files the logic writes, and it deletes the whole folder on Dispose.
 * Tests that read or save entries create an account first and pass the same master password to
 * both decrypt and save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BusinessEntities.PasswordEntities;
using BusinessLogicLayer.PasswordBLL;
using Xunit;

namespace PasswordManager.Tests
{
    /// <summary>
    /// A PasswordLogic made as MainViewModel makes it, in an application-data folder of its own.
    /// </summary>
    public abstract class PasswordLogicFixture : IDisposable
    {
        /// <summary>
        /// Full path of the folder the logic is given by name; DataFolder, DataFile and the .bak
        /// path are all built under it.
        /// </summary>
        protected readonly string AppFolder;
        protected readonly string DataFolder;
        protected readonly IPasswordLogic Logic;

        protected PasswordLogicFixture()
        {
            string appDataFolderName = "password-manager-test-" + Guid.NewGuid();
            AppFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), appDataFolderName);
            DataFolder = Path.Combine(AppFolder, "Data");
            // The logic receives only the folder name and the Data subfolder name, so these must
            // stay identical to the values used for AppFolder and DataFolder.
            Logic = new PasswordLogic(appDataFolderName, "Data");
        }

        public virtual void Dispose()
        {
            // Recursive delete removes every file the test created, including the data, parameters
            // and backup files.
            Directory.Delete(AppFolder, true);
        }

        protected string DataFile
        {
            get { return Path.Combine(DataFolder, "PasswordsData.xml"); }
        }

        protected static PasswordEntity Entry(string title)
        {
            // Every field is derived from the title, so assertions can recompute expected values:
            // "Banque" gives login "Banque login" and password "Banque pw".
            return new PasswordEntity { Title = title, Login = title + " login", Pswd = title + " pw", Url = "https://" + title + ".example", Description = "Entrée " + title };
        }
    }

    public class PasswordLogicTests : PasswordLogicFixture
    {
        [Fact]
        public void Creating_the_account_makes_it_exist()
        {
            Assert.False(Logic.IsPasswordsAccountExist());
            Logic.CreateAccount("dalrovik", "maître secret");
            Assert.True(Logic.IsPasswordsAccountExist());
        }

        [Fact]
        public void Sign_in_accepts_the_right_pair_refuses_a_wrong_password_and_reports_empty_fields()
        {
            Logic.CreateAccount("dalrovik", "maître secret");
            Assert.True(Logic.CheckAuthentication("dalrovik", "maître secret"));
            // Only the last letter's case differs, showing the password comparison is
            // case-sensitive.
            Assert.False(Logic.CheckAuthentication("dalrovik", "maître secreT"));
            Assert.False(Logic.CheckAuthentication("autre", "maître secret"));

            // An empty field raises an exception carrying this message instead of returning false.
            Exception empty = Assert.Throws<Exception>(() => Logic.CheckAuthentication("dalrovik", ""));
            Assert.Equal("Les informations d'authentification sont obligatoires.", empty.Message);
            Assert.Throws<Exception>(() => Logic.CheckAuthentication("", "maître secret"));
        }

        [Fact]
        public void Creating_or_updating_with_an_empty_field_gives_the_required_fields_message()
        {
            Exception create = Assert.Throws<Exception>(() => Logic.CreateAccount("", "secret"));
            Assert.Equal("Le nom d'utilisateur et le mot de passe sont obligatoires.", create.Message);
            Assert.Throws<Exception>(() => Logic.CreateAccount("dalrovik", ""));
            // A refused creation leaves no account behind.
            Assert.False(Logic.IsPasswordsAccountExist());

            Logic.CreateAccount("dalrovik", "secret");
            // The update rejects an empty new password even when the current pair is right.
            Exception update = Assert.Throws<Exception>(() => Logic.UpdateAccount("dalrovik", "secret", "nouveau", ""));
            Assert.Equal("Le nom d'utilisateur et le mot de passe sont obligatoires.", update.Message);
        }

        [Fact]
        public void Changing_the_account_keeps_the_entries_and_only_the_new_pair_signs_in()
        {
            Logic.CreateAccount("dalrovik", "ancien secret");
            PasswordsDataEntity data = Logic.GetPasswordsDataDecrypted("ancien secret");
            data.PasswordList.Add(Entry("Banque"));
            Logic.SavePasswordsData(data, "ancien secret");

            // A wrong current password is refused before anything is changed.
            Exception refused = Assert.Throws<Exception>(() => Logic.UpdateAccount("dalrovik", "faux", "nouveau", "nouveau secret"));
            Assert.Equal("Authentification incorrecte.", refused.Message);

            Logic.UpdateAccount("dalrovik", "ancien secret", "nouveau", "nouveau secret");
            Assert.True(Logic.CheckAuthentication("nouveau", "nouveau secret"));
            Assert.False(Logic.CheckAuthentication("dalrovik", "ancien secret"));
            Assert.False(Logic.CheckAuthentication("nouveau", "ancien secret"));
            // The entry saved under the old password is still readable with the new one, so the
            // data is kept across the account change.
            Assert.Equal("Banque", Assert.Single(Logic.GetPasswordsDataDecrypted("nouveau secret").PasswordList).Title);
        }

        [Fact]
        public void Entries_are_saved_encrypted_with_a_version_stamp_and_read_back_sorted()
        {
            Logic.CreateAccount("dalrovik", "secret");
            PasswordsDataEntity data = Logic.GetPasswordsDataDecrypted("secret");
            // A new account starts at version 1 and each save adds one, so two saves give 3.
            Assert.Equal(1, data.Version.VersionNumber);
            data.PasswordList.Add(Entry("Zèbre"));
            data.PasswordList.Add(Entry("Banque"));
            Logic.SavePasswordsData(data, "secret");
            data.PasswordList.Add(Entry("Mail"));
            Logic.SavePasswordsData(data, "secret");

            string file = File.ReadAllText(DataFile);
            // Neither a title nor a login appears in plain text in the saved file.
            Assert.DoesNotContain("Zèbre", file);
            Assert.DoesNotContain("Banque login", file);

            PasswordsDataEntity loaded = Logic.GetPasswordsDataDecrypted("secret");
            Assert.Equal(3, loaded.Version.VersionNumber);
            // After decryption the property named UserNameEncrypted holds the plain user name.
            Assert.Equal("dalrovik", loaded.UserNameEncrypted);
            // Entries were added as Zèbre, Banque, Mail but come back sorted by title.
            Assert.Equal(new[] { "Banque", "Mail", "Zèbre" }, loaded.PasswordList.Select(p => p.Title));
            PasswordEntity zebre = loaded.PasswordList[2];
            Assert.Equal("Zèbre login", zebre.Login);
            Assert.Equal("Zèbre pw", zebre.Pswd);
            Assert.Equal("https://Zèbre.example", zebre.Url);
            Assert.Equal("Entrée Zèbre", zebre.Description);
        }

        [Fact]
        public void General_parameters_keep_the_ftp_password_encrypted_at_rest()
        {
            Assert.False(Logic.UseFtpPasswordDataFile());
            GeneralParametersEntity parameters = Logic.GetGeneralParameters();
            parameters.FtpUseFtpPasswordDataFile = true;
            parameters.FtpServerName = "ftp.example.org";
            parameters.FtpUsername = "kipi";
            parameters.FtpPasswordEncrypted = "mot de passe FTP";
            Logic.SaveGeneralParameters(parameters);

            // The FTP password must not appear in plain text in GeneralParameters.xml.
            Assert.DoesNotContain("mot de passe FTP", File.ReadAllText(Path.Combine(DataFolder, "GeneralParameters.xml")));
            GeneralParametersEntity loaded = Logic.GetGeneralParameters();
            Assert.Equal("mot de passe FTP", loaded.FtpPasswordEncrypted);
            Assert.Equal("ftp.example.org", loaded.FtpServerName);
            Assert.True(Logic.UseFtpPasswordDataFile());

            loaded.FtpUseFtpPasswordDataFile = false;
            Logic.SaveGeneralParameters(loaded);
            Assert.False(Logic.UseFtpPasswordDataFile());
        }

        [Fact]
        public void Account_and_data_are_backed_up_to_a_file_and_restored_from_it()
        {
            // The backup lives in AppFolder, outside the Data folder, and stays available for
            // restoring after the reset.
            string backup = Path.Combine(AppFolder, "backup.xml");
            Logic.CreateAccount("dalrovik", "secret");
            PasswordsDataEntity data = Logic.GetPasswordsDataDecrypted("secret");
            data.PasswordList.Add(Entry("Banque"));
            Logic.SavePasswordsData(data, "secret");
            Logic.SaveAccountAndDataToXmlFile(backup);

            Logic.ResetApplication();
            Assert.False(Logic.IsPasswordsAccountExist());

            Logic.RestoreAccountAndDataFromXmlFile(backup);
            Assert.True(Logic.CheckAuthentication("dalrovik", "secret"));
            Assert.Equal("Banque", Assert.Single(Logic.GetPasswordsDataDecrypted("secret").PasswordList).Title);
        }

        [Fact]
        public void Reset_removes_the_data_files_and_restores_default_parameters()
        {
            Logic.CreateAccount("dalrovik", "secret");
            // A planted .bak file shows that reset removes it along with the data file.
            File.WriteAllText(Path.Combine(DataFolder, "PasswordsData.bak"), "backup");
            GeneralParametersEntity parameters = Logic.GetGeneralParameters();
            parameters.FtpUseFtpPasswordDataFile = true;
            parameters.FtpServerName = "ftp.example.org";
            parameters.FtpPort = 2121;
            Logic.SaveGeneralParameters(parameters);

            Logic.ResetApplication();

            Assert.False(File.Exists(DataFile));
            Assert.False(File.Exists(Path.Combine(DataFolder, "PasswordsData.bak")));
            Assert.False(Logic.IsPasswordsAccountExist());
            Assert.False(Logic.UseFtpPasswordDataFile());
            GeneralParametersEntity reset = Logic.GetGeneralParameters();
            // Reset restores defaults: an empty server name and port 21.
            Assert.Equal(string.Empty, reset.FtpServerName);
            Assert.Equal(21, reset.FtpPort);
        }

        [Theory]
        [InlineData(45)]
        [InlineData(320)]
        public void A_password_with_the_same_key_but_another_length_is_refused(int otherLength)
        {
            // A 32-character password whose prefix the longer passwords below share.
            string password = "0123456789abcdefghijklmnopqrstuvwxyzABCD".Substring(0, 32);
            Logic.CreateAccount("dalrovik", password);
            Assert.True(Logic.CheckAuthentication("dalrovik", password));
            // Padding with '!' to 45 or 320 characters keeps the first 32 characters identical, so
            // acceptance would mean only a prefix was compared; both lengths must be refused.
            Assert.False(Logic.CheckAuthentication("dalrovik", password.PadRight(otherLength, '!')));
        }
    }
}
