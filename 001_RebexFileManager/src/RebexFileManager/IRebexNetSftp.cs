/*
 * Mirrors the FTP component's interface for SFTP, with differences a caller must allow for.
 * Listing returns an SftpItem array, CreateDirectory and Disconnect return nothing, the abort call
 * is AbortTransfer, and GetFile takes a length. Besides the proxy it exposes Encoding, Session and
 * ServerType, with three events for commands, responses and progress. Unlike the FTP interface it
 * does not extend IDisposable.
 */
namespace RebexFileManager
{
    using System;
    using System.Text;
    using Rebex.IO;
    using Rebex.Net;

    /// <summary>
    /// The SFTP component as the SFTP file manager uses it (implemented by <see cref="RebexNetSftp"/>).
    /// Connect exchanges keys only: <see cref="Fingerprint"/> can be checked before <see cref="Login"/>.
    /// </summary>
    public interface IRebexNetSftp
    {
        event EventHandler<SftpCommandSentEventArgs> CommandSent;

        event EventHandler<SftpResponseReadEventArgs> ResponseRead;

        event EventHandler<SftpTransferProgressChangedEventArgs> TransferProgressChanged;

        Proxy Proxy { get; set; }

        Encoding Encoding { get; set; }

        string Fingerprint { get; }

        SshSession Session { get; }

        SftpServerType ServerType { get; }

        string Connect(string serverName, int serverPort);

        string Login(string userName, string password);

        string GetCurrentDirectory();

        void ChangeDirectory(string path);

        void CreateDirectory(string path);

        bool DirectoryExists(string path);

        bool FileExists(string path);

        void Rename(string fromPath, string toPath);

        void Delete(string path, TraversalMode traversalMode);

        void DeleteFile(string path);

        long GetFileLength(string path);

        DateTime GetFileDateTime(string path);

        SftpItem[] GetList();

        /// <summary>
        /// Takes both offsets and a length, like PutFile, where the FTP GetFile has no length.
        /// </summary>
        long GetFile(string remotePath, string localPath, long remoteOffset, long localOffset, long length);

        long PutFile(string localPath, string remotePath, long localOffset, long remoteOffset, long length);

        void AbortTransfer();

        /// <summary>
        /// Returns the library's SftpConnectionState directly, not an IFtpConnectionState.
        /// </summary>
        SftpConnectionState GetConnectionState();

        void Disconnect();
    }
}
