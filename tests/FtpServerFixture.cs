/*
 * Starts pyftpdlib as a child process on a free loopback port, serving a fresh temp folder with
 * write access for one user, and blocks until that port accepts connections. Tests connect with
 * Root, Port, User and Password. Dispose stops the process, then deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PasswordManager.Tests
{
    /// <summary>
    /// A real FTP server (Debian's python3-pyftpdlib) on loopback, on a free port, serving a folder
    /// of its own, for the time of one test class.
    /// </summary>
    public sealed class FtpServerFixture : IDisposable
    {
        public const string User = "kipi";
        public const string Password = "ftp secret";
        public readonly string Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "password-manager-ftp-" + Guid.NewGuid())).FullName;
        public readonly int Port = FreePort();
        private readonly Process _server;

        public FtpServerFixture()
        {
            ProcessStartInfo start = new ProcessStartInfo("/usr/bin/python3",
                string.Format("-m pyftpdlib -i 127.0.0.1 -p {0} -w -d \"{1}\" -u {2} -P \"{3}\"", Port, Root, User, Password))
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            };
            _server = Process.Start(start);
            // The output is read asynchronously and discarded, which keeps the redirected pipes
            // from filling and stalling the server.
            _server.ErrorDataReceived += (sender, e) => { };
            _server.OutputDataReceived += (sender, e) => { };
            _server.BeginErrorReadLine();
            _server.BeginOutputReadLine();

            // Polls every 100 ms. Once 100 attempts are used or the server has exited, the filter
            // lets the SocketException escape and the constructor fails.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port)) { }
                    return;
                }
                catch (SocketException) when (attempt < 100 && !_server.HasExited)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            if (!_server.HasExited)
            {
                _server.Kill();
                // Waits for the process to end so the server is gone before its folder is deleted.
                _server.WaitForExit();
            }
            Directory.Delete(Root, true);
        }
    }
}
