/*
 * Holds the FTP settings: a flag for whether to use the FTP data file, plus server, user,
 * FtpPasswordEncrypted, directory, data file name and port. The constructor and ReinitParameters
 * share one reset path, so a new instance and a reset one hold the same defaults.
 */
namespace BusinessEntities.PasswordEntities
{
    public class GeneralParametersEntity
    {
        private bool _ftpUseFtpPasswordDataFile;
        private string _ftpServerName;
        private string _ftpUsername;
        private string _ftpPasswordEncrypted;
        private string _ftpDirectory;
        private string _ftpDataFilename;
        private int _ftpPort;

        public GeneralParametersEntity()
        {
            // Sets the defaults through ReinitParameters rather than field initializers, so a
            // change there applies both at construction and on reset.
            ReinitParameters();
        }

        public bool FtpUseFtpPasswordDataFile
        {
            get { return _ftpUseFtpPasswordDataFile; }
            set { _ftpUseFtpPasswordDataFile = value; }
        }
        public string FtpServerName
        {
            get { return _ftpServerName; }
            set { _ftpServerName = value; }
        }
        public string FtpUsername
        {
            get { return _ftpUsername; }
            set { _ftpUsername = value; }
        }
        public string FtpPasswordEncrypted
        {
            get { return _ftpPasswordEncrypted; }
            set { _ftpPasswordEncrypted = value; }
        }
        public string FtpDirectory
        {
            get { return _ftpDirectory; }
            set { _ftpDirectory = value; }
        }
        public string FtpDataFilename
        {
            get { return _ftpDataFilename; }
            set { _ftpDataFilename = value; }
        }
        public int FtpPort
        {
            get { return _ftpPort; }
            set { _ftpPort = value; }
        }

        /// <summary>
        /// Puts every property back to its default so an instance can be reused. Strings become
        /// empty rather than null, so callers can read them without null checks.
        /// </summary>
        public void ReinitParameters()
        {
            FtpUseFtpPasswordDataFile = false;
            FtpServerName = string.Empty;
            FtpUsername = string.Empty;
            FtpPasswordEncrypted = string.Empty;
            FtpDirectory = string.Empty;
            FtpDataFilename = "password_data.passdata";
            // 21 is the standard FTP control port.
            FtpPort = 21;
        }
    }
}
