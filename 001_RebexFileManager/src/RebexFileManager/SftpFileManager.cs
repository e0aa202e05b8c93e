/*
 * Wraps an SFTP component behind the file-manager interface. It connects, optionally through an
 * HTTP or SOCKS5 proxy, with host-key confirmation and timed retries. It browses, creates, renames
 * and deletes remote items, and moves files between the local disk and the server, or between two
 * server directories by way of a local temp file. Most remote operations follow the same pattern:
 * reconnect with stored settings if the link is down, clear the last error, refuse to start while
 * IsBusy is set, then hold IsBusy around the component call. Caught component exceptions become
 * IsErrorOccurred, PreviousErrorMessage and an error LogMessageArrived event, so composite
 * operations such as TransferFile and MoveFile test that flag between steps. Progress, command and
 * response events from the component are re-raised as this library's own event types, with byte
 * counts adjusted for resume offsets and two-leg transfers.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using DSUtilities.DSProxySetting;
using FileSystemUtilities;
using RebexFileManager.StringResources;
using Rebex.IO;
using Rebex.Net;
using TransferEngine.FileManager;
using TransferEngine.FileManager.Settings;
using TransferEngine.TransferManagers;
using Proxy = Rebex.Net.Proxy;
using TransferProgressChangedEventArgs = TransferEngine.FileManager.TransferProgressChangedEventArgs;
using TransferAction = TransferEngine.FileManager.TransferAction;
using FileSystemItem = FileSystemUtilities.FileSystemItem;

namespace RebexFileManager
{
    /// <summary>
    /// One instance owns one component and runs one operation at a time, guarded by the IsBusy
    /// flag. CurrentState, IsBusy, CurrentWorkingDirectory and CurrentSelectedDirectory report
    /// changes through PropertyChanged, while ConnectionStatus reports through its own
    /// ConnectionStatusChanged event.
    /// </summary>
    internal sealed class SftpFileManager : IFtpFileManager, INotifyPropertyChanged
    {
        #region Private variables
        /// <summary>
        /// Serves as the root only until a login replaces RootDirectoryPath with the server's
        /// starting directory in OnConnectionSuccessful.
        /// </summary>
        private const string _rootDirectory = Constants.ForwardSlashString;
        /// <summary>
        /// Equals 100 × 1024 × 1024. DownloadFile refuses to start when the local drive has this
        /// many free bytes or fewer.
        /// </summary>
        private const int _hundredMbInBytes = 104857600;
        /// <summary>
        /// Case-insensitive match of a Windows reserved device name as a whole word anywhere in the
        /// name. "nul.txt" and "my COM1 dir" match, because dot and space are word boundaries.
        /// "console" does not match, since no boundary follows "con". "com" does not match, since
        /// COM needs a digit.
        /// </summary>
        private const string _reservedKeywords = @"(?i)(\b(PRN|AUX|NUL|CON|COM\d|LPT\d)\b)";
        /// <summary>
        /// Upper limit on the combined remote path for uploads and new directories, and on the new
        /// name in a rename.
        /// </summary>
        private const int _maximumPathLength = 200;
        /// <summary>
        /// Upper limit on the full local path of a download target. Longer paths fail before any
        /// connection work.
        /// </summary>
        private const int _maxAllowedLengthForLocal = 247;
        /// <summary>
        /// Each event has its own lock object, taken both when subscribing and while raising.
        /// Handlers therefore run with that lock held, and a subscriber on another thread waits
        /// until the current raise has finished.
        /// </summary>
        private readonly object _directoryListingArrivedLock = new object();
        private readonly object _logMessageArrivedLock = new object();
        private readonly object _transferProgressChangedLock = new object();
        private readonly object _connectionStatusChangedLock = new object();
        private readonly object _serverCertificateAuthenticationRequestedLock = new object();
        private readonly object _hostKeyVerificationRequestedLock = new object();
        private readonly object _commandSentLock = new object();
        private readonly object _responseReadLock = new object();
        private EventHandler<DirectoryListingArrivedEventArgs> _directoryListingArrived;
        private EventHandler<LogMessageArrivedEventArgs> _logMessageArrived;
        private EventHandler<TransferProgressChangedEventArgs> _transferProgressChanged;
        private EventHandler<ConnectionStatusChangedEventArgs> _connectionStatusChanged;
        private EventHandler<SslAuthenticationEventArgs> _serverCertificateAuthenticationRequested;
        private EventHandler<HostKeyVerificationRequestedEventArgs> _hostKeyVerificationRequested;
        private EventHandler<CommandSentEventArgs> _commandSent;
        private EventHandler<ResponseReadEventArgs> _responseRead;
        /// <summary>
        /// The wrapped component. Remote calls go through it, and its command, response and
        /// progress events are forwarded by the handlers subscribed in InitalizeComponent.
        /// </summary>
        private readonly IRebexNetSftp _sftpComponent;
        private ConnectionStatus _connectionStatus;
        private FileManagerState _currentState;
        private bool _isUnixServer;
        /// <summary>
        /// Stored as last assigned. The getter appends a trailing slash on read and writes the
        /// padded value back.
        /// </summary>
        private string _currentWorkingDirectory;
        /// <summary>
        /// True between the start of TransferFile's download leg and the end of its upload leg.
        /// While it is set, the progress calculation treats the two legs as one transfer of double
        /// size.
        /// </summary>
        private bool _isTransferBusy;
        /// <summary>
        /// Starts unsignalled. AbortOpenConnection sets it to cut short the wait between connection
        /// retries.
        /// </summary>
        private readonly AutoResetEvent _abortSignal = new AutoResetEvent(false);
        /// <summary>
        /// Remembered by OpenConnection so that later calls can reconnect on their own. While it is
        /// null, OpenConnectionIfDisconnected does nothing and reports success.
        /// </summary>
        private IFtpConnectionSettings _connectionSettings;
        /// <summary>
        /// Counts the connection attempts in the current OpenConnection cycle. It is reset to 1
        /// each time OpenConnection(settings) is called.
        /// </summary>
        private int _retryConnectionCount;
        /// <summary>
        /// The directory the user last asked for. It can differ from the working directory when a
        /// change fails or is still waiting on a background reconnect.
        /// </summary>
        private string _currentSelectedDirectory;
        /// <summary>
        /// Guard checked by IsFileManagerAvailable. It is set before component calls and cleared on
        /// their exit paths.
        /// </summary>
        private bool _isBusy;
        /// <summary>
        /// Offset of the most recent upload or download. It is added to the component's byte counts
        /// when progress events are translated.
        /// </summary>
        private long _resumeOffset;
        /// <summary>
        /// Makes Dispose run its cleanup once.
        /// </summary>
        private bool _disposed;
        #endregion Private variables

        #region Constructor
        /// <summary>
        /// Throws for a null component. Otherwise it sets the encoding and event forwarding and
        /// starts with empty directories, which read back as "/" because the getters append the
        /// slash.
        /// </summary>
        internal SftpFileManager(IRebexNetSftp sftpComponent)
        {
            if (sftpComponent == null)
                throw new ArgumentNullException("sftpComponent", "SftpComponent is null.");
            _sftpComponent = sftpComponent;
            // Runs before the directory fields are assigned; it only touches the component and
            // ValidateServer.
            InitalizeComponent();
            _currentWorkingDirectory = _currentSelectedDirectory = string.Empty;
            RootDirectoryPath = _rootDirectory;
        }

        #endregion Constructor

        #region DirectoryListingArrived event

        public event EventHandler<DirectoryListingArrivedEventArgs> DirectoryListingArrived
        {
            add
            {
                lock (_directoryListingArrivedLock)
                {
                    _directoryListingArrived += value;
                }
            }
            remove
            {
                lock (_directoryListingArrivedLock)
                {
                    _directoryListingArrived -= value;
                }
            }
        }

        /// <summary>
        /// Invokes handlers synchronously on the raising thread while the lock is held; for
        /// ListDirectory that thread is a thread-pool thread.
        /// </summary>
        private void RaiseDirectoryListingArrivedEvent(DirectoryListingArrivedEventArgs directoryListingArrivedEventArgs)
        {
            lock (_directoryListingArrivedLock)
            {
                if (_directoryListingArrived != null)
                    _directoryListingArrived(this, directoryListingArrivedEventArgs);
            }
        }
        #endregion DirectoryListingArrived event

        #region LogMessageArrived event
        public event EventHandler<LogMessageArrivedEventArgs> LogMessageArrived
        {
            add
            {
                lock (_logMessageArrivedLock)
                {
                    _logMessageArrived += value;
                }
            }
            remove
            {
                lock (_logMessageArrivedLock)
                {
                    _logMessageArrived -= value;
                }
            }
        }

        /// <summary>
        /// Every OnErrorOccurred overload reports through this event, so error logging happens
        /// synchronously inside the failing call.
        /// </summary>
        private void RaiseLogMessageArrivedEvent(LogMessageArrivedEventArgs logMessageArrivedEventArgs)
        {
            lock (_logMessageArrivedLock)
            {
                if (_logMessageArrived != null)
                    _logMessageArrived(this, logMessageArrivedEventArgs);
            }
        }

        #endregion LogMessageArrived event

        #region TransferProgressChanged event
        public event EventHandler<TransferProgressChangedEventArgs> TransferProgressChanged
        {
            add
            {
                lock (_transferProgressChangedLock)
                {
                    _transferProgressChanged += value;
                }
            }
            remove
            {
                lock (_transferProgressChangedLock)
                {
                    _transferProgressChanged -= value;
                }
            }
        }

        /// <summary>
        /// The component's arguments are converted only when a subscriber exists, so
        /// GetTransferProgressChangedEventArgs is skipped otherwise.
        /// </summary>
        private void RaiseTransferProgressChangedEvent(Rebex.IO.TransferProgressChangedEventArgs transferProgressChangedEventArgs)
        {
            lock (_transferProgressChangedLock)
            {
                if (_transferProgressChanged != null)
                    _transferProgressChanged(this, GetTransferProgressChangedEventArgs(transferProgressChangedEventArgs));
            }
        }
        #endregion TransferProgressChanged event

        #region ConnectionStatusChanged event
        public event EventHandler<ConnectionStatusChangedEventArgs> ConnectionStatusChanged
        {
            add
            {
                lock (_connectionStatusChangedLock)
                {
                    _connectionStatusChanged += value;
                }
            }
            remove
            {
                lock (_connectionStatusChangedLock)
                {
                    _connectionStatusChanged -= value;
                }
            }
        }

        /// <summary>
        /// Called from the ConnectionStatus setter on every assignment, including one that repeats
        /// the current value.
        /// </summary>
        private void RaiseConnectionStatusChangedEvent(ConnectionStatusChangedEventArgs connectionStatusChangedEventArgs)
        {
            lock (_connectionStatusChangedLock)
            {
                if (_connectionStatusChanged != null)
                    _connectionStatusChanged(this, connectionStatusChangedEventArgs);
            }
        }
        #endregion ConnectionStatusChanged event

        #region ServerCertificateAuthenticationRequested event
        public event EventHandler<SslAuthenticationEventArgs> ServerCertificateAuthenticationRequested
        {
            add
            {
                lock (_serverCertificateAuthenticationRequestedLock)
                {
                    _serverCertificateAuthenticationRequested += value;
                }
            }
            remove
            {
                lock (_serverCertificateAuthenticationRequestedLock)
                {
                    _serverCertificateAuthenticationRequested -= value;
                }
            }
        }

        #endregion ServerCertificateAuthenticationRequested event

        #region HostKeyVerificationRequested event
        public event EventHandler<HostKeyVerificationRequestedEventArgs> HostKeyVerificationRequested
        {
            add
            {
                lock (_hostKeyVerificationRequestedLock)
                {
                    _hostKeyVerificationRequested += value;
                }
            }
            remove
            {
                lock (_hostKeyVerificationRequestedLock)
                {
                    _hostKeyVerificationRequested -= value;
                }
            }
        }

        /// <summary>
        /// Handlers may set Cancel on the arguments. ValidateServerFingerprint reads the flag after
        /// this returns, so the decision must be made synchronously inside a handler.
        /// </summary>
        private void RaiseHostKeyVerificationRequestedEvent(HostKeyVerificationRequestedEventArgs hostKeyVerificationRequestedEventArgs)
        {
            lock (_hostKeyVerificationRequestedLock)
            {
                if (_hostKeyVerificationRequested != null)
                    _hostKeyVerificationRequested(this, hostKeyVerificationRequestedEventArgs);
            }
        }
        #endregion HostKeyVerificationRequested event

        #region CommandSent event
        public event EventHandler<CommandSentEventArgs> CommandSent
        {
            add
            {
                lock (_commandSentLock)
                {
                    _commandSent += value;
                }
            }
            remove
            {
                lock (_commandSentLock)
                {
                    _commandSent -= value;
                }
            }
        }
        /// <summary>
        /// Runs on whatever thread the component raises CommandSent on, since forwarding is a
        /// direct call.
        /// </summary>
        private void RaiseCommandSentEvent(CommandSentEventArgs commandSentEventArgs)
        {
            lock (_commandSentLock)
            {
                if (_commandSent != null)
                    _commandSent(this, commandSentEventArgs);
            }
        }
        #endregion CommandSent event

        #region ResponseRead event
        public event EventHandler<ResponseReadEventArgs> ResponseRead
        {
            add
            {
                lock (_responseReadLock)
                {
                    _responseRead += value;
                }
            }
            remove
            {
                lock (_responseReadLock)
                {
                    _responseRead -= value;
                }
            }
        }
        /// <summary>
        /// Forwarded from sftpComponent_ResponseRead with the response text wrapped in this
        /// library's argument type.
        /// </summary>
        private void RaiseResponseReadEvent(ResponseReadEventArgs responseReadEventArgs)
        {
            lock (_responseReadLock)
            {
                if (_responseRead != null)
                    _responseRead(this, responseReadEventArgs);
            }
        }
        #endregion ResponseRead event

        #region IFileManager properties
        /// <summary>
        /// Gets or sets the current file manager state.
        /// </summary>
        public FileManagerState CurrentState
        {
            get
            {
                return _currentState;
            }
            set
            {
                // DownloadFile and UploadFile set Aborted here when the component's exception
                // message reports an aborted operation.
                _currentState = value;
                OnPropertyChanged(new PropertyChangedEventArgs("CurrentState"));
            }
        }

        private bool autoRefreshDirectory;

        /// <summary>
        /// Gets or sets the Auto refresh directory.
        /// </summary>
        public bool AutoRefreshDirectory
        {
            get { return autoRefreshDirectory; }
            set { autoRefreshDirectory = value; }
        }

        private string fileManagerName;
        /// <summary>
        /// Gets or sets the file manager name.
        /// </summary>
        public String FileManagerName
        {
            get { return fileManagerName; }
            set { fileManagerName = value; }
        }

        /// <summary>
        /// Gets the current working directory.
        /// </summary>
        public string CurrentWorkingDirectory
        {
            get
            {
                // Example: "/home/user" is read back as "/home/user/", and the initial empty value
                // as "/". The padded value is stored, so later reads return the same string.
                if (!_currentWorkingDirectory.EndsWith(Constants.ForwardSlashString, StringComparison.InvariantCulture))
                    _currentWorkingDirectory = string.Format(CultureInfo.InvariantCulture, "{0}{1}", _currentWorkingDirectory, Constants.ForwardSlashString);

                return _currentWorkingDirectory;
            }
            private set
            {
                // Setting the working directory always moves the selection too, so after a
                // successful change both point to the same place.
                _currentWorkingDirectory = value;
                CurrentSelectedDirectory = value;
                OnPropertyChanged(new PropertyChangedEventArgs("CurrentWorkingDirectory"));
            }
        }

        /// <summary>
        /// Gets the selected directory address.
        /// </summary>
        public string CurrentSelectedDirectory
        {
            get
            {
                // Uses the same trailing-slash padding as CurrentWorkingDirectory. The setter
                // stores the raw value, so the padding happens on the first read.
                if (!_currentSelectedDirectory.EndsWith(Constants.ForwardSlashString, StringComparison.InvariantCulture))
                    _currentSelectedDirectory = string.Format(CultureInfo.InvariantCulture, "{0}{1}", _currentSelectedDirectory, Constants.ForwardSlashString);
                return _currentSelectedDirectory;
            }
            private set
            {
                _currentSelectedDirectory = value;
                OnPropertyChanged(new PropertyChangedEventArgs("CurrentSelectedDirectory"));
            }
        }

        private bool isErrorOccurred;
        /// <summary>
        /// Gets a value that checks whether an error has occurred or not.
        /// </summary>
        public bool IsErrorOccurred
        {
            get { return isErrorOccurred; }
            // The private setter raises no PropertyChanged. The OnErrorOccurred overloads bypass
            // it and write the backing field directly.
            private set { isErrorOccurred = value; }
        }

        /// <summary>
        /// Gets a value that check whether the file manager is busy or not.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            private set
            {
                // Raised on every change so that bound views can follow the busy state.
                // IsFileManagerAvailable rejects new work while this is true.
                _isBusy = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsBusy"));
            }
        }

        private string previousErrorMessage;
        /// <summary>
        /// Gets the previous error message.
        /// </summary>
        public string PreviousErrorMessage
        {
            get { return previousErrorMessage; }
            private set { previousErrorMessage = value; }
        }

        private bool autoReconnect;
        /// <summary>
        /// Gets or sets the auto reconnect flag.
        /// </summary>
        public bool AutoReconnect
        {
            get { return autoReconnect; }
            set
            {
                autoReconnect = value;
            }
        }

        private bool validateServer;
        /// <summary>
        /// Gets or sets the validate server flag.
        /// </summary>
        public bool ValidateServer
        {
            get { return validateServer; }
            set
            {
                validateServer = value;
            }
        }

        /// <summary>
        /// Gets the ftp component.
        /// </summary>
        public object FtpComponent
        {
            get { return _sftpComponent; }
        }

        /// <summary>
        /// Gets a value that determines whether the server is a Unix server
        /// </summary>
        public bool IsUnixServer
        {
            get
            {
                // Only readable after OnConnectionSuccessful has set the status. At any other
                // status it throws InvalidOperationException; ValidateCreateDirectoryParameter
                // catches that, ValidateRenameParameters does not.
                if (ConnectionStatus != ConnectionStatus.ConnectedToServer)
                    throw new InvalidOperationException("Not connected to server. Please connect to server first.");

                return _isUnixServer;
            }
            private set { _isUnixServer = value; }
        }

        private string rootDirectoryPath;

        /// <summary>
        /// Gets or sets the root directory path.
        /// </summary>
        public string RootDirectoryPath
        {
            get { return rootDirectoryPath; }
            set { rootDirectoryPath = value; }
        }

        /// <summary>
        /// Gets the connection status.
        /// </summary>
        public ConnectionStatus ConnectionStatus
        {
            get
            {
                return _connectionStatus;
            }
            private set
            {
                // Does not raise PropertyChanged. Subscribers learn of the new status through
                // ConnectionStatusChanged.
                _connectionStatus = value;
                RaiseConnectionStatusChangedEvent(new ConnectionStatusChangedEventArgs(_connectionStatus));
            }
        }

        private string sourceName;
        public string SourceName
        {
            get { return sourceName; }
            private set { sourceName = value; }
        }
        #endregion IFileManager properties

        #region IFileManager methods
        /// <summary>
        /// Lists the Directory and raises the DirectoryListingArrived event with the result.
        /// </summary>
        public void ListDirectory(DirectoryListingFormat directoryListingFormat)
        {
            // Returns at once. The listing, including any reconnect, runs on a thread-pool thread,
            // and the event is raised there. If the reconnect fails the collection is empty, and
            // errors arrive through LogMessageArrived rather than as exceptions.
            ThreadPool.QueueUserWorkItem(state => RaiseDirectoryListingArrivedEvent(new DirectoryListingArrivedEventArgs(GetDirectoryListing(directoryListingFormat))));
        }

        /// <summary>
        /// Aborts the file transfer that is already in progress.
        /// </summary>
        public void Abort()
        {
            // Only forwards to the component and does not touch the connection-retry wait, which
            // AbortOpenConnection interrupts.
            if (_sftpComponent != null)
                _sftpComponent.AbortTransfer();
        }

        /// <summary>
        /// Creates the new directory.
        /// </summary>
        /// <param name="newDirectoryName">
        /// Name of the new directory.
        /// </param>
        /// <param name="isCalledFromTransferOperation">
        /// For checking if method is called from transfer operation.
        /// </param>
        /// <returns>
        /// true if folder is created; otherwise, false.
        /// </returns>
        public bool CreateDirectory(string newDirectoryName, bool isCalledFromTransferOperation)
        {
            // Null or empty input throws. A name of only spaces passes here, becomes empty after
            // Trim, and is rejected by the length check in ValidateCreateDirectoryParameter.
            if (string.IsNullOrEmpty(newDirectoryName))
                throw new ArgumentNullException("newDirectoryName");

            newDirectoryName = newDirectoryName.Trim();

            // Reconnects with the stored settings if the link dropped. On failure it adds a
            // folder-specific message on top of the error OpenConnection already logged.
            if (!OpenConnectionIfDisconnected())
            {
                OnErrorOccurred(string.Format(Strings.FtpFileManager_UnableToCreateFolder, PreviousErrorMessage));
                return false;
            }

            // Validation runs before the error state is cleared, so a validation failure leaves
            // its flag and message for the caller to read.
            if (!ValidateCreateDirectoryParameter(newDirectoryName, isCalledFromTransferOperation)) return false;
            ResetPreviousErrorValues();

            if (!IsFileManagerAvailable()) return false;

            IsBusy = true;
            try
            {
                // Validation has already ruled out slashes on Unix servers and invalid file name
                // characters otherwise, so this receives a single name.
                _sftpComponent.CreateDirectory(newDirectoryName);
                RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(string.Format(Strings.Directory_Created, CurrentSelectedDirectory, newDirectoryName)));
                IsBusy = false;
                return true;
            }
            catch (InvalidOperationException invalidOperation)
            {
                OnErrorOccurred(Strings.UnableToCreateFolder + invalidOperation.Message, ActionType.CreateDirectory);
            }
            catch (TlsException tlsException)
            {
                OnErrorOccurred(Strings.UnableToCreateFolder + tlsException.Message, ActionType.CreateDirectory);
            }
            catch (SftpException sftpException)
            {
                OnErrorOccurred(Strings.UnableToCreateFolder + sftpException.Message, ActionType.CreateDirectory);
            }
            IsBusy = false;
            
            return false;
        }
        /// <summary>
        /// Creates the directory if not exist.
        /// </summary>
        /// <param name="newDirectoryPath">
        /// The new Directory Path.
        /// </param>
        /// <returns>True if folder is created successfully otherwise false.</returns>
        public bool CreateDirectoryIfNotExist(string newDirectoryPath)
        {
            // Unlike CreateDirectory, this accepts a full path and skips name validation, so it
            // can build several missing levels at once.
            if (string.IsNullOrEmpty(newDirectoryPath))
                throw new ArgumentNullException("newDirectoryPath", "New directory name is null or empty.");

            newDirectoryPath = newDirectoryPath.Trim();

            if (!OpenConnectionIfDisconnected())
            {
                OnErrorOccurred(PreviousErrorMessage);
                return false;
            }

            ResetPreviousErrorValues();

            if (!IsFileManagerAvailable())
                return false;

            IsBusy = true;
            try
            {
                // An existing directory counts as success and is not logged.
                if (!_sftpComponent.DirectoryExists(newDirectoryPath))
                {
                    // Creates each missing ancestor from the top down; see CreateDirectoryPath for
                    // a traced example.
                    CreateDirectoryPath(newDirectoryPath);
                    RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(string.Format(Strings.Directory_Created, CurrentSelectedDirectory, newDirectoryPath)));
                }
                IsBusy = false;
                return true;
            }
            catch (InvalidOperationException invalidOperation)
            {
                OnErrorOccurred(invalidOperation.Message);
            }
            catch (TlsException tlsException)
            {
                OnErrorOccurred(tlsException.Message);
            }
            catch (SftpException sftpException)
            {
                OnErrorOccurred(sftpException.Message);
            }
            IsBusy = false;
            return false;
        }

        /// <summary>
        /// Renames the directory or file.
        /// </summary>
        /// <param name="fromName">
        /// Name of the old directory or file.
        /// </param>
        /// <param name="toName">
        /// New name of the directory or file.
        /// </param>
        /// <param name="isDirectory">
        /// For checking if to be renamed item is a directory or not.
        /// </param>
        /// <returns>
        /// true if renamed successfully; otherwise, false.
        /// </returns>
        public bool Rename(string fromName, string toName, bool isDirectory)
        {
            if (string.IsNullOrEmpty(fromName))
                throw new ArgumentNullException("fromName", "fromName is Null or Empty.");

            if (string.IsNullOrEmpty(toName))
                throw new ArgumentNullException("toName", "toName is Null or Empty.");

            // A reconnect failure returns without an extra message here, because OpenConnection
            // has already logged its own error.
            if (!OpenConnectionIfDisconnected()) return false;

            // On a Unix server both names are rejected if they contain a slash. On other servers
            // they are rejected if they contain an invalid file name character. Either way they
            // must be bare names.
            if (!ValidateRenameParameters(fromName, toName))
                return false;

            ResetPreviousErrorValues();

            if (!IsFileManagerAvailable()) return false;

            IsBusy = true;
            try
            {                
                _sftpComponent.Rename(fromName, toName);
                RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(string.Format(Strings.Directory_Or_File_Is_Renamed, fromName, toName)));
                IsBusy = false;
                return true;
            }
            catch (InvalidOperationException invalidOperation)
            {
                OnErrorOccurred(Strings.RenameNotAllowed + invalidOperation.Message, ActionType.Rename);
            }
            catch (SftpException sftpException)
            {
                OnErrorOccurred(Strings.RenameNotAllowed + sftpException.Message, ActionType.Rename);
            }
            IsBusy = false;
            
            return false;
        }

        /// <summary>
        /// Delete the directory.
        /// </summary>
        /// <param name="directoryName">
        /// Name of the directory.
        /// </param>
        /// <param name="deleteMode">
        /// Delete mode.
        /// </param>
        /// <returns>
        /// True if folder is successfully deleted otherwise false.
        /// </returns>
        public bool DeleteDirectory(string directoryName,  DeleteMode deleteMode = default(DeleteMode))
        {
            if (string.IsNullOrEmpty(directoryName))
                throw new ArgumentNullException("directoryName", "DirectoryName is null or empty.");

            if (!OpenConnectionIfDisconnected()) return false;

            ResetPreviousErrorValues();
            if (!IsFileManagerAvailable()) return false;

            IsBusy = true;
            try
            {
                // DeleteMode.Force deletes the directory together with its contents. Any other
                // mode asks for a non-recursive delete.
                _sftpComponent.Delete(directoryName, deleteMode == DeleteMode.Force ? TraversalMode.Recursive : TraversalMode.NonRecursive);
                RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(string.Format(Strings.Directory_Deleted, directoryName)));
                IsBusy = false;
                return true;
            }
            catch (InvalidOperationException invalidOperation)
            {
                OnErrorOccurred(Strings.FolderNotDeleted + invalidOperation.Message);
            }
            catch (SftpException sftpException)
            {
                OnErrorOccurred(Strings.FolderNotDeleted + sftpException.Message);
            }
            IsBusy = false;
            return false;
        }

        /// <summary>
        /// Deletes the file.
        /// </summary>
        /// <param name="fileName">
        /// Name of the file.
        /// </param>
        /// <param name="moveToRecycleBin">
        /// Move to recycle bin.
        /// </param>
        /// <returns>
        /// True if file is deleted otherwise false.
        /// </returns>
        public bool DeleteFile(string fileName, bool moveToRecycleBin = true)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName", "FileName is null or empty.");

            if (!OpenConnectionIfDisconnected()) return false;

            ResetPreviousErrorValues();

            if (!IsFileManagerAvailable()) return false;

            IsBusy = true;
            try
            {
                _sftpComponent.DeleteFile(fileName);
                RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(string.Format(Strings.File_Deleted, fileName)));
                IsBusy = false;
                return true;
            }
            catch (InvalidOperationException invalidOperation)
            {
                OnErrorOccurred(Strings.FileNotDeleted + invalidOperation.Message);
            }
            catch (SftpException sftpException)
            {
                OnErrorOccurred(Strings.FileNotDeleted + sftpException.Message);
            }
            IsBusy = false;
            return false;
        }

        /// <summary>
        /// Change the current working directory.
        /// </summary>
        /// <param name="newWorkingDirPath">
        /// New working directory path.
        /// </param>
        public void ChangeCurrentWorkingDirectory(string newWorkingDirPath)
        {
            if (string.IsNullOrEmpty(newWorkingDirPath))
                throw new ArgumentNullException("newWorkingDirPath", "newWorkingDirPath is null or empty.");

            // The selection is updated before any connection attempt, so it records the request
            // even when the change later fails.
            CurrentSelectedDirectory = newWorkingDirPath;

            if (!OpenConnectionIfDisconnected()) return;

            ResetPreviousErrorValues();

            if (!IsFileManagerAvailable()) return;

            // Failures are reported with ErrorType.EmptySource and leave CurrentWorkingDirectory
            // as it was.
            ChangeDirectory(newWorkingDirPath);
        }

        /// <summary>
        /// change the current working directory retrying connection after failure connection.
        /// </summary>
        /// <param name="newWorkingDirPath">
        /// New working directory path.
        /// </param>
        public void ChangeCurrentWorkingDirectoryRetryConnection(string newWorkingDirPath)
        {
            // Unlike ChangeCurrentWorkingDirectory, a busy manager is rejected before the
            // selection is recorded.
            if (!IsFileManagerAvailable()) return;

            CurrentSelectedDirectory = newWorkingDirPath;
            if (!IsConnectionOpen())
            {
                // Connects on a background thread and returns at once. A successful connection
                // sets the working directory to the server's root, so the requested path stays
                // only in CurrentSelectedDirectory.
                RetryOpenConnectionAsync();
            }
            else
                ChangeDirectory(newWorkingDirPath);
        }

        /// <summary>
        /// Combines the two paths with a single separator.
        /// </summary>
        /// <param name="firstPath">first path</param>
        /// <param name="secondPath">second path</param>
        /// <returns>Combined path.</returns>
        public string CombinePath(string firstPath, string secondPath)
        {
            // Whitespace-only parts are rejected, as well as null and empty ones.
            if (string.IsNullOrWhiteSpace(firstPath))
                throw new ArgumentNullException("firstPath", "firstPath is null or empty.");

            if (string.IsNullOrWhiteSpace(secondPath))
                throw new ArgumentNullException("secondPath", "secondPath is null or empty.");

            // ("/", "/docs") gives "/docs" and ("/home/", "a.txt") gives "/home/a.txt", because
            // leading slashes of the second part are trimmed when the first part already ends in
            // one.
            if (firstPath.Equals(Constants.ForwardSlashString) || firstPath.EndsWith(Constants.ForwardSlashString))
            {
                secondPath = secondPath.TrimStart(Constants.ForwardSlash);
                return string.Format("{0}{1}", firstPath, secondPath);
            }
            // Without a trailing slash a separator is inserted: ("/home", "a.txt") gives
            // "/home/a.txt".
            return string.Format("{0}/{1}", firstPath, secondPath);
        }

        /// <summary>
        /// Gets the file size.
        /// </summary>
        /// <param name="fileName">
        /// Name of the file.
        /// </param>
        /// <returns>
        /// The size of the file.
        /// </returns>
        public decimal GetFileSize(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName", "FileName is null or empty.");

            // A result of 0 is returned both for an empty file and on any failure. This method
            // does not clear the error state first, so callers read IsErrorOccurred right after a
            // call that did clear it, as DownloadFile does after CheckIfFileExists.
            if (!OpenConnectionIfDisconnected()) return 0;

            if (!IsFileManagerAvailable()) return 0;

            IsBusy = true;
            try
            {
                long fileSize = _sftpComponent.GetFileLength(fileName);
                IsBusy = false;
                return fileSize;
            }
            catch (InvalidOperationException invalidOperation)
            {
                OnErrorOccurred(invalidOperation.Message);
            }
            catch (SftpException sftpException)
            {
                OnErrorOccurred(sftpException.Message);
            }

            IsBusy = false;
            return 0;
        }

        /// <summary>
        /// Gets the last modified time.
        /// </summary>
        /// <param name="fileName">
        /// Name of the file.
        /// </param>
        /// <returns>
        /// Last modified time.
        /// </returns>
        public DateTime GetModifiedFileTime(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName", "FileName is null or empty.");

            // DateTime.MinValue marks failure. Like GetFileSize, this leaves the error state from
            // earlier calls in place.
            if (!OpenConnectionIfDisconnected()) return DateTime.MinValue;

            if (!IsFileManagerAvailable()) return DateTime.MinValue;

            IsBusy = true;
            try
            {
                DateTime fileTime = _sftpComponent.GetFileDateTime(fileName);
                IsBusy = false;
                return fileTime;
            }
            catch (InvalidOperationException invalidOperation)
            {
                OnErrorOccurred(invalidOperation.Message);
            }
            catch (SftpException sftpException)
            {
                OnErrorOccurred(sftpException.Message);
            }
            IsBusy = false;
            return DateTime.MinValue;
        }

        /// <summary>
        /// Determine if the input directory exist or not.
        /// </summary>
        /// <param name="path">
        /// Directory path.
        /// </param>
        /// <returns>
        /// true if directory exists; otherwise, false.
        /// </returns>
        public bool DirectoryExists(string path)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException("path", "DirectoryName is null or empty");

            // A false result means either that the directory is missing or that the check failed;
            // only IsErrorOccurred tells them apart.
            if (!OpenConnectionIfDisconnected()) return false;

            ResetPreviousErrorValues();

            if (!IsFileManagerAvailable()) return false;

            IsBusy = true;
            try
            {
                bool directoryExists = _sftpComponent.DirectoryExists(path);
                IsBusy = false;
                return directoryExists;
            }
            catch (InvalidOperationException invalidOperation)
            {
                OnErrorOccurred(invalidOperation.Message);
            }
            catch (SftpException sftpException)
            {
                OnErrorOccurred(sftpException.Message);
            }
            IsBusy = false;
            return false;
        }

        /// <summary>
        /// Determine if the input file exists or not.
        /// </summary>
        /// <param name="fileName">
        /// The name of the file.
        /// </param>
        /// <returns>True if file exists; otherwise, false..</returns>
        public bool CheckIfFileExists(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName", "FileName is null or empty");

            // As with DirectoryExists, false covers both a missing file and a failed check; the
            // error flag separates them.
            if (!OpenConnectionIfDisconnected()) return false;

            ResetPreviousErrorValues();

            if (!IsFileManagerAvailable()) return false;

            IsBusy = true;
            try
            {
                bool fileExists = _sftpComponent.FileExists(fileName);
                IsBusy = false;
                return fileExists;
            }
            catch (InvalidOperationException invalidOperation)
            {
                OnErrorOccurred(invalidOperation.Message);
            }
            catch (SftpException sftpException)
            {
                OnErrorOccurred(sftpException.Message);
            }
            IsBusy = false;
            return false;
        }

        /// <summary>
        /// Gets the directory listing.
        /// </summary>
        /// <returns>
        /// The collection of file system items.
        /// </returns>
        public Collection<IFileSystemItem> GetDirectoryListing()
        {
            return GetDirectoryListing(DirectoryListingFormat.DefaultListing);
        }

        /// <summary>
        /// Gets the directory listing.
        /// </summary>
        /// <returns>
        /// The collection of file system items.
        /// </returns>
        public Collection<IFileSystemItem> GetDirectoryListing(DirectoryListingFormat directoryListingFormat)
        {
            // With no stored settings the listing is attempted on the existing connection. With
            // settings and a failed reconnect, an empty collection is returned.
            return !OpenConnectionIfDisconnected() ? new Collection<IFileSystemItem>() : GetDirectoryListings(directoryListingFormat);
        }

        /// <summary>
        /// Aborts the open connection.
        /// </summary>
        public void AbortOpenConnection()
        {
            // Affects only WaitForRetryOpenConnection. That method clears the signal before each
            // wait, so a Set made while no retry is waiting is discarded.
            _abortSignal.Set();
        }

        /// <summary>
        /// Disconnects the current connection.
        /// </summary>
        public void CloseConnection()
        {
            // Because of the busy check, a disconnect requested during another operation is
            // refused with an error. ConnectionStatus is not changed here.
            if (!IsFileManagerAvailable()) return;
            IsBusy = true;
            // IsBusy is held around the call so no other operation starts while the component
            // disconnects.
            _sftpComponent.Disconnect();
            IsBusy = false;
        }

        /// <summary>
        /// Uploads the file (with the same name) to the CurrentWorkingDirectory.
        /// </summary>
        /// <param name="localFileFullName">
        /// Name of the file.
        /// </param>
        /// <returns>
        /// The size of the uploaded file.
        /// </returns>
        public long UploadFile(string localFileFullName)
        {
            // Equivalent to a fresh upload at offset 0 under the local file's own name.
            return UploadFile(localFileFullName, 0);
        }

        /// <summary>
        /// Transfer a file between different directory.
        /// </summary>
        /// <param name="transferFileAction">Tranfer File Action.</param>
        /// <param name="transferFileDetails">Transfer file details.</param>
        public bool TransferFile(TransferFileAction transferFileAction, TransferFileDetails transferFileDetails)
        {
            // The temp copy is named after the file and placed in the system temp folder; any
            // leftover from an earlier run is removed first.
            var tempFileName = Path.Combine(Path.GetTempPath(), transferFileDetails.Name);
            DeleteTempFIle(tempFileName);

            // Source and destination are compared case-insensitively. Equal directories count as
            // success with nothing copied.
            if (string.Compare(transferFileDetails.SourceDirectory, transferFileDetails.DestinationDirectory, StringComparison.OrdinalIgnoreCase) == 0)
                return true;

            if (!IsFileManagerAvailable()) return false;
            // From here on, progress is reported as one transfer covering both legs.
            // CanContinueTransfer clears the flag on each early exit.
            _isTransferBusy = true;
            var sourceFile = CombinePath(transferFileDetails.SourceDirectory, transferFileDetails.Name);
            // Downloads into the temp file. A failure sets IsErrorOccurred, which
            // CanContinueTransfer checks next.
            DownloadFile(sourceFile, tempFileName);
            if (!CanContinueTransfer())
                return false;

            // Switches the server to the destination before the upload, because UploadFile writes
            // into the working directory.
            ChangeCurrentWorkingDirectory(transferFileDetails.DestinationDirectory);
            if (!CanContinueTransfer())
                return false;

            // Copy uploads the temp file under NewFileName. Move instead uploads it under its
            // original name, deletes the temp copy locally, and then deletes the source on the
            // server.
            if (transferFileAction == TransferFileAction.Copy)
            {
                //upload the file
                UploadFile(tempFileName, transferFileDetails.NewFileName, transferFileDetails.ResumeOffset);
            }
            else
            {
                // MoveFile changes to the destination directory again. Through
                // UploadAndDeleteFile, it uploads from the temp folder and deletes the local temp
                // copy once the upload succeeds.
                MoveFile(new MoveFileParameters(transferFileDetails.Name, Path.GetTempPath(), transferFileDetails.DestinationDirectory, TransferAction.Upload, transferFileDetails.ResumeOffset));
                if (!CanContinueTransfer())
                    return false;

                // The original on the server is deleted only after the upload succeeded, so a
                // failed move leaves the source in place.
                DeleteFile(sourceFile);
                if (!CanContinueTransfer())
                    return false;
            }
            _isTransferBusy = false;
            try
            {
                // After a move nothing is usually left here; after a copy this removes the temp
                // file. An IOException is ignored because the transfer result does not depend on
                // it.
                DeleteTempFIle(tempFileName);
            }
            catch (IOException)
            {

            }
            // The copy branch does not call CanContinueTransfer after uploading, so success is
            // read from the error flag left by the last step.
            return !IsErrorOccurred;

        }

        /// <summary>
        /// Uploads the file (with the same name) to the CurrentWorkingDirectory.
        /// </summary>
        /// <param name="localFileFullName">
        /// Name of the file.
        /// </param>
        /// <param name="resumeOffset">Resume offset value</param>
        /// <returns>
        /// The size of the uploaded file.
        /// </returns>
        public long UploadFile(string localFileFullName, long resumeOffset)
        {
            // Remembered so that progress events during this upload add the offset to the
            // component's byte counts.
            _resumeOffset = resumeOffset;
            // The remote file keeps the local file's name: "C:\\data\\a.txt" uploads as "a.txt"
            // into the working directory.
            return UploadFile(localFileFullName, GetFileName(localFileFullName), resumeOffset);
        }

        /// <summary>
        /// Moves the file to different path.
        /// </summary>
        /// <param name="fileParameters">File parameters</param>
        public long MoveFile(MoveFileParameters fileParameters)
        {
            if (fileParameters == null)
                throw new ArgumentNullException("fileParameters");

            // Both directions first switch the server's working directory to
            // DestinationDirectoryPath. For downloads that directory holds the remote file, and
            // SourceDirectoryPath names the local folder.
            ChangeCurrentWorkingDirectory(fileParameters.DestinationDirectoryPath);
            if (IsErrorOccurred)
            {
                OnErrorOccurred(Strings.Move_Operation_Failed);
                return 0;
            }

            switch (fileParameters.Action)
            {
                case TransferAction.Upload:
                    return UploadAndDeleteFile(fileParameters);
                case TransferAction.Download:
                    return DownloadAndDeleteFile(fileParameters);
                default:
                    // Any other action does nothing and returns 0 without setting an error.
                    return 0;
            }
        }

        /// <summary>
        /// Downloads the file from server.
        /// </summary>
        /// <param name="remoteFileFullName">
        /// Name of the file to be downloaded.
        /// </param>
        /// <param name="localFileFullName">
        /// Name of the local file.
        /// </param>
        /// <returns>Downloaded file size</returns>
        public long DownloadFile(string remoteFileFullName, string localFileFullName)
        {
            // A download from offset 0, which the component treats as a fresh transfer of the
            // whole file.
            return DownloadFile(remoteFileFullName, localFileFullName, 0);
        }

        /// <summary>
        /// Downloads the file from server.
        /// </summary>
        /// <param name="remoteFileFullName">
        /// Name of the file to be downloaded.
        /// </param>
        /// <param name="localFileFullName">
        /// Name of the local file.
        /// </param>
        /// <param name="resumeOffset">resume Offset</param>
        /// <returns>Downloaded file size</returns>
        public long DownloadFile(string remoteFileFullName, string localFileFullName, long resumeOffset)
        {
            if (string.IsNullOrEmpty(remoteFileFullName))
                throw new ArgumentNullException("remoteFileFullName", "Remote file full name is null or empty.");

            if (string.IsNullOrEmpty(localFileFullName))
                throw new ArgumentNullException("localFileFullName", "Local file full name is null or empty.");

            // Checked before anything touches the network. A local path longer than
            // _maxAllowedLengthForLocal characters fails immediately.
            if (localFileFullName.Length > _maxAllowedLengthForLocal)
            {
                OnErrorOccurred(string.Format(Strings.TransferFailed_DestinationPathTooLong, GetFileName(localFileFullName), localFileFullName));
                return 0;
            }

            // Paths starting with a backslash, such as UNC paths, skip the free-space check. Any
            // other path fails the download if its drive has 100 MB or less free. It also fails if
            // its root matches no ready drive, which GetTotalFreeSpace reports as -1.
            if (!localFileFullName.StartsWith("\\"))
            {
                var availableFreeSpace = GetTotalFreeSpace(localFileFullName);
                if (availableFreeSpace <= _hundredMbInBytes)
                {
                    OnErrorOccurred(string.Format(Strings.TransferFailed_LowDiskSpaceOnDestination, GetFileName(localFileFullName), localFileFullName.Substring(0, localFileFullName.LastIndexOf('\\'))));
                    return 0;
                }
            }

            _resumeOffset = resumeOffset;

            // The free-space and length checks above need no connection, so they run before any
            // reconnect attempt.
            if (!OpenConnectionIfDisconnected()) return 0;

            // The helper calls below each take and release IsBusy themselves, which is why IsBusy
            // is set only afterwards. Setting it earlier would make them fail their own
            // availability checks.
            if (!CheckIfFileExists(remoteFileFullName))
            {
                OnErrorOccurred(string.Format(Strings.TransferFailed_FileDoesNotExistsOnServer, GetFileName(localFileFullName)));
                return 0;
            }

            // GetFileSize also returns 0 on failure, so the error flag decides. CheckIfFileExists
            // has just cleared that flag, so it reflects only the size query.
            var totalSize = (long)GetFileSize(remoteFileFullName);
            if (IsErrorOccurred) return 0;
            ResetPreviousErrorValues();

            // Checked again because an event handler running during the helper calls could have
            // started another operation.
            if (!IsFileManagerAvailable()) return 0;

            IsBusy = true;
            try
            {
                long writtenBytes = _sftpComponent.GetFile(remoteFileFullName, localFileFullName, resumeOffset, resumeOffset, totalSize);
                RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(string.Format(Strings.File_Downloaded_Successfully, localFileFullName)));
                IsBusy = false;
                return writtenBytes;
            }
            catch (SftpException sftpException)
            {
                // IsBusy is cleared first so that the reconnect calls below pass their own busy
                // checks.
                IsBusy = false;
                // A closed connection, an aborted transfer or no network availability leads to a
                // reconnect attempt. The attempt is made only when settings are stored and the
                // component reports the link down.
                if (sftpException.Status == SftpExceptionStatus.ConnectionClosed || sftpException.Status == SftpExceptionStatus.TransferAborted ||
                    !NetworkInterface.GetIsNetworkAvailable())
                {
                    // Captured before reconnecting, because OnConnectionSuccessful resets the
                    // working directory to the server's root.
                    var currentDirectory = CurrentWorkingDirectory;
                    if (_connectionSettings != null && !IsConnectionOpen())
                    {
                        CloseConnection();
                        if (OpenConnection(_connectionSettings))
                        {
                            ChangeCurrentWorkingDirectory(currentDirectory);
                            // Restarts from scratch if no local file exists, and otherwise resumes
                            // from the local file's current length. A 10 MB file broken off after
                            // 4 MB continues at offset 4 MB. The nested call reports its own
                            // outcome, so its result is returned directly.
                            return !System.IO.File.Exists(localFileFullName) ? DownloadFile(remoteFileFullName, localFileFullName) :
                                DownloadFile(remoteFileFullName, localFileFullName, GetFileLength(localFileFullName));
                        }
                    }
                }
                // Compared by exact message text. A match marks CurrentState as Aborted before the
                // failure is logged.
                if (sftpException.Message.Equals("The operation was aborted."))
                    CurrentState = FileManagerState.Aborted;

                // Reached when no reconnect was attempted or the reconnect failed; the original
                // SFTP message is kept in the log.
                OnErrorOccurred(string.Format(Strings.TransferFailed, sftpException.Message));
            }
            catch (IOException ioException)
            {
                OnErrorOccurred(string.Format(Strings.TransferFailed, ioException.Message));
            }
            catch (InvalidOperationException invalidOperation)
            {
                OnErrorOccurred(string.Format(Strings.TransferFailed, invalidOperation.Message));
            }
            catch (TlsException tlsException)
            {
                OnErrorOccurred(string.Format(Strings.TransferFailed, tlsException.Message));
            }
            IsBusy = false;
            return 0;
        }

        /// <summary>
        /// Opens the connection.
        /// </summary>
        /// <param name="connectionSettings">
        /// The connection settings.
        /// </param>
        /// <returns>
        /// true if the connection is established successfully; otherwise, false.
        /// </returns>
        public bool OpenConnection(IFtpConnectionSettings connectionSettings)
        {
            if (connectionSettings == null)
                throw new ArgumentNullException("connectionSettings", "connectionSettings is null.");

            connectionSettings.Validate();
            _connectionSettings = connectionSettings;

            SourceName = _connectionSettings.Host;
            // Starts a fresh retry cycle; RetryOpenConnection compares this counter with
            // RetryCount.
            _retryConnectionCount = 1;
            // Clears the error state so that IsErrorOccurred after the call reflects only this
            // connection attempt.
            ResetPreviousErrorValues();
            return OpenConnection();
        }

        /// <summary>
        /// Opens the connection without retry.
        /// </summary>
        /// <param name="ftpSettings">The connection settings.</param>
        /// <returns><c>true</c> if the connection is successful, <c>false</c> otherwise.</returns>
        public bool OpenConnectionDoNotRetry(IFtpConnectionSettings ftpSettings)
        {
            // Unlike OpenConnection(settings), this does not validate the settings or reset the
            // retry counter and error state. It ignores UseAnonymous, and an SftpException fails
            // at once without entering the retry path.
            if (!IsFileManagerAvailable()) return false;

            try
            {
                _connectionSettings = ftpSettings;
                IsBusy = true;
                ConnectionStatus = ConnectionStatus.Connecting;
                // GetProxy throws InvalidOperationException for ProxyProtocol.UserSite; the catch
                // below reports it as a connection error.
                _sftpComponent.Proxy = GetProxy(_connectionSettings.ProxySetting);
                _sftpComponent.Connect(_connectionSettings.Host, _connectionSettings.Port);
                if (ValidateServer)
                {
                    // When enabled, the host key is offered to HostKeyVerificationRequested
                    // subscribers after Connect and before Login. A rejection disconnects and
                    // returns false.
                    if (!ValidateServerFingerprint())
                    {
                        IsBusy = false;
                        return false;
                    }
                }

                _sftpComponent.Login(_connectionSettings.UserName, _connectionSettings.Password);
                OnConnectionSuccessful();
            }
            catch (InvalidOperationException invalidOperation)
            {
                OnErrorOccurred(invalidOperation.Message);
                IsBusy = false;
                return false;
            }
            catch (SftpException sftpException)
            {
                IsBusy = false;
                // Classifies the failure into ConnectionStatus before logging it, so status
                // subscribers see LoginFailed, Aborting or ConnectionLost.
                SetConnectionStatus(sftpException);
                OnErrorOccurred(sftpException.Message);
                return false;
            }
            IsBusy = false;
            return true;
        }

        /// <summary>
        /// Copy a file from current file manager to another file manager.
        /// </summary>
        /// <param name="destinationFileManager">Destination file manager.</param>
        /// <param name="sourceFile">Source file path.</param>
        /// <param name="destinationFile">Destination file.</param>
        /// <returns>True if file is copied otherwise false.</returns>
        public bool CopyToAnotherServer(IFtpFileManager destinationFileManager, string sourceFile, string destinationFile)
        {
            //FXP
            throw new FxpNotSupportedException();
        }

        /// <summary>
        /// Move  a file from current file manager to another file manager.
        /// </summary>
        /// <param name="destinationFileManager">Destination file manager.</param>
        /// <param name="sourceFile">Source file path.</param>
        /// <param name="destinationFile">Destination file.</param>
        /// <returns>True if file is moved otherwise false.</returns>
        public bool MoveToAnotherServer(IFtpFileManager destinationFileManager, string sourceFile, string destinationFile)
        {
            //FXP
            throw new FxpNotSupportedException();
        }

        /// <summary>
        /// Moves the one level up.
        /// </summary>
        /// <returns><c>True</c> if moved otherwise <c>false</c>.</returns>
        public bool MoveOneLevelUp()
        {
            // At the root the parent is "/" itself, so this changes to the root again.
            string parentDirectory = GetParentDirectory();
            if (DirectoryExists(parentDirectory))
            {
                ChangeCurrentWorkingDirectory(parentDirectory);
                // The change reports failure only through the error flag, so that flag gives the
                // result.
                return !IsErrorOccurred;
            }
            return false;
        }

        /// <summary>
        /// Uploads the file to CurrentWorkingDirectory with the specified file name.
        /// </summary>
        /// <param name="localFileFullName">
        /// Full name of the local file I.E. Complete path of the file.
        /// </param>
        /// <param name="fileNameAfterUpload">
        /// Name of the file after upload to current working directory.
        /// </param>
        /// <param name="resumeOffset">Resume Offset value</param>
        /// <returns>
        /// The size of the uploaded file.
        /// </returns>
        public long UploadFile(string localFileFullName, string fileNameAfterUpload, long resumeOffset)
        {
            if (string.IsNullOrWhiteSpace(localFileFullName))
                throw new ArgumentNullException("localFileFullName", "Local file name is null or empty.");

            // Checked before any connection work. A missing local file throws instead of being
            // reported as an error.
            if (!FileSystemUtilities.File.Exists(localFileFullName))
                throw new FileNotFoundException("Specified file does not exist.");

            _resumeOffset = resumeOffset;

            if (!OpenConnectionIfDisconnected()) return 0;

            ResetPreviousErrorValues();

            // Example: working directory "/data/" plus a 195-character name gives a 201-character
            // path. That exceeds the 200-character limit, so the upload fails without contacting
            // the server.
            if (CombinePath(CurrentWorkingDirectory, fileNameAfterUpload).Length > _maximumPathLength)
            {
                OnErrorOccurred(string.Format(Strings.TransferFailed_DestinationPathTooLong, fileNameAfterUpload, CurrentWorkingDirectory));
                return 0;
            }

            if (!IsFileManagerAvailable()) return 0;

            IsBusy = true;

            try
            {
                // The local size is read here. If reading it throws, the general handler below
                // reports the exception as a failed transfer.
                var transferedFileSize = _sftpComponent.PutFile(localFileFullName, fileNameAfterUpload,
                    resumeOffset, resumeOffset, GetLocalFileSize(localFileFullName));

                RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(string.Format(Strings.File_Uploaded_Successfully, GetFileName(localFileFullName))));
                IsBusy = false;
                return transferedFileSize;
            }
            catch (SftpException sftpException)
            {
                IsBusy = false;
                // Same reconnect rule as DownloadFile. IsBusy has already been cleared, so the
                // nested calls pass their busy checks.
                if (sftpException.Status == SftpExceptionStatus.ConnectionClosed || sftpException.Status == SftpExceptionStatus.TransferAborted ||
                    !NetworkInterface.GetIsNetworkAvailable())
                {
                    // Saved before the reconnect resets the working directory to the root, so the
                    // upload resumes in the same remote folder.
                    var currentDirectory = CurrentWorkingDirectory;
                    if (_connectionSettings != null && !IsConnectionOpen())
                    {
                        CloseConnection();
                        if (OpenConnection(_connectionSettings))
                        {
                            ChangeCurrentWorkingDirectory(currentDirectory);
                            // Resumes from the size already on the server, or restarts from 0 if
                            // the file is absent there. With 3 MB already uploaded, the retry
                            // starts at offset 3 MB.
                            return !CheckIfFileExists(fileNameAfterUpload) ? UploadFile(localFileFullName, fileNameAfterUpload, 0) :
                                UploadFile(localFileFullName, fileNameAfterUpload, (long)GetFileSize(fileNameAfterUpload));
                        }
                    }
                }
                if (sftpException.Message.Equals("The operation was aborted."))
                    CurrentState = FileManagerState.Aborted;

                OnErrorOccurred(string.Format(Strings.TransferFailed, sftpException.Message));
            }
            catch (Exception exception)
            {
                OnErrorOccurred(string.Format(Strings.TransferFailed, exception.Message));
            }
            IsBusy = false;
            return 0;
        }

        /// <summary>
        /// Determines whether a connection is opened.
        /// </summary>
        /// <returns>
        /// true if the connection is successfully opened; otherwise, false.
        /// </returns>
        public bool IsConnectionOpen()
        {
            try
            {
                // Any of the listed exceptions counts as not connected, so callers get a plain
                // boolean even when the component cannot report its state.
                var connectionState = _sftpComponent.GetConnectionState();
                return connectionState != null && connectionState.Connected;
            }
            catch (NullReferenceException)
            {
                return false;
            }
            catch (SftpException)
            {
                return false;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        #endregion IFileManager methods

        #region Private methods
        /// <summary>
        /// Local counterpart of DeleteFile, used after the upload in a move. If the delete helper
        /// returns false without throwing, this returns false without logging a message of its own.
        /// </summary>
        private bool DeleteLocalFile(string completeFileName)
        {
            if (!FileSystemUtilities.File.Exists(completeFileName))
            {
                OnErrorOccurred(Strings.File_Does_Not_Exists_On_Local);
                return false;
            }
            try
            {
                if (FileSystemUtilities.File.DeleteFile(completeFileName))
                {
                    RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(string.Format(Strings.File_Deleted, GetFileName(completeFileName))));
                    return true;
                }
            }
            catch (ArgumentException argumentException)
            {
                OnErrorOccurred(argumentException.Message);
            }
            catch (IOException ioException)
            {
                OnErrorOccurred(ioException.Message);
            }
            catch (UnauthorizedAccessException unauthorizedAccessException)
            {
                OnErrorOccurred(unauthorizedAccessException.Message);
            }
            catch (System.ComponentModel.Win32Exception win32Exception)
            {
                OnErrorOccurred(win32Exception.Message);
            }
            return false;
        }

        /// <summary>
        /// Upload half of a move. The local file SourceDirectoryPath + FileName is uploaded into
        /// the working directory under the same name and deleted locally only after the upload
        /// succeeded.
        /// </summary>
        private long UploadAndDeleteFile(MoveFileParameters fileParameters)
        {
            string sourceFullFileName = Path.Combine(fileParameters.SourceDirectoryPath, fileParameters.FileName);
            long uploadSize = UploadFile(sourceFullFileName, fileParameters.ResumeOffset);
            // On failure the upload's return value is passed back and the local file is kept.
            if (IsErrorOccuredInMoveOperation())
                return uploadSize;

            if (DeleteLocalFile(sourceFullFileName))
                RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(Strings.Move_Operation_Is_Successful));
            else
                OnErrorOccurred(Strings.Move_Operation_Failed);

            IsBusy = false;
            return uploadSize;
        }

        /// <summary>
        /// Download half of a move. The remote file is looked up in the working directory, which
        /// MoveFile has set to DestinationDirectoryPath, and saved locally as SourceDirectoryPath +
        /// FileName.
        /// </summary>
        private long DownloadAndDeleteFile(MoveFileParameters fileParameters)
        {
            string localFileFullName = Path.Combine(fileParameters.SourceDirectoryPath, fileParameters.FileName);
            string remoteFileFullName = CombinePath(CurrentWorkingDirectory, GetFileName(fileParameters.FileName));
            long downloadSize = DownloadFile(remoteFileFullName, localFileFullName, fileParameters.ResumeOffset);
            if (IsErrorOccuredInMoveOperation())
                return downloadSize;

            // Deletes the remote file by its bare name, relative to the working directory.
            if (DeleteFile(fileParameters.FileName))
                RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(Strings.Move_Operation_Is_Successful));
            else
                OnErrorOccurred(Strings.Move_Operation_Failed);

            IsBusy = false;
            return downloadSize;
        }

        /// <summary>
        /// Adds the move-specific failure message on top of the transfer error and clears IsBusy.
        /// </summary>
        private bool IsErrorOccuredInMoveOperation()
        {
            if (!IsErrorOccurred) return false;

            OnErrorOccurred(Strings.Move_Operation_Failed);
            IsBusy = false;
            return true;
        }

        /// <summary>
        /// "/home/user/" becomes "/home/": the trailing slash is dropped, then the path is cut
        /// after the last remaining slash. "/" stays "/".
        /// </summary>
        private string GetParentDirectory()
        {
            string currentDirectoryPath = CurrentWorkingDirectory;
            if (currentDirectoryPath.Equals(Constants.ForwardSlashString))
                return Constants.ForwardSlashString;
            if (currentDirectoryPath.EndsWith(Constants.ForwardSlashString))
                currentDirectoryPath = currentDirectoryPath.TrimEnd(Constants.ForwardSlash);
            return currentDirectoryPath.Substring(0, currentDirectoryPath.LastIndexOf(Constants.ForwardSlashString, StringComparison.CurrentCulture) + 1);
        }

        /// <summary>
        /// Called once from the constructor. Host-key checking stays off until a caller sets
        /// ValidateServer; the component uses UTF-8 and its events are forwarded.
        /// </summary>
        private void InitalizeComponent()
        {
            ValidateServer = false;
            _sftpComponent.Encoding = Encoding.UTF8;
            AddEventHandlersForRebexComponent();
        }

        /// <summary>
        /// Gives the resume point for a broken download. A missing local file throws
        /// FileNotFoundException, which is an IOException, so the result is 0 and the download
        /// restarts from the beginning.
        /// </summary>
        private static long GetFileLength(string filePath)
        {
            try
            {
                var file = new FileInfo(filePath);
                return file.Length;
            }
            catch(IOException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns true without connecting when no settings were ever supplied, so the next
        /// component call fails on its own if there is no connection.
        /// </summary>
        private bool OpenConnectionIfDisconnected()
        {
            if (_connectionSettings != null && !IsConnectionOpen())
                if (!OpenConnection(_connectionSettings)) return false;
            return true;
        }

        private static string GetFileName(string sourceFileFullName)
        {
            return Path.GetFileName(sourceFileFullName);
        }

        /// <summary>
        /// Has no exception handling; UploadFile, its caller, catches what this throws.
        /// </summary>
        private static long GetLocalFileSize(string sourceFileFullName)
        {
            var fileInfo = new FileInfo(sourceFileFullName);
            return fileInfo.Length;
        }

        /// <summary>
        /// Used for the first attempt and for each retry. The retry path calls it recursively after
        /// a wait, so each retry sets the proxy, connects and logs in again.
        /// </summary>
        private bool OpenConnection()
        {
            if (!IsFileManagerAvailable()) return false;
            try
            {
                IsBusy = true;
                // Subscribers see Connecting on every attempt, including retries, after Retrying
                // was set.
                ConnectionStatus = ConnectionStatus.Connecting;
                _sftpComponent.Proxy = GetProxy(_connectionSettings.ProxySetting);
                _sftpComponent.Connect(_connectionSettings.Host, _connectionSettings.Port);

                if (ValidateServer)
                {
                    if (!ValidateServerFingerprint())
                    {
                        IsBusy = false;
                        return false;
                    }
                }

                // An anonymous login sends "anonymous" as both user name and password; otherwise
                // the stored credentials are used.
                if (_connectionSettings.UseAnonymous)
                    _sftpComponent.Login("anonymous", "anonymous");
                else
                    _sftpComponent.Login(_connectionSettings.UserName, _connectionSettings.Password);

                OnConnectionSuccessful();
            }
            catch (InvalidOperationException invalidOperation)
            {
                OnErrorOccurred(invalidOperation.Message);
                IsBusy = false;
                return false;
            }
            catch (SftpException sftpException)
            {
                IsBusy = false;
                SetConnectionStatus(sftpException);
                OnErrorOccurred(sftpException.Message);
                // Retries only when AutoReconnect is on and SetConnectionStatus classified the
                // failure as ConnectionLost. A rejected host key or bad credentials map to other
                // statuses and end the attempt at once.
                return CanRetryConnection() && RetryOpenConnection();
            }

            IsBusy = false;
            return true;
        }

        /// <summary>
        /// Maps the stored proxy setting to the component's Proxy. No setting or NoProxy gives a
        /// default Proxy, HTTP uses the CONNECT method, SOCKS uses version 5, and UserSite throws
        /// InvalidOperationException.
        /// </summary>
        private static Proxy GetProxy(FtpProxySetting proxySetting)
        {
            if (proxySetting == null)
                return new Proxy();

            ProxyType proxyType = ProxyType.None;
            switch (proxySetting.ProxyProtocol)
            {
                case ProxyProtocol.NoProxy:
                    return new Proxy();
                case ProxyProtocol.UserSite:
                    throw new InvalidOperationException();
                case ProxyProtocol.Http:
                    proxyType = ProxyType.HttpConnect;
                    break;
                case ProxyProtocol.Socks:
                    proxyType = ProxyType.Socks5;
                    break;
            }

            // A protocol value not listed above reaches this point with ProxyType.None but still
            // carries the configured host and port.
            Proxy proxy = new Proxy(proxyType, proxySetting.Host, proxySetting.Port)
            {
                AuthenticationMethod = ProxyAuthentication.Auto
            };

            // Credentials are attached only when the setting asks for authentication.
            if (proxySetting.AuthenticationRequired)
                proxy.Credentials = new System.Net.NetworkCredential(proxySetting.UserName, proxySetting.Password);

            return proxy;
        }

        private bool CanRetryConnection()
        {
            // Clears IsBusy when no retry follows, so the caller can return at once.
            var canRetry = AutoReconnect && ConnectionStatus == ConnectionStatus.ConnectionLost;
            if (!canRetry)
                IsBusy = false;
            return canRetry;
        }

        private bool RetryOpenConnection()
        {
            // Example with RetryCount 3: the first failure sees count 1 and retries with 2, and
            // the second sees 2 and retries with 3. The third sees 3 and sets Failed, so three
            // attempts are made in total.
            if (_retryConnectionCount < _connectionSettings.RetryCount)
            {
                RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(Strings.Retrying_Connection));
                ConnectionStatus = ConnectionStatus.Retrying;
                _retryConnectionCount++;
                // The wait comes first. If AbortOpenConnection fires during it, no further attempt
                // is made.
                return WaitForRetryOpenConnection() && OpenConnection();
            }
            ConnectionStatus = ConnectionStatus.Failed;
            IsBusy = false;
            return false;
        }

        private bool WaitForRetryOpenConnection()
        {
            // Clearing first discards any earlier Set, so only an abort requested during this wait
            // stops the retry. WaitOne returns true when signalled and false when RetryInterval
            // elapses.
            _abortSignal.Reset();
            if (_abortSignal.WaitOne(_connectionSettings.RetryInterval))
            {
                // abort signal was reached
                ConnectionStatus = ConnectionStatus.Aborted;
                IsBusy = false;
                return false;
            }
            return true;
        }
        /// <summary>
        /// DefaultListing and any unlisted format carry name, path, directory flag and size.
        /// ExtendedListing adds modified, creation and last-access times and permissions. Every
        /// item is flagged as an FTP item.
        /// </summary>
        private FileSystemItem GetFileSystemItem(SftpItem item, DirectoryListingFormat directoryListingFormat)
        {
            // The path is built against the working directory at the time of listing.
            string path = CombinePath(CurrentWorkingDirectory, item.Path);

            switch (directoryListingFormat)
            {
                case DirectoryListingFormat.DefaultListing:
                    return new FileSystemItem(item.Name, path, item.IsDirectory, item.Size) { IsFtpItem = true };

                case DirectoryListingFormat.ExtendedListing:
                    return new FileSystemItem(item.Name, path, item.IsDirectory, item.Size, item.Modified, item.CreationTime,
                                              item.LastAccessTime, GetPermission(item.Permissions)) { IsFtpItem = true };
            }

            return new FileSystemItem(item.Name, path, item.IsDirectory, item.Size) { IsFtpItem = true };
        }

        /// <summary>
        /// Bits outside ReadWriteExecuteAll are cleared by the mask before the cast.
        /// </summary>
        private static Permissions GetPermission(SftpPermissions permissions)
        {
            // Both carry the Unix permission bits at the same values.
            return (Permissions)((int)permissions & (int)Permissions.ReadWriteExecuteAll);
        }

        private bool ValidateServerFingerprint()
        {
            // Passes the fingerprint and the session's cipher text to handlers, which decide by
            // setting Cancel.
            var hostKeyVerificationRequestedEventArgs = new HostKeyVerificationRequestedEventArgs(_sftpComponent.Fingerprint, _sftpComponent.Session.Cipher.ToString());
            RaiseHostKeyVerificationRequestedEvent(hostKeyVerificationRequestedEventArgs);
            if (hostKeyVerificationRequestedEventArgs.Cancel)
            {
                // The status is set before disconnecting, so ConnectionStatusChanged subscribers
                // see CancelledByUser. The caller then returns false with IsBusy cleared.
                ConnectionStatus = ConnectionStatus.CancelledByUser;
                RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(Strings.Server_Fingerprint_Rejected_By_User, LogMessageType.Error));
                _sftpComponent.Disconnect();
                return false;
            }
            return true;
        }

        private void OnConnectionSuccessful()
        {
            // The directory the server places the session in after login becomes both the root and
            // the working directory. Assigning CurrentWorkingDirectory also updates
            // CurrentSelectedDirectory.
            RootDirectoryPath = _sftpComponent.GetCurrentDirectory();
            CurrentWorkingDirectory = CurrentSelectedDirectory = RootDirectoryPath;
            // ConnectionStatusChanged handlers run here, before IsUnixServer is assigned on the
            // next line. A handler reading IsUnixServer therefore gets the value stored by the
            // previous connection.
            ConnectionStatus = ConnectionStatus.ConnectedToServer;
            IsUnixServer = _sftpComponent.ServerType == SftpServerType.Unix;
        }

        /// <summary>
        /// Called at the start of most operations so that IsErrorOccurred and PreviousErrorMessage
        /// describe only the latest one.
        /// </summary>
        private void ResetPreviousErrorValues()
        {
            IsErrorOccurred = false;
            PreviousErrorMessage = string.Empty;
        }

        /// <summary>
        /// Checks run in this order: empty name, combined path length, server type (which needs a
        /// connection), name characters for that server type, then reserved device names. The first
        /// failure logs a message and returns false.
        /// </summary>
        private bool ValidateCreateDirectoryParameter(string newDirectoryName, bool isCalledFromTransferOperation)
        {
            if (newDirectoryName.Length == 0)
            {
                OnErrorOccurred(string.Format(Strings.UnableToCreateFolder_DirectoryNameIsInvalid, newDirectoryName));
                return false;
            }

            if (CombinePath(CurrentWorkingDirectory, newDirectoryName).Length > _maximumPathLength)
            {
                // The too-long message names the item being transferred when called from a
                // transfer, and only the working directory otherwise.
                OnErrorOccurred(isCalledFromTransferOperation
                    ? string.Format(Strings.TransferFailed_DestinationPathTooLong, newDirectoryName, CurrentWorkingDirectory)
                    : string.Format(Strings.Unable_To_Create_Folder_Destination_Path_Too_Long, CurrentWorkingDirectory), ActionType.CreateDirectory);
                return false;
            }

            bool isUnixServer;
            try
            {
                // Read inside a try, because the property throws when the manager is not
                // connected.
                isUnixServer = IsUnixServer;
            }
            catch (InvalidOperationException invalidOperationException)
            {
                OnErrorOccurred(string.Format(Strings.UnableToCreateFolderOnServer, invalidOperationException.Message));
                return false;
            }

            if (isUnixServer)
            {
                if (newDirectoryName.Contains(Constants.ForwardSlashString))
                {
                    OnErrorOccurred(string.Format(Strings.UnableToCreateFolder_DirectoryNameIsInvalid, newDirectoryName));
                    return false;
                }
            }
            else
                if (!IsValidDirectoryNameForWindowsServer(newDirectoryName))
                {
                    OnErrorOccurred(string.Format(Strings.UnableToCreateFolder_DirectoryNameIsInvalid, newDirectoryName));
                    return false;
                }
            // This check follows both branches, so reserved device names are rejected on Unix
            // servers too.
            if (Regex.IsMatch(newDirectoryName, _reservedKeywords))
            {
                OnErrorOccurred(string.Format(CultureInfo.InvariantCulture, Strings.FtpFileManager_ValidateCreateDirectoryParameter_ReservedKeyword, newDirectoryName), ActionType.CreateDirectory);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Logs the error messages in log console.
        /// </summary>
        /// <param name="errorMessage"></param>
        private void OnErrorOccurred(string errorMessage)
        {
            // Writes the field directly, so no setter logic runs. The message is then raised with
            // LogMessageType.Error and no action type.
            isErrorOccurred = true;
            PreviousErrorMessage = errorMessage;
            RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(previousErrorMessage, LogMessageType.Error));
        }

        /// <summary>
        /// Logs error to log console and notifies the TransferManagers about error while upload and download.
        /// </summary>
        /// <param name="previousErrorMessage">Previous error message.</param>
        /// <param name="actionType">Type of action.</param>
        private void OnErrorOccurred(string previousErrorMessage, ActionType actionType)
        {
            // Adds the action type to the log arguments so listeners can tell which operation
            // failed.
            PreviousErrorMessage = previousErrorMessage;
            isErrorOccurred = true;
            RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(PreviousErrorMessage, LogMessageType.Error, actionType));
        }

        /// <summary>
        /// Logs error to log console and notifies the TransferManagers about error while upload and download.
        /// </summary>
        /// <param name="previousErrorMessage">Previous error message.</param>
        /// <param name="actionType">Type of action.</param>
        /// <param name="errorType">Type of error.</param>
        private void OnErrorOccurred(string previousErrorMessage, ActionType actionType, ErrorType errorType)
        {
            // Also carries an ErrorType; ChangeDirectory and GetDirectoryListings pass
            // EmptySource.
            PreviousErrorMessage = previousErrorMessage;
            isErrorOccurred = true;
            RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(PreviousErrorMessage, LogMessageType.Error, actionType, errorType));
        }

        private bool ValidateRenameParameters(string fromName, string toName)
        {
            // The length limit is applied to toName, the name being created, using the same
            // 200-character limit as remote paths.
            if (toName.Length > _maximumPathLength)
            {
                OnErrorOccurred(string.Format(Strings.RenameNotAllowed_NameTooLong, CurrentSelectedDirectory, GetFileName(toName)), ActionType.Rename);
                return false;
            }

            // Reading IsUnixServer throws InvalidOperationException when the status is not
            // ConnectedToServer.
            if (!IsUnixServer)
            {
                if (!IsValidDirectoryNameForWindowsServer(fromName))
                {
                    OnErrorOccurred(string.Format(Strings.RenameNotAllowed_DirectoryOrFileNameIsInvalid, fromName));
                    return false;
                }

                if (!IsValidDirectoryNameForWindowsServer(toName))
                {
                    OnErrorOccurred(string.Format(Strings.RenameNotAllowed_DirectoryOrFileNameIsInvalid, toName));
                    return false;
                }
            }
            else
            {
                if (fromName.Contains(Constants.ForwardSlashString))
                {
                    OnErrorOccurred(string.Format(Strings.RenameNotAllowed_DirectoryOrFileNameIsInvalid, fromName));
                    return false;
                }

                if (toName.Contains(Constants.ForwardSlashString))
                {
                    OnErrorOccurred(string.Format(Strings.RenameNotAllowed_DirectoryOrFileNameIsInvalid, toName));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when the name contains none of the local platform's invalid file name
        /// characters. On Windows that set includes both slash characters, so names containing a
        /// path are rejected too.
        /// </summary>
        private static bool IsValidDirectoryNameForWindowsServer(string fileOrDirectoryName)
        {
            return fileOrDirectoryName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// HostKeyRejected and InvalidUsernameOrPassword get their own statuses. Every other SFTP
        /// failure becomes ConnectionLost, the one status CanRetryConnection allows to retry.
        /// </summary>
        private void SetConnectionStatus(SftpException sftpException)
        {
            switch (sftpException.Status)
            {
                case SftpExceptionStatus.HostKeyRejected:
                    ConnectionStatus = ConnectionStatus.Aborting;
                    break;

                case SftpExceptionStatus.InvalidUsernameOrPassword:
                    ConnectionStatus = ConnectionStatus.LoginFailed;
                    break;

                default:
                    ConnectionStatus = ConnectionStatus.ConnectionLost;
                    break;
            }
        }

        /// <summary>
        /// Paired with RemoveEventHandlersForRebexComponent in Dispose. Both must name the same
        /// handler methods so that removal matches.
        /// </summary>
        private void AddEventHandlersForRebexComponent()
        {
            _sftpComponent.CommandSent += sftpComponent_CommandSent;
            _sftpComponent.ResponseRead += sftpComponent_ResponseRead;
            _sftpComponent.TransferProgressChanged += sftpComponent_TransferProgressChanged;
        }

        void sftpComponent_TransferProgressChanged(object sender, SftpTransferProgressChangedEventArgs e)
        {
            RaiseTransferProgressChangedEvent(e);
        }

        private void RemoveEventHandlersForRebexComponent()
        {
            _sftpComponent.CommandSent -= sftpComponent_CommandSent;
            _sftpComponent.ResponseRead -= sftpComponent_ResponseRead;
            _sftpComponent.TransferProgressChanged -= sftpComponent_TransferProgressChanged;
        }

        /// <summary>
        /// Example inside TransferFile for a 1000-byte file at offset 0. While downloading, the
        /// total is 2000 and transferred runs from 0 to 1000, giving 0% to 50%. While uploading,
        /// transferred becomes n + 1000, giving 50% to 100%.
        /// </summary>
        private TransferProgressChangedEventArgs GetTransferProgressChangedEventArgs(Rebex.IO.TransferProgressChangedEventArgs eventArgs)
        {
            TransferAction transferAction = TransferAction.Upload;
            // Upload targets are shown as full remote paths under the working directory; download
            // targets are passed through as given.
            string targetPath = CombinePath(CurrentWorkingDirectory, eventArgs.TargetPath);
            if (eventArgs.Action == Rebex.IO.TransferAction.Downloading)
            {
                transferAction = TransferAction.Download;
                targetPath = eventArgs.TargetPath;
            }

            // A resumed download at offset 400 whose component reports 300 of 600 bytes becomes
            // 700 of 1000 here, which is 70%.
            long bytesTotal = eventArgs.BytesTotal + _resumeOffset;
            if (_isTransferBusy)
                bytesTotal *= 2;

            long bytesTransferred = eventArgs.BytesTransferred + _resumeOffset;
            if (_isTransferBusy && eventArgs.Action == Rebex.IO.TransferAction.Uploading)
                bytesTransferred = bytesTransferred + eventArgs.BytesTotal + _resumeOffset;

            // A zero total is reported as 100% rather than dividing by zero.
            double percentage = bytesTotal == 0 ? 100 : (100 * bytesTransferred) / (double)bytesTotal;
            return new TransferProgressChangedEventArgs(transferAction, targetPath, percentage,
                                                               bytesTotal, bytesTransferred, eventArgs.BytesPerSecond);
        }

        /// <summary>
        /// Recursive: an existing directory ends the climb, otherwise the parent is created first.
        /// For "/a/b/c" with only "/a" present, it checks "/a/b/c", then "/a/b/", then "/a/", which
        /// exists. It then creates "/a/b/" and finally "/a/b/c".
        /// </summary>
        private void CreateDirectoryPath(string newDirectoryPath)
        {
            if (_sftpComponent.DirectoryExists(newDirectoryPath))
                return;

            string parent = GetParentDirectory(newDirectoryPath);
            // A name without a slash has an empty parent, which stops the recursion at that level.
            if (!string.IsNullOrEmpty(parent))
                CreateDirectoryPath(parent);

            _sftpComponent.CreateDirectory(newDirectoryPath);
        }

        /// <summary>
        /// Static form of the working-directory variant, applied to any given path. A path without
        /// a slash gives an empty string.
        /// </summary>
        private static string GetParentDirectory(string directoryPath)
        {
            if (directoryPath.Equals(Constants.ForwardSlashString))
                return Constants.ForwardSlashString;
            if (directoryPath.EndsWith(Constants.ForwardSlashString))
                directoryPath = directoryPath.TrimEnd(Constants.ForwardSlash);
            return directoryPath.Substring(0, directoryPath.LastIndexOf(Constants.ForwardSlashString, StringComparison.CurrentCulture) + 1);
        }

        /// <summary>
        /// Matches the path root to a ready drive by name, ignoring case: "C:\\temp\\f.bin" has
        /// root "C:\\". Returns -1 when no ready drive matches, which DownloadFile treats as not
        /// enough space.
        /// </summary>
        private static long GetTotalFreeSpace(string path)
        {
            string driveName = Path.GetPathRoot(path);
            foreach (DriveInfo drive in DriveInfo.GetDrives().Where(drive => driveName != null && (drive.IsReady && drive.Name.ToLower() == driveName.ToLower())))
            {
                return drive.AvailableFreeSpace;
            }
            return -1;
        }

        private void ChangeDirectory(string newWorkingDirPath)
        {
            IsBusy = true;
            try
            {
                _sftpComponent.ChangeDirectory(newWorkingDirPath);
                // Reads the directory back from the component, so the stored path is the one the
                // component reports rather than the string the caller passed.
                CurrentWorkingDirectory = _sftpComponent.GetCurrentDirectory();
            }
            catch (InvalidOperationException invalidOperation)
            {
                OnErrorOccurred(invalidOperation.Message, ActionType.ChangesCurrentWorkingDirectory, ErrorType.EmptySource);
            }
            catch (SftpException sftpException)
            {
                OnErrorOccurred(sftpException.Message, ActionType.ChangesCurrentWorkingDirectory, ErrorType.EmptySource);
            }
            IsBusy = false;
        }

        private void RetryOpenConnectionAsync()
        {
            // Runs as a background thread, so it does not keep the process alive. The outcome is
            // visible only through ConnectionStatus and the log events.
            var connectionThread = new Thread(() => OpenConnection(_connectionSettings)) { Name = "OpeningConnection", IsBackground = true };
            connectionThread.Start();
        }

        private Collection<IFileSystemItem> GetDirectoryListings(DirectoryListingFormat directoryListingFormat)
        {
            var directoryListing = new Collection<IFileSystemItem>();
            // Errors are cleared before the busy check, so a busy rejection leaves only the busy
            // message as the current error.
            ResetPreviousErrorValues();
            if (!IsFileManagerAvailable()) return directoryListing;
            IsBusy = true;
            try
            {
                var dirList = _sftpComponent.GetList();
                foreach (SftpItem item in dirList)
                    directoryListing.Add(GetFileSystemItem(item, directoryListingFormat));
            }
            catch (InvalidOperationException invalidOperation)
            {
                OnErrorOccurred(invalidOperation.Message, ActionType.LoadDirectory, ErrorType.EmptySource);
            }
            catch (TlsException tlsException)
            {
                OnErrorOccurred(tlsException.Message, ActionType.LoadDirectory, ErrorType.EmptySource);
            }
            catch (SftpException sftpException)
            {
                OnErrorOccurred(sftpException.Message, ActionType.LoadDirectory, ErrorType.EmptySource);
            }
            catch (ProxySocketException proxySocketException)
            {
                OnErrorOccurred(proxySocketException.Message, ActionType.LoadDirectory, ErrorType.EmptySource);
            }
            IsBusy = false;
            // After a caught failure the items gathered so far, possibly none, are returned
            // together with an EmptySource error.
            return directoryListing;
        }

        /// <summary>
        /// Removes a leftover temp file if one exists; exceptions from the delete are not caught
        /// here.
        /// </summary>
        private static void DeleteTempFIle(string tempFileName)
        {
            if (FileSystemUtilities.File.Exists(tempFileName))
                FileSystemUtilities.File.DeleteFile(tempFileName);
        }

        /// <summary>
        /// Ends the two-leg progress mode on failure, so later progress events are no longer
        /// doubled.
        /// </summary>
        private bool CanContinueTransfer()
        {
            if (!IsErrorOccurred) return true;

            _isTransferBusy = false;
            return false;
        }

        /// <summary>
        /// Busy guard used before component operations. A busy manager logs a busy error, and the
        /// caller returns its failure value.
        /// </summary>
        private bool IsFileManagerAvailable()
        {
            if (!IsBusy) return true;

            OnErrorOccurred(Strings.FileManager_Is_busy_Executing_Some_Other_Task);
            return false;
        }

        /// <summary>
        /// Responses the read.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Rebex.Net.SftpResponseReadEventArgs"/> instance containing the event data.</param>
        void sftpComponent_ResponseRead(object sender, SftpResponseReadEventArgs e)
        {
            // Forwards each server response wrapped in this library's ResponseReadEventArgs.
            RaiseResponseReadEvent(new ResponseReadEventArgs(e.Response));
        }

        /// <summary>
        /// Commands the sent.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="sftpCommandSentEventArgs">The <see cref="Rebex.Net.SftpCommandSentEventArgs"/> instance containing the event data.</param>
        private void sftpComponent_CommandSent(object sender, SftpCommandSentEventArgs sftpCommandSentEventArgs)
        {
            RaiseCommandSentEvent(new CommandSentEventArgs(sftpCommandSentEventArgs.Command));
        }

        /// <summary>
        /// Destructor of the class.
        /// </summary>
        ~SftpFileManager()
        {
            // The finalizer passes false, so it touches neither the component nor its event
            // handlers.
            Dispose(false);
        }

        /// <summary>
        /// Dispose method to dispose managed and unmanaged objects.
        /// </summary>
        public void Dispose()
        {
            // Runs the managed cleanup and stops the finalizer from running afterwards.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Frees up managed and unmanaged objects.
        /// </summary>
        /// <param name="disposing">
        /// Specifies whether to dispose managed and unmanaged objects.
        /// </param>
        private void Dispose(bool disposing)
        {
            if (_disposed) return;
            if (disposing)
            {
                // Unsubscribes from the component before disconnecting it. After this, no command,
                // response or progress events are forwarded.
                RemoveEventHandlersForRebexComponent();
                _sftpComponent.Disconnect();
            }
            _disposed = true;
        }

        #endregion Private methods

        #region INotifyPropertyChanged
        /// <summary>
        /// Raised from the setters of CurrentState, IsBusy, CurrentWorkingDirectory and
        /// CurrentSelectedDirectory, on whichever thread sets them.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, eventArgs);
        }
        #endregion INotifyPropertyChanged
    }
}
