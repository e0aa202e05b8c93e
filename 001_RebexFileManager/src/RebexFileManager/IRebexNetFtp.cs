/*
 * Lets the FTP file manager work against this interface rather than the library class. It exposes
 * the component's proxy, passive mode and settings object. It has four events, for certificate
 * validation, commands sent, responses read and transfer progress. Its calls cover connecting,
 * logging in, browsing, renaming, deleting, transferring and aborting. Connect has a plain
 * overload and one taking an SslMode, and the interface extends IDisposable, so its holder
 * disposes it.
 */
namespace RebexFileManager
{
    using System;
    using Rebex.IO;
    using Rebex.Net;

    /// <summary>
    /// The FTP component as the FTP file manager uses it (implemented by <see cref="RebexNetFtp"/>).
    /// </summary>
    public interface IRebexNetFtp : IDisposable
    {
        event EventHandler<SslCertificateValidationEventArgs> ValidatingCertificate;

        event FtpCommandSentEventHandler CommandSent;

        event FtpResponseReadEventHandler ResponseRead;

        event EventHandler<FtpTransferProgressChangedEventArgs> TransferProgressChanged;

        FtpProxy Proxy { get; set; }

        bool Passive { get; set; }

        FtpSettings Settings { get; set; }

        string Connect(string server, int port);

        string Connect(string server, int port, SslMode sslMode);

        string Login(string userName, string password);

        void ChangeDirectory(string remotePath);

        bool DirectoryExists(string remotePath);

        bool FileExists(string remotePath);

        FtpItemCollection GetList();

        long GetFileLength(string remotePath);

        DateTime GetFileDateTime(string remotePath);

        string CreateDirectory(string remotePath);

        string GetSystemName();

        void Rename(string fromPath, string toPath);

        void Delete(string remotePath, TraversalMode traversalMode);

        void DeleteFile(string fileName);

        string Disconnect();

        /// <summary>
        /// PutFile takes a length and GetFile does not; both take one offset for each side.
        /// </summary>
        long PutFile(string localPath, string remotePath, long localOffset, long remoteOffset, long length);

        long GetFile(string remotePath, string localPath, long remoteOffset, long localOffset);

        void Abort();

        /// <summary>
        /// The destination is typed as the library's Ftp class, not as IRebexNetFtp.
        /// </summary>
        void CopyToAnotherServer(Ftp destinationFileManager, string sourceFile, string destinationFile);

        /// <summary>
        /// Returns IFtpConnectionState, whose only member is Connected.
        /// </summary>
        IFtpConnectionState GetConnectionState();

        void SetFileDateTime(string remotePath, DateTime newDateTime);

        string GetCurrentDirectory();
    }
}
