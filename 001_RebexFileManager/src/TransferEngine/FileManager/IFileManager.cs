/*
 * Declares the operations a file manager offers and the events through which it reports back.
 * OpenConnection and OpenConnectionDoNotRetry take IFtpConnectionSettings, and the other members
 * browse, change directory, create, rename, delete and transfer. Results come back two ways.
 * Direct returns carry bool success, long counts, sizes, dates and listings. Events carry
 * listings, log lines, progress, status changes, server verification requests and the raw protocol
 * traffic. The interface extends INotifyPropertyChanged and IDisposable, so implementations report
 * property changes and release their connection on Dispose.
 */
namespace TransferEngine.FileManager
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using FileSystemUtilities;
    using TransferEngine.FileManager.Settings;

    /// <summary>
    /// Browsing and transfers on one connection. Failures are reported through <see cref="IsErrorOccurred"/>,
    /// <see cref="PreviousErrorMessage"/> and <see cref="LogMessageArrived"/> rather than thrown.
    /// </summary>
    public interface IFileManager : INotifyPropertyChanged, IDisposable
    {
        event EventHandler<DirectoryListingArrivedEventArgs> DirectoryListingArrived;

        event EventHandler<LogMessageArrivedEventArgs> LogMessageArrived;

        event EventHandler<TransferProgressChangedEventArgs> TransferProgressChanged;

        event EventHandler<ConnectionStatusChangedEventArgs> ConnectionStatusChanged;

        event EventHandler<SslAuthenticationEventArgs> ServerCertificateAuthenticationRequested;

        event EventHandler<HostKeyVerificationRequestedEventArgs> HostKeyVerificationRequested;

        event EventHandler<CommandSentEventArgs> CommandSent;

        event EventHandler<ResponseReadEventArgs> ResponseRead;

        /// <summary>
        /// Has a setter, so callers as well as the implementation can change it.
        /// </summary>
        FileManagerState CurrentState { get; set; }

        bool AutoRefreshDirectory { get; set; }

        string FileManagerName { get; set; }

        string CurrentWorkingDirectory { get; }

        string CurrentSelectedDirectory { get; }

        bool IsErrorOccurred { get; }

        bool IsBusy { get; }

        string PreviousErrorMessage { get; }

        bool AutoReconnect { get; set; }

        /// <summary>Asks <see cref="HostKeyVerificationRequested"/> before logging in to an SFTP server.</summary>
        bool ValidateServer { get; set; }

        /// <summary>Lists the working directory on a pool thread and raises <see cref="DirectoryListingArrived"/>.</summary>
        void ListDirectory(DirectoryListingFormat directoryListingFormat);

        void Abort();

        bool CreateDirectory(string newDirectoryName, bool isCalledFromTransferOperation);

        bool CreateDirectoryIfNotExist(string newDirectoryPath);

        bool Rename(string fromName, string toName, bool isDirectory);

        /// <summary>
        /// Without a mode the call uses DeleteMode.Default; pass Recursive, the same value as
        /// Force, to include the content.
        /// </summary>
        bool DeleteDirectory(string directoryName, DeleteMode deleteMode = DeleteMode.Default);

        /// <summary>
        /// moveToRecycleBin is true unless the caller passes false.
        /// </summary>
        bool DeleteFile(string fileName, bool moveToRecycleBin = true);

        /// <summary>
        /// Returns a long, as the transfer methods do, rather than a bool.
        /// </summary>
        long MoveFile(MoveFileParameters fileParameters);

        void ChangeCurrentWorkingDirectory(string newWorkingDirPath);

        void ChangeCurrentWorkingDirectoryRetryConnection(string newWorkingDirPath);

        /// <summary>
        /// Part of the contract, so each implementation decides how paths are joined.
        /// </summary>
        string CombinePath(string firstPath, string secondPath);

        /// <summary>
        /// Returns decimal, while the transfer methods return long.
        /// </summary>
        decimal GetFileSize(string fileName);

        DateTime GetModifiedFileTime(string fileName);

        bool DirectoryExists(string path);

        bool CheckIfFileExists(string fileName);

        Collection<IFileSystemItem> GetDirectoryListing();

        /// <summary>
        /// The overload without an argument leaves the format to the implementation.
        /// </summary>
        Collection<IFileSystemItem> GetDirectoryListing(DirectoryListingFormat directoryListingFormat);

        bool MoveOneLevelUp();

        void AbortOpenConnection();

        void CloseConnection();

        bool OpenConnection(IFtpConnectionSettings connectionSettings);

        bool OpenConnectionDoNotRetry(IFtpConnectionSettings ftpSettings);

        long DownloadFile(string remoteFileFullName, string localFileFullName);

        /// <summary>
        /// The overload without resumeOffset takes no offset argument at all.
        /// </summary>
        long DownloadFile(string remoteFileFullName, string localFileFullName, long resumeOffset);

        long UploadFile(string localFileFullName);

        long UploadFile(string localFileFullName, long resumeOffset);

        /// <summary>
        /// The only upload overload that takes the name the file should have after upload.
        /// </summary>
        long UploadFile(string localFileFullName, string fileNameAfterUpload, long resumeOffset);

        /// <summary>
        /// The action picks copy or move; the details carry names, folders and offset on the one
        /// server.
        /// </summary>
        bool TransferFile(TransferFileAction transferFileAction, TransferFileDetails transferFileDetails);

        /// <summary>
        /// The destination is typed as IFtpFileManager, so only a remote manager can be the target.
        /// </summary>
        bool CopyToAnotherServer(IFtpFileManager destinationFileManager, string sourceFile, string destinationFile);

        bool MoveToAnotherServer(IFtpFileManager destinationFileManager, string sourceFile, string destinationFile);

        bool IsConnectionOpen();
    }
}
