// Stand-in: the FTP client that PasswordLogic was written against is served by no registry.
// This class holds only the members PasswordLogic calls and hands the real work to FluentFTP.
using FluentFTP;

namespace System.Net.FtpClient
{
    /// <summary>
    /// One connection to an FTP server, in the working directory that SetWorkingDirectory chose.
    /// </summary>
    public class FtpClient
    {
        private readonly FluentFTP.FtpClient _client;

        public FtpClient(string username, string password, string server, int port)
        {
            _client = new FluentFTP.FtpClient(server, username, password, port);
        }

        public void Connect()
        {
            _client.Connect();
        }

        /// <summary>
        /// An empty directory stays in the login directory.
        /// </summary>
        public void SetWorkingDirectory(string directory)
        {
            if (!string.IsNullOrEmpty(directory))
            {
                _client.SetWorkingDirectory(directory);
            }
        }

        public bool FileExists(string remoteName)
        {
            return _client.FileExists(remoteName);
        }

        public void Download(string remoteName, string localPath)
        {
            if (_client.DownloadFile(localPath, remoteName, FtpLocalExists.Overwrite) != FtpStatus.Success)
            {
                throw new InvalidOperationException(string.Format("Download of {0} failed.", remoteName));
            }
        }

        public void Upload(string localPath, string remoteName)
        {
            if (_client.UploadFile(localPath, remoteName, FtpRemoteExists.Overwrite) != FtpStatus.Success)
            {
                throw new InvalidOperationException(string.Format("Upload of {0} failed.", remoteName));
            }
        }

        public void Disconnect()
        {
            _client.Disconnect();
            _client.Dispose();
        }
    }
}
