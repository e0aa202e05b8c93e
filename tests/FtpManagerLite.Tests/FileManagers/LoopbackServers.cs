/*
 * Reads the loopback servers' host, ports and credentials from environment variables and turns
 * them into connection settings, a connected file manager in a folder of its own, or a local file
 * of random bytes. Connect builds on Settings, and both read through Variable.
 */
using System;
using System.IO;
using FtpTransferCore;
using FtpTransferCore.FtpComponentContract;
using FtpTransferCore.FtpComponentContract.Enums;
using RebexFtpComponent;
using SettingsContract;
using TransferEngine.FileManager;

namespace FtpManagerLite.Tests.FileManagers
{
    /// <summary>
    /// The loopback servers of tests/servers/servers.sh (started by test.sh); where they are comes from its variables.
    /// </summary>
    internal static class LoopbackServers
    {
        /// <summary>
        /// Throws at the first missing variable instead of returning null, so a missing setup fails
        /// here with a clear message rather than later in int.Parse or the connection.
        /// </summary>
        internal static string Variable(string name)
        {
            return Environment.GetEnvironmentVariable(name) ?? throw new InvalidOperationException(name + " is not set: run the tests with ./test.sh");
        }

        /// <summary>
        /// A non-null password replaces the one from the environment; the host and user always come
        /// from it.
        /// </summary>
        internal static FtpConnectionSettings Settings(TransferProtocol protocol, string password = null)
        {
            bool sftp = protocol == TransferProtocol.Sftp;
            // Sftp reads SFTP_TEST_PORT, Ftps reads FTPS_TEST_PORT, and any other protocol reads
            // FTP_TEST_PORT. The user and password use the SFTP_ variables only for Sftp, so FTPS
            // shares the FTP credentials.
            string port = sftp ? "SFTP_TEST_PORT" : protocol == TransferProtocol.Ftps ? "FTPS_TEST_PORT" : "FTP_TEST_PORT";
            return new FtpConnectionSettings(Variable("FTP_TEST_HOST"), int.Parse(Variable(port)),
                Variable(sftp ? "SFTP_TEST_USER" : "FTP_TEST_USER"), password ?? Variable(sftp ? "SFTP_TEST_PASSWORD" : "FTP_TEST_PASSWORD"))
            {
                Protocol = protocol,
                SslMode = SslMode.Explicit,
                Mode = FtpMode.Passive,
                ProxySetting = new ProxySettings { ConnectionType = ProxyConnectionType.Automatic }
            };
        }

        /// <summary>A file manager as the program gets it, connected, working in a new empty folder of its own.</summary>
        internal static IFtpFileManager Connect(TransferProtocol protocol)
        {
            IFtpFileManager client = FtpClientFactory.Instance.CreateClient(ComponentFactory.Instance, Settings(protocol));
            // "t" plus the first 8 hex digits of a new GUID, for example "t3f2a9c1b", gives each
            // call a folder name of 9 characters.
            string folder = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The working directory moves to the root first so that the relative name in
            // CreateDirectory lands under it. The next change then uses the absolute path combined
            // from the root.
            client.ChangeCurrentWorkingDirectory(client.RootDirectoryPath);
            client.CreateDirectory(folder, false);
            client.ChangeCurrentWorkingDirectory(client.CombinePath(client.RootDirectoryPath, folder));
            return client;
        }

        internal static string LocalFile(int size)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var bytes = new byte[size];
            // Seeding with the size gives the same bytes for the same size on every run. A size of
            // 0 writes an empty file. Nothing here deletes the file.
            new Random(size).NextBytes(bytes);
            File.WriteAllBytes(path, bytes);
            return path;
        }
    }
}
