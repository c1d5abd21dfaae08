using System;
using System.IO;
using BusinessEntities.PasswordEntities;
using BusinessLogicLayer.Common;
using Xunit;

namespace PasswordManager.Tests
{
    /// <summary>
    /// Each test gets a fresh PasswordLogic and data folder from PasswordLogicFixture, while
    /// IClassFixture shares one FtpServerFixture, and so one server root, across every test of the
    /// class.
    /// </summary>
    public class FtpSyncTests : PasswordLogicFixture, IClassFixture<FtpServerFixture>
    {
        private readonly FtpServerFixture _server;
        /// <summary>
        /// xUnit builds a new instance per test, so each test has its own Guid-based remote name
        /// and never sees another test's remote file in the shared root.
        /// </summary>
        private readonly string _remoteName = "data-" + Guid.NewGuid() + ".passdata";

        public FtpSyncTests(FtpServerFixture server)
        {
            _server = server;
            // Upload and download take only a force flag, so the server settings they use must
            // already be saved before any test body runs.
            Logic.SaveGeneralParameters(Parameters(FtpServerFixture.Password, server.Port));
        }

        /// <summary>
        /// The FTP password goes in as plain text; the general-parameters test in
        /// PasswordLogicTests shows the logic encrypts it when saving and returns it decrypted when
        /// loading.
        /// </summary>
        private GeneralParametersEntity Parameters(string password, int port)
        {
            return new GeneralParametersEntity
            {
                FtpUseFtpPasswordDataFile = true,
                FtpServerName = "127.0.0.1",
                FtpUsername = FtpServerFixture.User,
                FtpPasswordEncrypted = password,
                FtpPort = port,
                FtpDataFilename = _remoteName
            };
        }

        private string RemoteFile
        {
            // The remote file as the server stores it on disk, letting tests plant or inspect
            // remote content without going through FTP.
            get { return Path.Combine(_server.Root, _remoteName); }
        }

        /// <summary>
        /// Saves the local data once more and returns the file as it then stands.
        /// </summary>
        private byte[] SaveLocal()
        {
            PasswordsDataEntity data = Logic.GetPasswordsDataDecrypted("secret");
            // The new entry changes the content, so each call writes different bytes; after
            // CreateAccount (version 1), the first call yields version 2 and the next version 3.
            data.PasswordList.Add(Entry("Entrée " + data.Version.VersionNumber));
            Logic.SavePasswordsData(data, "secret");
            // Bytes are captured right after the save, so a test can later put this exact version
            // back or compare against it.
            return File.ReadAllBytes(DataFile);
        }

        [Fact]
        public void Connection_test_tells_file_found_file_missing_and_failure()
        {
            // Login succeeds but the unique remote file does not exist yet, which is reported
            // separately from a failed connection.
            Assert.Equal(ConnectionState.NO_EXIST_REMOTE_PASSWORD_DATAFILE, Logic.TestFtpConnectionParameters(Parameters(FtpServerFixture.Password, _server.Port)));
            File.WriteAllText(RemoteFile, "data");
            Assert.Equal(ConnectionState.CONNECTED, Logic.TestFtpConnectionParameters(Parameters(FtpServerFixture.Password, _server.Port)));
            Assert.Equal(ConnectionState.CONNECTION_FAILED, Logic.TestFtpConnectionParameters(Parameters("wrong", _server.Port)));
            // FreePort gives a port nothing listens on, so this must fail as a connection error,
            // not as a missing file.
            Assert.Equal(ConnectionState.CONNECTION_FAILED, Logic.TestFtpConnectionParameters(Parameters(FtpServerFixture.Password, FtpServerFixture.FreePort())));
        }

        [Fact]
        public void Upload_sends_the_local_file_and_download_brings_the_remote_one_keeping_a_backup()
        {
            Logic.CreateAccount("dalrovik", "secret");
            byte[] first = File.ReadAllBytes(DataFile);
            byte[] second = SaveLocal();

            // No remote file exists yet, so the unforced upload goes through and records version 2
            // as the synced version.
            Logic.UploadFtpPasswordDataFile(false);
            Assert.Equal(second, File.ReadAllBytes(RemoteFile));
            Assert.Equal(2, Logic.InitialLocalDataVersion.VersionNumber);

            // Rolling the local file back to version 1 makes the remote copy (version 2) the newer
            // one for the download.
            File.WriteAllBytes(DataFile, first);
            Logic.DownloadFtpPasswordDataFile(false);
            Assert.Equal(second, File.ReadAllBytes(DataFile));
            // The replaced local file is kept as PasswordsData.bak next to the data file.
            Assert.Equal(first, File.ReadAllBytes(Path.Combine(DataFolder, "PasswordsData.bak")));
            Assert.Equal(2, Logic.InitialLocalDataVersion.VersionNumber);
        }

        [Fact]
        public void Download_of_an_older_remote_file_is_an_inconsistency_unless_forced()
        {
            Logic.CreateAccount("dalrovik", "secret");
            byte[] first = File.ReadAllBytes(DataFile);
            byte[] second = SaveLocal();
            // The remote now holds version 1 while the local file holds version 2, an older
            // remote.
            File.WriteAllBytes(RemoteFile, first);

            InconsistencyPasswordDataFileException ex = Assert.Throws<InconsistencyPasswordDataFileException>(() => Logic.DownloadFtpPasswordDataFile(false));
            Assert.Equal(VersionInconsistencyType.NUMBER_KO_DATE_KO, ex.InconsistencyType);
            Assert.Equal(2, ex.LocalVersion.VersionNumber);
            Assert.Equal(1, ex.RemoteVersion.VersionNumber);
            // A refused unforced download leaves the local file unchanged.
            Assert.Equal(second, File.ReadAllBytes(DataFile));

            // Forcing replaces the local file anyway, and the recorded synced version follows the
            // downloaded version 1.
            Logic.DownloadFtpPasswordDataFile(true);
            Assert.Equal(first, File.ReadAllBytes(DataFile));
            Assert.Equal(1, Logic.InitialLocalDataVersion.VersionNumber);
        }

        [Fact]
        public void Upload_refuses_a_remote_file_changed_since_loaded_or_newer_unless_forced()
        {
            Logic.CreateAccount("dalrovik", "secret");
            byte[] first = File.ReadAllBytes(DataFile);
            // After this upload the remote holds version 1 and the logic records 1 as the synced
            // version.
            Logic.UploadFtpPasswordDataFile(false);
            // Version 2 is written straight into the remote file behind the logic's back, so the
            // remote no longer matches what was last uploaded.
            File.WriteAllBytes(RemoteFile, SaveLocal());
            byte[] third = SaveLocal();

            // The remote (2) differs from the recorded version (1), so the upload is refused as a
            // conflict even though the local file (3) is newer.
            ConflictRemotePasswordDataFileChangedException conflict = Assert.Throws<ConflictRemotePasswordDataFileChangedException>(() => Logic.UploadFtpPasswordDataFile(false));
            Assert.Equal(3, conflict.LocalVersion.VersionNumber);
            Assert.Equal(2, conflict.RemoteVersion.VersionNumber);
            Logic.UploadFtpPasswordDataFile(true);
            Assert.Equal(third, File.ReadAllBytes(RemoteFile));

            File.WriteAllBytes(DataFile, first);
            // The forced upload left the remote at version 3; with the local file back at 1, the
            // newer remote causes an inconsistency instead.
            InconsistencyPasswordDataFileException ex = Assert.Throws<InconsistencyPasswordDataFileException>(() => Logic.UploadFtpPasswordDataFile(false));
            Assert.Equal(1, ex.LocalVersion.VersionNumber);
            Assert.Equal(3, ex.RemoteVersion.VersionNumber);
            Assert.Equal(third, File.ReadAllBytes(RemoteFile));

            Logic.UploadFtpPasswordDataFile(true);
            Assert.Equal(first, File.ReadAllBytes(RemoteFile));
        }

        [Fact]
        public void Missing_remote_or_local_file_raises_the_logic_errors()
        {
            // No account and no remote file: the download error wraps an inner exception that
            // names the missing remote file.
            Exception download = Assert.Throws<Exception>(() => Logic.DownloadFtpPasswordDataFile(false));
            Assert.Equal("Erreur lors du telechargement du fichier de donnees distant.", download.Message);
            Assert.Equal(string.Format("Le fichier distant {0} n'existe pas.", _remoteName), download.InnerException.Message);

            // Without an account there is no local data file, so the upload fails locally and
            // sends nothing.
            FileNotFoundException upload = Assert.Throws<FileNotFoundException>(() => Logic.UploadFtpPasswordDataFile(false));
            Assert.Equal("Le fichier de donnees local n'existe pas.", upload.Message);
            Assert.False(File.Exists(RemoteFile));
        }
    }
}
