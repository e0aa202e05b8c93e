/*
 * Drives a single FTP or FTPS session through an injected FTP component: connecting with optional
 * retries, changing and listing remote directories, creating, renaming and deleting entries, and
 * uploading or downloading files with resume after a dropped link. Most public operations follow
 * the same order: reconnect if the link is down, clear the last error, refuse if busy, set IsBusy,
 * call the component, then turn each library exception into an error through OnErrorOccurred. That
 * method stores PreviousErrorMessage, sets IsErrorOccurred and raises LogMessageArrived, so
 * callers check IsErrorOccurred after a call instead of catching exceptions. Connection attempts
 * share _connectionSettings, the attempt counter and _abortSignal, which lets another thread stop
 * the wait between retries. Command, response, progress and certificate events from the component
 * are passed on as this class's own events.
 */
namespace RebexFileManager
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Text.RegularExpressions;
    using System.Threading;

    using DSUtilities;
    using DSUtilities.DSProxySetting;

    using FileSystemUtilities;

    using RebexFileManager.StringResources;

    using TransferEngine;
    using TransferEngine.FileManager;
    using TransferEngine.FileManager.Settings;
    using TransferEngine.TransferManagers;

    using NetFtp = Rebex.Net.Ftp;
    using NetFtpException = Rebex.Net.FtpException;
    using NetFtpExceptionStatus = Rebex.Net.FtpExceptionStatus;
    using NetFtpItem = Rebex.Net.FtpItem;
    using NetFtpItemPermissions = Rebex.Net.FtpItemPermissions;
    using NetFtpProxy = Rebex.Net.FtpProxy;
    using NetFtpProxyAuthentication = Rebex.Net.FtpProxyAuthentication;
    using NetFtpProxyType = Rebex.Net.FtpProxyType;
    using NetProxyException = Rebex.Net.ProxySocketException;
    using NetTlsException = Rebex.Net.TlsException;
    using TransferAction = TransferEngine.FileManager.TransferAction;

    internal class FtpFileManager : IFtpFileManager
    {
        #region Fields

        #region Constants

        /// <summary>
        /// Serves both as the root path and as the path separator. The trailing-slash checks in the
        /// directory getters, CombinePath and GetParentDirectory all test against this
        /// one-character string.
        /// </summary>
        private const string _rootDirectory = "/";
        /// <summary>
        /// Case-insensitive match of a device name as a whole word anywhere in the name. "COM1.txt"
        /// and "my con file" match because a dot or a space ends the word, while "console" does not
        /// match because "s" follows "CON" with no word boundary.
        /// </summary>
        private const string _reservedKeywords = @"(?i)(\b(PRN|AUX|NUL|CON|COM\d|LPT\d)\b)";
        /// <summary>
        /// Compared as a string with TlsException.ProtocolCode in both connect methods, where it
        /// selects CancelledByUser instead of ConnectionRefused.
        /// </summary>
        private const string _serverCertificateRejectedErrorCode = "46";
        /// <summary>
        /// Compared with TlsException.ProtocolCode in the retrying OpenConnection. When it matches
        /// and no network is available, the status becomes NetworkFailure, which makes the failure
        /// retryable.
        /// </summary>
        private const string _existingConnectionForciblyClosedByServerErrorCode = "80";
        /// <summary>
        /// Limit in characters. It applies to the combined working-directory path of a new
        /// directory and to the full toName given to Rename.
        /// </summary>
        private const int _maximumPathLength = 200;

        #endregion // Constants

        #region directory listing arrived fields

        /// <summary>
        /// Each event has its own lock object. The add and remove accessors and the matching Raise
        /// method all take it, so a subscription from another thread waits until a running raise
        /// finishes. A handler on the raising thread can still subscribe, because Monitor locks are
        /// re-entrant.
        /// </summary>
        private readonly object _directoryListingArrivedLock = new object();

        private EventHandler<DirectoryListingArrivedEventArgs> _directoryListingArrived;

        #endregion // directory listing arrived fields

        #region log message arrived fields

        private readonly object _logMessageArrivedLock = new object();

        private EventHandler<LogMessageArrivedEventArgs> _logMessageArrived;

        #endregion // log message arrived fields

        #region transfer progress changed fields

        private readonly object _transferProgressChangedLock = new object();

        private EventHandler<TransferProgressChangedEventArgs> _transferProgressChanged;

        #endregion // transfer progress changed fields

        #region connection status changed fields

        private readonly object _connectionStatusChangedLock = new object();

        private EventHandler<ConnectionStatusChangedEventArgs> _connectionStatusChanged;

        #endregion // connection status changed fields

        #region ssl authentication fields

        private readonly object _serverCertificateAuthenticationRequestedLock = new object();

        private EventHandler<SslAuthenticationEventArgs> _serverCertificateAuthenticationRequested;

        #endregion // ssl authentication fields

        #region host key verification requested fields

        private readonly object _hostKeyVerificationRequestedLock = new object();

        private EventHandler<HostKeyVerificationRequestedEventArgs> _hostKeyVerificationRequested;

        #endregion // host key verification requested fields

        #region command sent fields

        private readonly object _commandSentLock = new object();

        private EventHandler<CommandSentEventArgs> _commandSent;

        #endregion // command sent fields

        #region response read fields

        private readonly object _responseReadLock = new object();

        private EventHandler<ResponseReadEventArgs> _responseRead;

        #endregion // response read fields

        #region general fields

        protected IRebexNetFtp _ftpComponent;
        protected IFtpConnectionSettings _connectionSettings;
        
        private readonly AutoResetEvent _abortSignal = new AutoResetEvent(false);
        private string _currentWorkingDirectory;
        private int _currentConnectionAttemptCount;
        private bool _isUnixServer;
        private bool _isTransferBusy;
        private bool _isBusy;
        private string _currentSelectedDirectory;
        private long _resumeOffset;
        private ConnectionStatus _connectionStatus;
        private FileManagerState _currentState;
        private bool _disposed;

        #endregion // general fields

        #region property changed event

        /// <summary>
        /// The property changed event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion // property changed event

        #endregion // Fields

        #region Ctor

        public FtpFileManager(RebexNetFtp ftpComponent)
        {
            if (ftpComponent == null)
                throw new ArgumentNullException("ftpComponent");
                
            _ftpComponent = ftpComponent;
            InitializeComponent();
            _currentWorkingDirectory = string.Empty;
            _currentSelectedDirectory = string.Empty;
            RootDirectoryPath = _rootDirectory;
        }

        #endregion // Ctor

        #region Events

        #region implementation of IFileManager

        #region directory list arrived event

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
        /// The handlers run inside the lock. A handler that blocks therefore delays every other
        /// subscribe, unsubscribe or raise of this event.
        /// </summary>
        private void RaiseDirectoryListingArrivedEvent(DirectoryListingArrivedEventArgs directoryListingArrivedEventArgs)
        {
            lock (_directoryListingArrivedLock)
            {
                if (_directoryListingArrived != null)
                    _directoryListingArrived(this, directoryListingArrivedEventArgs);
            }
        }

        #endregion // directory list arrived event

        #region log message arrived event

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

        private void RaiseLogMessageArrivedEvent(LogMessageArrivedEventArgs logMessageArrivedEventArgs)
        {
            lock (_logMessageArrivedLock)
            {
                if (_logMessageArrived != null)
                    _logMessageArrived(this, logMessageArrivedEventArgs);
            }
        }

        #endregion // log message arrived event

        #region transfer progress changed event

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
        /// The library's progress arguments are converted by GetTransferProgressChangedEventArgs
        /// only when there is a subscriber. The conversion runs inside the lock and reads
        /// _resumeOffset and _isTransferBusy at that moment.
        /// </summary>
        private void RaiseTransferProgressChangedEvent(Rebex.Net.FtpTransferProgressChangedEventArgs ftpTransferProgressChangedEventArgs)
        {
            lock (_transferProgressChangedLock)
            {
                if (_transferProgressChanged != null)
                    _transferProgressChanged(this, GetTransferProgressChangedEventArgs(ftpTransferProgressChangedEventArgs));
            }
        }

        #endregion // transfer progress changed event

        #region connection status changed event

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
        /// The arguments carry the value of ConnectionStatus at raise time. Because the
        /// ConnectionStatus setter calls this, every assignment is reported, even one that repeats
        /// the same value.
        /// </summary>
        private void RaiseConnectionStatusChangedEvent()
        {
            lock (_connectionStatusChangedLock)
            {
                if (_connectionStatusChanged != null)
                    _connectionStatusChanged(this, new ConnectionStatusChangedEventArgs(ConnectionStatus));
            }
        }

        #endregion // connection status changed event

        #region ssl authentication event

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

        /// <summary>
        /// Protected, so a derived class can raise it. Here it is called from
        /// ftpComponent_ValidatingCertificate while the component is validating the server
        /// certificate.
        /// </summary>
        protected void RaiseServerCertificateAuthenticationRequestedEvent(SslAuthenticationEventArgs sslAuthenticationEventArgs)
        {
            lock (_serverCertificateAuthenticationRequestedLock)
            {
                if (_serverCertificateAuthenticationRequested != null)
                    _serverCertificateAuthenticationRequested(this, sslAuthenticationEventArgs);
            }
        }

        #endregion // ssl authentication event

        #region host key verification event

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

        #endregion // host key verification event

        #region command sent event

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
        /// Called from the component's CommandSent handler. Subscribers receive each command text
        /// on the thread that is talking to the server.
        /// </summary>
        private void RaiseCommandSentEvent(string command)
        {
            lock (_commandSentLock)
            {
                if (_commandSent != null) 
                    _commandSent(this, new CommandSentEventArgs(command));
            }
        }

        #endregion // command sent event

        #region response read event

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
        /// Called from the component's ResponseRead handler with the raw response text.
        /// </summary>
        private void RaiseResponseReadEvent(string response)
        {
            lock (_responseReadLock)
            {
                if (_responseRead != null)
                    _responseRead(this, new ResponseReadEventArgs(response));
            }
        }

        #endregion // response read event

        #endregion // implementation of IFileManager

        #region extended properties from IFileManager

        #region property changed

        /// <summary>
        /// The delegate is copied to a local first, so an unsubscribe on another thread between the
        /// null check and the call cannot leave a null delegate to invoke.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            var changed = PropertyChanged;

            if (changed != null)
                changed(this, eventArgs);
        }

        #endregion // property changed

        #endregion // extended properties from IFileManager

        #endregion // Events

        #region Properties

        #region base implementation

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, without comparing values. The
        /// resume methods depend on this when they set ConnectionLost and then Normal in a row, so
        /// listeners see both states.
        /// </summary>
        public FileManagerState CurrentState
        {
            get
            {
                return _currentState;
            }
            set
            {
                _currentState = value;
                OnPropertyChanged(new PropertyChangedEventArgs("CurrentState"));
            }
        }

        #endregion // base implementation

        #region From IFileManager

        public bool AutoRefreshDirectory { get; set; }

        public string FileManagerName { get; set; }

        /// <summary>
        /// The getter normalises the stored value to end with "/" and writes the result back. An
        /// empty value becomes "/", and "/pub" becomes "/pub/". Callers can therefore append a bare
        /// name directly, as CreateDirectory does. The private setter also updates
        /// CurrentSelectedDirectory before raising its own change.
        /// </summary>
        public string CurrentWorkingDirectory
        {
            get
            {
                if (!_currentWorkingDirectory.EndsWith(_rootDirectory, StringComparison.InvariantCulture))
                    _currentWorkingDirectory = string.Format(CultureInfo.InvariantCulture, "{0}/", _currentWorkingDirectory);

                return _currentWorkingDirectory;
            }

            private set
            {
                _currentWorkingDirectory = value;
                CurrentSelectedDirectory = value;
                OnPropertyChanged(new PropertyChangedEventArgs("CurrentWorkingDirectory"));
                
            }
        }

        /// <summary>
        /// The getter adds a trailing and a leading slash as needed and falls back to
        /// RootDirectoryPath when only slashes remain. For example, "pub" becomes "pub/" and then
        /// "/pub/". An empty string becomes "/", which trims to length 0 and is replaced by
        /// RootDirectoryPath, such as the login directory.
        /// </summary>
        public string CurrentSelectedDirectory
        {
            get
            {
                if (!_currentSelectedDirectory.EndsWith(_rootDirectory, StringComparison.InvariantCulture))
                    _currentSelectedDirectory = string.Format(CultureInfo.InvariantCulture, "{0}/", _currentSelectedDirectory);

                if (!_currentSelectedDirectory.StartsWith(_rootDirectory, StringComparison.InvariantCulture))
                    _currentSelectedDirectory = string.Format(CultureInfo.InvariantCulture, "/{0}", _currentSelectedDirectory);

                if (_currentSelectedDirectory.TrimEnd('\\', '/').Length == 0)
                    _currentSelectedDirectory = RootDirectoryPath;

                return _currentSelectedDirectory;
            }

            private set
            {
                _currentSelectedDirectory = value;
                OnPropertyChanged(new PropertyChangedEventArgs("CurrentSelectedDirectory"));
            }
        }

        /// <summary>
        /// Set only through OnErrorOccurred and the abort branches of the transfer methods, and
        /// cleared by ResetPreviousErrorValues. Composite operations such as TransferFile and
        /// MoveFile check it after each step.
        /// </summary>
        public bool IsErrorOccurred { get; private set; }

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }

            private set
            {
                _isBusy = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsBusy"));
            }
        }

        /// <summary>
        /// Holds the text of the most recent error only. Each OnErrorOccurred overwrites it, and
        /// ResetPreviousErrorValues sets it to an empty string.
        /// </summary>
        public string PreviousErrorMessage { get; private set; }

        /// <summary>
        /// Read only by CanRetryOpenConnection. When it is false, no failed connection attempt is
        /// retried.
        /// </summary>
        public bool AutoReconnect { get; set; }

        public bool ValidateServer { get; set; }

        #endregion // From IFileManager

        #region From IFtpFileManager

        public object FtpComponent
        {
            get { return _ftpComponent; }
        }

        /// <summary>
        /// Throws InvalidOperationException unless ConnectionStatus is Connected. The name
        /// validators catch that exception and turn it into a recorded error.
        /// </summary>
        public bool IsUnixServer
        {
            get
            {
                if (ConnectionStatus != ConnectionStatus.Connected)
                    throw new InvalidOperationException("Not connected to server. Please connect to server first.");

                return _isUnixServer;
            }

            private set
            {
                _isUnixServer = value;
            }
        }

        /// <summary>
        /// Starts as "/" from the constructor. The retrying OpenConnection replaces it with the
        /// server's current directory after login, and CurrentSelectedDirectory uses it as its
        /// fallback for an all-slash path.
        /// </summary>
        public string RootDirectoryPath { get; set; }

        /// <summary>
        /// The protected setter raises ConnectionStatusChanged on each assignment. The connect
        /// paths assign several values in a row, for example Connecting, then Retrying, then
        /// NotAccessible.
        /// </summary>
        public ConnectionStatus ConnectionStatus
        {
            get { return _connectionStatus; }
            protected set
            {
                _connectionStatus = value;
                RaiseConnectionStatusChangedEvent();
            }
        }
        /// <summary>
        /// Set to the host from the settings each time the public OpenConnection runs.
        /// </summary>
        public string SourceName { get; private set; }

        #endregion // From IFtpFileManager

        #endregion // Properties

        #region Public methods

        #region base implementation

        /// <summary>
        /// Subscribers receive DirectoryListingArrived on a thread-pool thread, so UI code must
        /// marshal back to its own thread. When the listing fails, the arguments carry an empty
        /// collection, and the error is reported only through IsErrorOccurred and the log event.
        /// </summary>
        public void ListDirectory(FileSystemUtilities.DirectoryListingFormat directoryListingFormat)
        {
            // let's perform the get directory listing on a separate thread
            // when this thread completes, `DirectoryListingArrived` event will be called
            ThreadPool.QueueUserWorkItem(state => RaiseDirectoryListingArrivedEvent(new DirectoryListingArrivedEventArgs(GetDirectoryListing(directoryListingFormat))));
        }

        #endregion // Base implementation

        #region From IFileManager

        /// <summary>
        /// Forwards the abort to the component. An FtpException that IsTransferAborted recognises
        /// leads DownloadFile and UploadFile to set CurrentState to Aborted without logging a
        /// transfer failure.
        /// </summary>
        public void Abort()
        {
            if (_ftpComponent != null)
                _ftpComponent.Abort();
        }

        /// <summary>
        /// Builds the remote path by appending the trimmed name to CurrentWorkingDirectory, which
        /// always ends with "/". For example, "/pub/" and "new" give "/pub/new". When
        /// isCalledFromTransferOperation is true, error texts use the TransferFailed wording
        /// instead of the folder-creation wording.
        /// </summary>
        public bool CreateDirectory(string newDirectoryName, bool isCalledFromTransferOperation)
        {
            // The name is checked for null or empty before trimming, so an all-blank name passes
            // this check and is trimmed to empty, which the validation below refuses.
            if (string.IsNullOrEmpty(newDirectoryName)) throw new ArgumentNullException("newDirectoryName");

            newDirectoryName = newDirectoryName.Trim();

            if (!OpenConnectionIfDisconnected())
            {
                OnErrorOccurred(string.Format(Strings.FtpFileManager_UnableToCreateFolder, PreviousErrorMessage), ActionType.CreateDirectory);
                return false;
            }

            // Validation must run after the connection step because it reads IsUnixServer, which
            // throws unless the status is Connected.
            if (!ValidateCreateDirectoryParameter(newDirectoryName, isCalledFromTransferOperation))
                return false;

            // Clears errors left by the reconnect or by earlier calls, so IsErrorOccurred
            // afterwards reflects only this operation.
            ResetPreviousErrorValues();

            if (IsFileManagerBusy())
                return false;

            // From here on, each handled exit sets IsBusy back to false. Another operation started
            // meanwhile is refused by IsFileManagerBusy.
            IsBusy = true;
            try
            {
                if (_ftpComponent != null)
                {
                    _ftpComponent.CreateDirectory(string.Format("{0}{1}", CurrentWorkingDirectory, newDirectoryName));
                    RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(string.Format(Strings.Directory_Created, CurrentSelectedDirectory, newDirectoryName)));
                    IsBusy = false;
                    return true;
                }
            }
            catch (InvalidOperationException exception)
            {
                if (isCalledFromTransferOperation)
                    OnErrorOccurred(string.Format(Strings.TransferFailed, exception.Message));
                else
                    OnErrorOccurred(Strings.UnableToCreateFolder + exception.Message, ActionType.CreateDirectory);
            }
            catch (NetTlsException tlsException)
            {
                if (isCalledFromTransferOperation)
                    OnErrorOccurred(string.Format(Strings.TransferFailed, tlsException.Message));
                else
                    OnErrorOccurred(Strings.UnableToCreateFolder + tlsException.Message, ActionType.CreateDirectory);
            }
            catch (NetFtpException ftpException)
            {
                if (isCalledFromTransferOperation)
                    OnErrorOccurred(string.Format(Strings.TransferFailed, ftpException.Message));
                else
                    OnErrorOccurred(Strings.UnableToCreateFolder + GetFtpExceptionErrorMessage(ftpException), ActionType.CreateDirectory);
            }

            IsBusy = false;
            return false;
        }

        /// <summary>
        /// Returns true both when the directory already exists and when it was created.
        /// CreateDirectoryPath creates each missing ancestor first. DirectoryExists and
        /// CreateDirectoryPath do not check IsBusy, which lets them run inside the busy section
        /// opened here.
        /// </summary>
        public bool CreateDirectoryIfNotExist(string newDirectoryPath)
        {
            if (string.IsNullOrEmpty(newDirectoryPath))
                throw new ArgumentNullException("newDirectoryPath");

            newDirectoryPath = newDirectoryPath.Trim();

            if (!OpenConnectionIfDisconnected())
            {
                OnErrorOccurred(PreviousErrorMessage);
                return false;
            }

            ResetPreviousErrorValues();
            if (IsFileManagerBusy())
                return false;

            IsBusy = true;

            try
            {
                if (_ftpComponent != null && !DirectoryExists(newDirectoryPath))
                {
                    // Recursive creation. For "/a/b/c" where only "/a/" exists, "/a/b" is created
                    // first and then "/a/b/c".
                    CreateDirectoryPath(newDirectoryPath);
                    RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(string.Format(Strings.Directory_Created, CurrentSelectedDirectory, newDirectoryPath)));
                }
                IsBusy = false;
                return true;
            }
            catch (InvalidOperationException exception)
            {
                OnErrorOccurred(string.Format(Strings.TransferFailed, exception.Message));
            }
            catch (NetTlsException tlsException)
            {
                OnErrorOccurred(string.Format(Strings.TransferFailed, tlsException.Message));
            }
            catch (NetFtpException ftpException)
            {
                OnErrorOccurred(string.Format(Strings.TransferFailed, ftpException.Message));
            }

            IsBusy = false;
            return false;
        }

        /// <summary>
        /// Validation runs in stages. ValidateRenameParameters refuses silently and records no
        /// error. The length check and the server-specific name check need no connection and a live
        /// connection respectively, so the connection is opened between them.
        /// </summary>
        public bool Rename(string fromName, string toName, bool isDirectory)
        {
            if (!ValidateRenameParameters(fromName, toName, isDirectory))
                return false;

            // The whole toName string is measured, so a 201-character name or path is refused even
            // though the message shows only its file-name part.
            if (toName.Length > _maximumPathLength)
            {
                OnErrorOccurred(string.Format(Strings.RenameNotAllowed_NameTooLong, CurrentSelectedDirectory, GetFileName(toName)), ActionType.RenameDirectoryOrFile);
                return false;
            }
                
            if (!OpenConnectionIfDisconnected())
            {
                OnErrorOccurred(string.Format(Strings.FtpFileManager_RenameNotAllowed, PreviousErrorMessage), ActionType.RenameDirectoryOrFile);
                return false;
            }
            // These checks read IsUnixServer, so they can only run once
            // OpenConnectionIfDisconnected has succeeded.
            if (!ValidateRenameDirectoryParameters(fromName, toName, isDirectory))
                return false;

            ResetPreviousErrorValues();
            if (IsFileManagerBusy())
                return false;

            IsBusy = true;
            try
            {
                if (_ftpComponent != null)
                {
                    // fromName and toName are passed unchanged. Relative names resolve against the
                    // server's current directory.
                    _ftpComponent.Rename(fromName, toName);
                    RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(string.Format(Strings.Directory_Or_File_Is_Renamed, fromName, toName)));
                    IsBusy = false;
                    return true;
                }

            }
            catch (InvalidOperationException exception)
            {
                OnErrorOccurred(Strings.RenameNotAllowed + exception.Message, ActionType.RenameDirectoryOrFile);
            }
            catch (NetTlsException tlsException)
            {
                OnErrorOccurred(Strings.RenameNotAllowed + tlsException.Message, ActionType.RenameDirectoryOrFile);
            }
            catch (NetFtpException ftpException)
            {
                OnErrorOccurred(Strings.RenameNotAllowed + GetFtpExceptionErrorMessage(ftpException), ActionType.RenameDirectoryOrFile);
            }

            IsBusy = false;
            return false;
        }

        /// <summary>
        /// DeleteMode.Recursive removes the directory with its contents. Any other mode uses the
        /// non-recursive traversal, which the server may refuse for a non-empty directory.
        /// </summary>
        public bool DeleteDirectory(string directoryName, DeleteMode deleteMode = DeleteMode.Default)
        {
            if (string.IsNullOrEmpty(directoryName))
                throw new ArgumentNullException("directoryName");

            if (!OpenConnectionIfDisconnected())
            {
                OnErrorOccurred(string.Format(Strings.FtpFileManager_FolderNotDeleted, PreviousErrorMessage), ActionType.DeleteFile);
                return false;
            }

            ResetPreviousErrorValues();

            if (IsFileManagerBusy())
                return false;

            IsBusy = true;
            try
            {
                // The helpers return without deleting when the component is null, and this method
                // still reports success.
                if (deleteMode == DeleteMode.Recursive)
                    DeleteDirectoryRecursively(directoryName);
                else
                    DeleteDirectoryNonRecursively(directoryName);
                IsBusy = false;
                return true;
            }
            catch (InvalidOperationException invalidOpEx)
            {
                OnErrorOccurred(Strings.FolderNotDeleted + invalidOpEx.Message);
            }
            catch (NetTlsException tlsException)
            {
                OnErrorOccurred(Strings.FolderNotDeleted + tlsException.Message);
            }
            catch (NetFtpException ftpException)
            {
                OnErrorOccurred(Strings.FolderNotDeleted + GetFtpExceptionErrorMessage(ftpException));
            }

            IsBusy = false;
            return false;
        }

        /// <summary>
        /// moveToRecycleBin has no effect here. The file is removed from the server in either case.
        /// </summary>
        public bool DeleteFile(string fileName, bool moveToRecycleBin = true)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            if (!OpenConnectionIfDisconnected())
            {
                OnErrorOccurred(string.Format(Strings.FtpFileManager_FileNotDeleted, PreviousErrorMessage), ActionType.DeleteFile);
                return false;
            }

            ResetPreviousErrorValues();
            if (IsFileManagerBusy())
                return false;

            IsBusy = true;
            try
            {
                // ftp file operations does not support moving files to recycle bin
                if (_ftpComponent != null)
                {
                    _ftpComponent.DeleteFile(fileName);
                    RaiseLogMessageArrivedEvent(
                        new LogMessageArrivedEventArgs(string.Format(Strings.File_Deleted, fileName)));   
                    IsBusy = false;
                    return true;
                }
            }
            catch (InvalidOperationException invalidOpEx)
            {
                OnErrorOccurred(Strings.FileNotDeleted + invalidOpEx.Message);
            }
            catch (NetTlsException tlsException)
            {
                OnErrorOccurred(Strings.FileNotDeleted + tlsException.Message);
            }
            catch (NetFtpException ftpException)
            {
                OnErrorOccurred(Strings.FileNotDeleted + GetFtpExceptionErrorMessage(ftpException));
            }

            IsBusy = false;
            return false;
        }

        /// <summary>
        /// DestinationDirectoryPath is the remote directory in both directions. It becomes the
        /// working directory first. An upload then sends the local file from SourceDirectoryPath
        /// and deletes it locally, while a download saves the remote file into SourceDirectoryPath
        /// and deletes it on the server. Any other action returns 0.
        /// </summary>
        public long MoveFile(MoveFileParameters fileParameters)
        {
            if (fileParameters == null)
                throw new ArgumentNullException("fileParameters");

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
            }
            return 0;
        }

        /// <summary>
        /// CurrentSelectedDirectory is updated before connecting. If the connection then runs out
        /// of retries, the FolderNotAccessible message in RetryOpenConnection names the directory
        /// that was requested.
        /// </summary>
        public void ChangeCurrentWorkingDirectory(string newWorkingDirPath)
        {
            if (string.IsNullOrEmpty(newWorkingDirPath))
                throw new ArgumentNullException("newWorkingDirPath");

            CurrentSelectedDirectory = newWorkingDirPath;
            if (!OpenConnectionIfDisconnected())
            {
                OnErrorOccurred(PreviousErrorMessage);
                return;
            }

            ChangeDirectory(newWorkingDirPath);
        }

        /// <summary>
        /// Does not block when the link is down. It starts a background connection attempt and
        /// flags an error right away, so the caller knows the directory has not changed yet and can
        /// try again after ConnectionStatusChanged reports Connected.
        /// </summary>
        public void ChangeCurrentWorkingDirectoryRetryConnection(string newWorkingDirPath)
        {
            if (IsFileManagerBusy())
                return;

            CurrentSelectedDirectory = newWorkingDirPath;
            if (!IsConnectionOpen())
            {
                RetryOpenConnectionAsync();
                IsErrorOccurred = true;
                return;
            }

            ChangeDirectory(newWorkingDirPath);
        }

        /// <summary>
        /// Avoids a doubled separator when the first part already ends with "/". For example,
        /// "/pub/" and "/a.txt" give "/pub/a.txt", and "/pub" and "a.txt" give "/pub/a.txt". A
        /// leading slash on the second part is stripped only in the first case.
        /// </summary>
        public string CombinePath(string firstPath, string secondPath)
        {
            if (string.IsNullOrEmpty(firstPath))
                throw new ArgumentNullException("firstPath");

            if (string.IsNullOrEmpty(secondPath))
                throw new ArgumentNullException("secondPath");

            if (firstPath.Equals(_rootDirectory) || firstPath.EndsWith(_rootDirectory))
            {
                secondPath = secondPath.TrimStart('/');
                return string.Format("{0}{1}", firstPath, secondPath);
            }
            return string.Format("{0}/{1}", firstPath, secondPath);
        }

        /// <summary>
        /// Returns 0 for every failure: no connection, busy, or an exception from the component.
        /// Component exceptions are swallowed without recording an error, so the result alone
        /// cannot tell an empty file from a failure.
        /// </summary>
        public decimal GetFileSize(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            if (!OpenConnectionIfDisconnected())
                return new decimal(0);

            if (IsFileManagerBusy())
                return new decimal(0);

            IsBusy = true;
            try
            {
                if (_ftpComponent == null)
                {
                    IsBusy = false;
                    return new decimal(0);
                }

                long size = _ftpComponent.GetFileLength(fileName);
                IsBusy = false;
                return size;
            }
            catch (InvalidOperationException)
            {
            }
            catch (NetTlsException)
            {
            }
            catch (NetFtpException)
            {
            }

            IsBusy = false;
            return new decimal(0);
        }

        /// <summary>
        /// DateTime.MinValue and default(DateTime) are the same value, so every failure path
        /// returns that one value. Exceptions of any type are swallowed without an error being
        /// recorded.
        /// </summary>
        public DateTime GetModifiedFileTime(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            if (!OpenConnectionIfDisconnected())
                return DateTime.MinValue;

            if (IsFileManagerBusy())
                return DateTime.MinValue;

            IsBusy = true;
            try
            {
                if (_ftpComponent != null)
                {
                    DateTime dateTime = _ftpComponent.GetFileDateTime(fileName);
                    IsBusy = false;
                    return dateTime;
                }
            }
            catch (Exception)
            {
                IsBusy = false;
                return default(DateTime);
            }

            IsBusy = false;
            return default(DateTime);
        }

        /// <summary>
        /// Unlike most operations, this one neither checks nor sets IsBusy. That is what lets
        /// CreateDirectoryIfNotExist and CreateDirectoryPath call it while the manager is already
        /// busy. A blank path returns false without recording anything.
        /// </summary>
        public bool DirectoryExists(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return false;

            if (!OpenConnectionIfDisconnected())
                return false;

            ResetPreviousErrorValues();
            try
            {
                // When the component's own check says no, changing into the directory and back is
                // used as a second test. Any exception from that leads to false, with the error
                // recorded unless the server's reply refused the directory, as for a missing one.
                if (!_ftpComponent.DirectoryExists(path))
                    CheckIfDirectoyExistsByOpening(GetFullPath(path));

                return true;
            }
            catch (NetTlsException netFtpTlsException)
            {
                OnErrorOccurred(netFtpTlsException.Message);
            }
            catch (NetFtpException ftpException)
            {
                // A null Response means the failure did not come from a server reply. Such a
                // failure is recorded, while a reply from the server is treated as a plain "does
                // not exist".
                if (ftpException.Response == null)
                    OnErrorOccurred(ftpException.Message);
            }
            catch (InvalidOperationException invalidOpEx)
            {
                OnErrorOccurred(invalidOpEx.Message);
            }
            catch (Exception ex)
            {
                OnErrorOccurred(ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Returns false both when the file is missing and on failure. IsErrorOccurred tells the
        /// two apart, since ResetPreviousErrorValues clears it first.
        /// </summary>
        public bool CheckIfFileExists(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            if (!OpenConnectionIfDisconnected())
                return false;

            ResetPreviousErrorValues();
            if (IsFileManagerBusy())
                return false;

            IsBusy = true;
            try
            {
                if (_ftpComponent == null)
                {
                    IsBusy = false;
                    return false;
                }

                bool fileExists = _ftpComponent.FileExists(fileName);
                IsBusy = false;
                return fileExists;
            }
            catch (NetTlsException netFtpTlsException)
            {
                OnErrorOccurred(netFtpTlsException.Message);
            }
            catch (NetFtpException ftpException)
            {
                OnErrorOccurred(ftpException.Message);
            }
            catch (InvalidOperationException invalidOpEx)
            {
                OnErrorOccurred(invalidOpEx.Message);
            }

            IsBusy = false;
            return false;
        }

        /// <summary>
        /// Uses NamesOnly, so items carry name, path, directory flag and size, but no times or
        /// permissions.
        /// </summary>
        public Collection<IFileSystemItem> GetDirectoryListing()
        {
            return GetDirectoryListing(FileSystemUtilities.DirectoryListingFormat.NamesOnly);
        }

        /// <summary>
        /// Returns an empty collection when no connection can be opened. GetListOfFilesAndFolder
        /// can also return null when the component is null.
        /// </summary>
        public Collection<IFileSystemItem> GetDirectoryListing(FileSystemUtilities.DirectoryListingFormat directoryListingFormat)
        {
            return !OpenConnectionIfDisconnected() ? new Collection<IFileSystemItem>() : GetListOfFilesAndFolder(directoryListingFormat);
        }

        /// <summary>
        /// Returns true only when the parent exists and the directory change recorded no error. At
        /// the root, the parent is "/" itself, so the method stays at the root.
        /// </summary>
        public bool MoveOneLevelUp()
        {
            var parentDirectory = GetParentDirectory();
            if (DirectoryExists(parentDirectory))
            {
                ChangeCurrentWorkingDirectory(parentDirectory);
                return !IsErrorOccurred;
            }
            return false;
        }

        /// <summary>
        /// Only affects the wait between retries in WaitForNextRetry. A Connect or Login already in
        /// progress is not interrupted. If no wait is running, the signal stays set until
        /// OpenConnection or a resume resets it.
        /// </summary>
        public void AbortOpenConnection()
        {
            _abortSignal.Set();
        }

        /// <summary>
        /// Refused with a recorded error while IsBusy is set. This is why the resume paths clear
        /// IsBusy before they call this method.
        /// </summary>
        public void CloseConnection()
        {
            if (IsFileManagerBusy())
                return;

            IsBusy = true;
            if (_ftpComponent != null)
                Disconnect();
            IsBusy = false;
        }

        /// <summary>
        /// Validate is called before any state changes. The attempt counter is set to 1 for the
        /// first try, passive mode is applied from the settings, and the private OpenConnection
        /// then handles retries. IsBusy is cleared whatever the outcome.
        /// </summary>
        public bool OpenConnection(IFtpConnectionSettings connectionSettings)
        {
            if (connectionSettings == null)
                throw new ArgumentNullException("connectionSettings");

            if (IsFileManagerBusy())
                return false;

            connectionSettings.Validate();

            _connectionSettings = connectionSettings;
            SourceName = _connectionSettings.Host;
            // RetryCount counts all attempts, including the first. With RetryCount 3, the counter
            // goes 1 to 2 to 3 across two retries, and at 3 RetryOpenConnection stops and sets
            // NotAccessible.
            _currentConnectionAttemptCount = 1;

            if (_ftpComponent != null)
                _ftpComponent.Passive = _connectionSettings.Mode == FtpMode.Passive;

            ResetPreviousErrorValues();

            // Raise log message event when the connection is sent to the server 
            RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs
                (string.Format(Strings.FtpFileManager_ConnectingToFTPServer, _connectionSettings.Host, _connectionSettings.Port, GetConnectionProtocol(_connectionSettings)), LogMessageType.Information));

            // Clears an abort left over from an earlier session, so it cannot cancel the first
            // retry wait of this connection.
            _abortSignal.Reset();

            if (OpenConnection())
            {
                RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(Strings.FtpFileManager_ConnectionSuccesful, LogMessageType.Information));
                IsBusy = false;
                return true;
            }

            IsBusy = false;
            return false;
        }

        /// <summary>
        /// Only used for the text of the connecting log message. Protocols other than FTP and FTPs
        /// give an empty label.
        /// </summary>
        private string GetConnectionProtocol(IFtpConnectionSettings connectionSettings)
        {
            if (connectionSettings.Protocol == TransferProtocol.FTP)
                return "FTP protocol";

            if (connectionSettings.Protocol == TransferProtocol.FTPs)
                return connectionSettings.SslType == SslType.Explicit ? "FTPs [Explicit] protocol" : "FTPs [Implicit] protocol";

            return string.Empty;
        }

        /// <summary>
        /// Makes one attempt and never retries. It is used by OpenConnectionIfDisconnected for
        /// silent reconnects. Unlike the public OpenConnection, it does not reset the abort signal,
        /// change passive mode or update RootDirectoryPath, and the settings passed in replace
        /// _connectionSettings even when the attempt is refused.
        /// </summary>
        public bool OpenConnectionDoNotRetry(IFtpConnectionSettings ftpSettings)
        {
            try
            {
                _connectionSettings = ftpSettings;

                #region Exception conditions

                if (_ftpComponent == null)
                    return false;

                ResetPreviousErrorValues();

                if (IsBusy)
                {
                    OnErrorOccurred(Strings.FileManager_Is_busy_Executing_Some_Other_Task);
                    return false;
                }

                // While another attempt is connecting or waiting to retry, this returns false and
                // leaves no error recorded.
                if (ConnectionStatus == ConnectionStatus.Connecting || ConnectionStatus == ConnectionStatus.Retrying)
                {
                    ResetPreviousErrorValues();
                    return false;
                }

                #endregion // Exception conditions

                ConnectionStatus = ConnectionStatus.Connecting;
                IsBusy = true;

                if (_ftpComponent == null)
                {
                    IsBusy = false;
                    return true;
                }

                _ftpComponent.Proxy = GetFtpProxy(_connectionSettings.ProxySetting);
                PerformOpenConnection();
                ConnectionStatus = ConnectionStatus.Connected;
                if (_ftpComponent == null)
                {
                    IsBusy = false;
                    return true;
                }
                // Any system name without "windows", in any letter case, counts as Unix. "UNIX
                // Type: L8" counts as Unix, and "Windows_NT" does not. The result selects the name
                // rules in the validators.
                IsUnixServer = !_ftpComponent.GetSystemName().ToLowerInvariant().Contains("windows");
                IsBusy = false;
                return true;
            }
            catch (NetTlsException tlsex)
            {
                // A rejected server certificate counts as cancelled by the user. Every other TLS
                // failure is reported as ConnectionRefused.
                if (tlsex.ProtocolCode != _serverCertificateRejectedErrorCode)
                    ConnectionStatus = ConnectionStatus.ConnectionRefused;
                else
                    ConnectionStatus = ConnectionStatus.CancelledByUser;
                OnErrorOccurred(tlsex.Message, ActionType.OpenConnection, ErrorType.SourceServerError);
                
                if (_ftpComponent == null)
                    return false;

                Disconnect();
                IsBusy = false;
                return false;
            }
            catch (InvalidOperationException invalidOpEx)
            {
                // An InvalidOperationException here includes the one GetFtpProxy throws for an
                // HTTP proxy setting, so that setting ends as ConnectionRefused.
                ConnectionStatus = ConnectionStatus.ConnectionRefused;
                if (_ftpComponent == null)
                {
                    IsBusy = false;
                    return false;
                }

                Disconnect();
                OnErrorOccurred(invalidOpEx.Message);
                IsBusy = false;
                return false;
            }
            catch (NetFtpException ftpException)
            {
                if (_ftpComponent == null)
                {
                    IsBusy = false;
                    return false;
                }

                Disconnect();
                // The status is taken from the reply code first. RaiseAppropriateErrorMessage may
                // then replace it with NetworkFailure or IncorrectPortNumber.
                ConnectionStatus = GetConnectionStatus(ftpException);

                RaiseAppropriateErrorMessage(ftpException);

                IsBusy = false;
                return false;
            }
        }

        /// <summary>
        /// _resumeOffset is stored before anything else so that progress events during this
        /// transfer add it to the byte counts. The offset is passed to GetFile for both of its
        /// offset arguments. After the transfer, the local file's write time is set from the remote
        /// file, and the returned count is what the component reports as written.
        /// </summary>
        public long DownloadFile(string remoteFileFullName, string localFileFullName, long resumeOffset)
        {
            if (string.IsNullOrEmpty(remoteFileFullName))
                throw new ArgumentNullException("remoteFileFullName");

            if (string.IsNullOrEmpty(localFileFullName))
                throw new ArgumentNullException("localFileFullName");

            _resumeOffset = resumeOffset;

            if (!OpenConnectionIfDisconnected())
                return 0;

            ResetPreviousErrorValues();

            // Checks IsBusy directly, not through IsFileManagerBusy, so the busy message is
            // wrapped in the TransferFailed text.
            if (IsBusy)
            {
                OnErrorOccurred(string.Format(Strings.TransferFailed, Strings.FileManager_Is_busy_Executing_Some_Other_Task));
                return 0;
            }

            IsBusy = true;

            try
            {
                if (_ftpComponent == null)
                {
                    IsBusy = false;
                    return 0;
                }
                long writtenBytes = _ftpComponent.GetFile(remoteFileFullName, localFileFullName, resumeOffset, resumeOffset);

                // A failure to set the timestamp is only written to the console and does not
                // change the result.
                SetLocalFileDateTime(remoteFileFullName, localFileFullName);

                RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(string.Format(Strings.File_Downloaded_Successfully, localFileFullName)));

                IsBusy = false;
                return writtenBytes;
            }

            catch (NetFtpException ftpException)
            {
                // A closed connection, an I/O error, or an unavailable network, with the link down,
                // sends control to ResumeDownloadFile, which reconnects and continues from the
                // local file length.
                if (CanResumeTransfer(ftpException))
                {
                    // The resumed call's byte count is returned in place of this call's count.
                    // IsBusy is still true at this point, and ResumeDownloadFile clears it before
                    // closing and reopening the connection.
                    return ResumeDownloadFile(remoteFileFullName, localFileFullName);
                }

                // An abort sets the Aborted state and the error flag but logs no message, unlike
                // other FTP failures.
                if (IsTransferAborted(ftpException))
                {
                    CurrentState = FileManagerState.Aborted;
                    IsErrorOccurred = true;
                }
                else
                    OnErrorOccurred(string.Format(Strings.TransferFailed, GetFtpExceptionErrorMessage(ftpException)));
            }
            catch (SocketException socketException)
            {
                // A reset socket is also treated as resumable when the link is down. Other socket
                // errors are reported as a failed transfer.
                if (socketException.SocketErrorCode == SocketError.ConnectionReset && _connectionSettings != null && !IsConnectionOpen())
                {
                    return ResumeDownloadFile(remoteFileFullName, localFileFullName);
                }
                OnErrorOccurred(string.Format(Strings.TransferFailed, socketException.Message));
            }
            catch (IOException ioException)
            {
                OnErrorOccurred(string.Format(Strings.TransferFailed, ioException.Message));
            }
            catch (NetTlsException tlsException)
            {
                OnErrorOccurred(string.Format(Strings.TransferFailed, tlsException.Message));
            }
            catch (Exception exception)
            {
                OnErrorOccurred(string.Format(Strings.TransferFailed, exception.Message));
            }

            IsBusy = false;
            return 0;
        }

        /// <summary>
        /// Exact, case-sensitive comparison with the exception text. Any other wording is handled
        /// as an ordinary transfer failure.
        /// </summary>
        private static bool IsTransferAborted(NetFtpException ftpException)
        {
            return ftpException.Message.Equals("The operation was aborted.", StringComparison.InvariantCulture);
        }

        public long DownloadFile(string remoteFileFullName, string localFileFullName)
        {
            return DownloadFile(remoteFileFullName, localFileFullName, 0);
        }

        public long UploadFile(string localFileFullName)
        {
            return UploadFile(localFileFullName, 0);
        }

        /// <summary>
        /// Copies or moves a file between two directories on the same server through the local
        /// temporary folder. The file is downloaded into the temp path under its own name, the
        /// working directory is changed to the destination, and the copy is then uploaded. While
        /// _isTransferBusy is set, progress totals are doubled so the two legs report as one run
        /// from 0 to 100 percent.
        /// </summary>
        public bool TransferFile(TransferFileAction transferFileAction, TransferFileDetails transferFileDetails)
        {
            // A leftover temp file with the same name is deleted first, so the download starts
            // from an empty local file.
            string tempFileFullName = Path.Combine(Path.GetTempPath(), transferFileDetails.Name);
            if (System.IO.File.Exists(tempFileFullName))
                FileSystemUtilities.File.DeleteFile(tempFileFullName);

            // A separate flag from IsBusy, because each step below sets and clears IsBusy itself.
            if (_isTransferBusy)
            {
                OnErrorOccurred(string.Format(Strings.TransferFailed, Strings.FileManager_Is_busy_Executing_Some_Other_Task));
                return false;
            }

            _isTransferBusy = true;

            string sourceFileName = CombinePath(transferFileDetails.SourceDirectory, transferFileDetails.Name);
            DownloadFile(sourceFileName, tempFileFullName);

            if (IsErrorOccurred)
            {
                _isTransferBusy = false;
                return false;
            }

            ChangeCurrentWorkingDirectory(transferFileDetails.DestinationDirectory);
            if (IsErrorOccurred)
            {
                _isTransferBusy = false;
                return false;
            }

            // Copy uploads under NewFileName with the given ResumeOffset. Move goes through
            // MoveFile, which uploads the temp file under its original name, deletes it locally
            // and then deletes the remote source.
            if (transferFileAction == TransferFileAction.Copy)
                UploadFile(tempFileFullName, transferFileDetails.NewFileName, transferFileDetails.ResumeOffset);

            else
            {
                MoveFile(new MoveFileParameters(transferFileDetails.Name, Path.GetTempPath(),
                                                transferFileDetails.DestinationDirectory, TransferAction.Upload));
                if (IsErrorOccurred)
                {
                    _isTransferBusy = false;
                    return false;
                }

                DeleteFile(sourceFileName);
                if (IsErrorOccurred)
                {
                    _isTransferBusy = false;
                    return false;
                }
            }
            // The flag is cleared before temp cleanup. An IOException from that cleanup is
            // ignored. The return value reads IsErrorOccurred, which also catches a failure of the
            // Copy upload, since that branch does not check it.
            _isTransferBusy = false;

            try
            {
                if (System.IO.File.Exists(tempFileFullName))
                    FileSystemUtilities.File.DeleteFile(tempFileFullName);
            }
            catch(IOException) {}
            
            return !IsErrorOccurred;
        }

        /// <summary>
        /// The remote name is the local file's name, so the file lands in the current working
        /// directory.
        /// </summary>
        public long UploadFile(string localFileFullName, long resumeOffset)
        {
            _resumeOffset = resumeOffset;
            return UploadFile(localFileFullName, GetFileName(localFileFullName), resumeOffset);
        }

        /// <summary>
        /// Server-to-server copy through the component. The destination manager's FtpComponent must
        /// be an instance of the Ftp class for the cast below to succeed.
        /// </summary>
        public virtual bool CopyToAnotherServer(IFtpFileManager destinationFileManager, string sourceFile, string destinationFile)
        {
            #region Validation

            if (destinationFileManager == null)
                throw new ArgumentNullException("destinationFileManager");

            if (string.IsNullOrWhiteSpace(sourceFile))
                throw new ArgumentNullException("sourceFile");

            if (string.IsNullOrWhiteSpace(destinationFile))
                throw new ArgumentNullException("destinationFile");

            if (IsBusy)
            {
                OnErrorOccurred(Strings.FileManager_Is_busy_Executing_Some_Other_Task);
                return false;
            }

            // CheckIfFileExists sets and clears IsBusy itself, so it has to run before IsBusy is
            // set here, or it would refuse as busy.
            if (!CheckIfFileExists(sourceFile))
            {
                OnErrorOccurred(Strings.Source_File_Does_Not_Exists);
                return false;
            }

            #endregion

            ResetPreviousErrorValues();
            IsBusy = true;
            try
            {
                if (_ftpComponent == null)
                {
                    IsBusy = false;
                    return false;
                }

                _ftpComponent.CopyToAnotherServer((NetFtp)destinationFileManager.FtpComponent, sourceFile, destinationFile);
                IsBusy = false;
                return true; 
            }
            catch(InvalidOperationException invalidOpEx)
            {
                // On any handled failure, both this component and the destination manager are
                // aborted and this manager's IsBusy is cleared.
                OnErrorOccurredWhenCopyToAnotherServer(destinationFileManager, invalidOpEx.Message);
                return false;
            }
            catch (NetFtpException ftpException)
            {
                OnErrorOccurredWhenCopyToAnotherServer(destinationFileManager, ftpException.Message);
                return false;
            }
            catch (SocketException socketException)
            {
                OnErrorOccurredWhenCopyToAnotherServer(destinationFileManager, socketException.Message);
                return false;
            }
            catch(NetTlsException tlsException)
            {
                OnErrorOccurredWhenCopyToAnotherServer(destinationFileManager, tlsException.Message);
                return false;
            }
        }

        public bool MoveToAnotherServer(IFtpFileManager destinationFileManager, string sourceFile, string destinationFile)
        {
            // The source is deleted by the same path that was copied, and only after the copy
            // succeeded.
            if(CopyToAnotherServer(destinationFileManager, sourceFile, destinationFile))
                if(DeleteFile(sourceFile))
                    return true;

            return false;
        }

        /// <summary>
        /// A missing local file throws FileNotFoundException before any connection work.
        /// fileNameAfterUpload is relative to the current working directory, which is where
        /// SetFtpFileDateTime looks for it afterwards. The local length is passed to PutFile
        /// together with the offset.
        /// </summary>
        public long UploadFile(string localFileFullName, string fileNameAfterUpload, long resumeOffset)
        {
            if (string.IsNullOrEmpty(localFileFullName))
                throw new ArgumentNullException("localFileFullName");

            if (!System.IO.File.Exists(localFileFullName))
                throw new FileNotFoundException("Specified file does not exists.", localFileFullName);

            _resumeOffset = resumeOffset;

            if (!OpenConnectionIfDisconnected())
            {
                OnErrorOccurred(string.Format(Strings.TransferFailed, Strings.OpenConnectionFailed));
                return 0;
            }

            ResetPreviousErrorValues();
            if (IsBusy)
            {
                OnErrorOccurred(Strings.FileManager_Is_busy_Executing_Some_Other_Task);
                return 0;
            }

            IsBusy = true;

            try
            {
                if (_ftpComponent == null)
                {
                    IsBusy = false;
                    return 0;
                }

                long writtenBytes = _ftpComponent.PutFile(localFileFullName,   fileNameAfterUpload,
                                                                  resumeOffset,resumeOffset, GetLocalFileSize(localFileFullName));
                SetFtpFileDateTime(localFileFullName, fileNameAfterUpload);

                RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(string.Format(Strings.File_Uploaded_Successfully, GetFileName(localFileFullName))));

                IsBusy = false;
                return writtenBytes;
            }
            catch (NetFtpException ftpException)
            {
                // IsBusy is cleared at once so that the resume path's CloseConnection and
                // reconnect are not refused as busy.
                IsBusy = false;
                if (CanResumeTransfer(ftpException) )
                {
                    return ResumeUploadFile(localFileFullName, fileNameAfterUpload);
                }
                if(IsTransferAborted(ftpException))
                {
                    CurrentState = FileManagerState.Aborted;
                    IsErrorOccurred = true;
                }
                else
                    OnErrorOccurred(string.Format(Strings.TransferFailed, GetFtpExceptionErrorMessage(ftpException)));

            }
            catch (SocketException socketException)
            {
                OnErrorOccurred(string.Format(Strings.TransferFailed, socketException.Message));
            }
            catch(NetTlsException tlsException)
            {
                OnErrorOccurred(string.Format(Strings.TransferFailed, tlsException.Message));
            }
            catch (Exception exception)
            {
                OnErrorOccurred(string.Format(Strings.TransferFailed, exception.Message));
            }

            IsBusy = false;
            return 0;
        }

        /// <summary>
        /// Determines if the FileMnager is connected or not based on whether the physical connection is open or not.
        /// </summary>
        /// <returns>Returns true if the FileManager is connected.</returns>
        public bool IsConnectionOpen()
        {
            try
            {
                if (_ftpComponent != null)
                {
                    var ftpConnectionState = _ftpComponent.GetConnectionState();
                    return ftpConnectionState != null && ftpConnectionState.Connected;
                }
            }
            catch (NetFtpException exception)
            {
                switch (exception.Status)
                {
                    case NetFtpExceptionStatus.Timeout:
                        return true;
                    default:
                        return false;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        #endregion // From IFileManager

        #endregion // Public methods

        #region Private methods

        /// <summary>
        /// The working directory is remembered before reconnecting, because the new session starts
        /// elsewhere. The method reconnects with full retry logic and returns to that directory. If
        /// the server already has part of the file, the upload resumes at the remote size. For
        /// example, with 4096 bytes already on the server it calls UploadFile with an offset of
        /// 4096. If that upload drops again, it can resume again.
        /// </summary>
        private long ResumeUploadFile(string localFileFullName, string fileNameAfterUpload)
        {
            string currentDirectory = CurrentWorkingDirectory;

            CurrentState = FileManagerState.ConnectionLost;
            CurrentState = FileManagerState.Normal;

            if (_connectionSettings != null && !IsConnectionOpen())
            {
                // Drops the broken session before opening a new one. This call relies on IsBusy
                // having been cleared by UploadFile's catch block.
                CloseConnection();

                // Clears any earlier abort so that it cannot cancel the retry waits of this
                // reconnect.
                _abortSignal.Reset();
                if (OpenConnection(_connectionSettings))
                {
                    CurrentState = FileManagerState.ConectionResumed;
                    ChangeCurrentWorkingDirectory(currentDirectory);
                    if (CheckIfFileExists(fileNameAfterUpload))
                    {
                        return UploadFile(localFileFullName, fileNameAfterUpload, (long)GetFileSize(fileNameAfterUpload));
                    }
                    return UploadFile(localFileFullName, fileNameAfterUpload, 0);
                }
            }
            IsBusy = false;
            return 0;
        }

        /// <summary>
        /// The remote path is rebuilt from the current working directory and the name given to
        /// PutFile. Errors are only printed to the console, so a server that refuses timestamp
        /// changes does not fail the upload.
        /// </summary>
        private void SetFtpFileDateTime(string localFileFullName, string fileNameAfterUpload)
        {
            try
            {
                var lastModifiedTime = System.IO.File.GetLastWriteTimeUtc(localFileFullName);

                if (_ftpComponent != null)
                    _ftpComponent.SetFileDateTime(CombinePath(CurrentWorkingDirectory, fileNameAfterUpload), lastModifiedTime);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private bool CanResumeTransfer(NetFtpException ftpException)
        {
            bool canResumeTransfer = (ftpException.Status == NetFtpExceptionStatus.ConnectionClosed) || (ftpException.Status == NetFtpExceptionStatus.IOError);
            // Any failure while the machine has no network is treated as resumable, whatever its
            // status. A resume needs settings and a link that is really down; on a live link the
            // failure is reported as it is.
            return (canResumeTransfer || NetworkInterface.GetIsNetworkAvailable() == false) && _connectionSettings != null && !IsConnectionOpen();
        }

        /// <summary>
        /// Same reconnect sequence as ResumeUploadFile. The offset is the length of the partial
        /// local file, so 2048 bytes on disk resume the download at 2048. With no local file the
        /// download starts from 0.
        /// </summary>
        private long ResumeDownloadFile(string remoteFileFullName, string localFileFullName)
        {
            CurrentState = FileManagerState.ConnectionLost;
            CurrentState = FileManagerState.Normal;

            string currentDirectory = CurrentWorkingDirectory;

            if (_connectionSettings != null && !IsConnectionOpen())
            {
                // IsBusy is still true from the interrupted DownloadFile and has to be cleared, or
                // CloseConnection and OpenConnection would refuse as busy.
                IsBusy = false;
                CloseConnection();
                _abortSignal.Reset();
                if (OpenConnection(_connectionSettings))
                {
                    ChangeCurrentWorkingDirectory(currentDirectory);
                    CurrentState = FileManagerState.ConectionResumed;

                    if (System.IO.File.Exists(localFileFullName))
                        return DownloadFile(remoteFileFullName, localFileFullName, GetFileLength(localFileFullName));

                    return DownloadFile(remoteFileFullName, localFileFullName);
                }
            }
            IsBusy = false;
            return 0;
        }

        /// <summary>
        /// ToLocalTime treats a value of kind Utc or Unspecified as UTC before converting. Errors
        /// are printed to the console and otherwise ignored.
        /// </summary>
        private void SetLocalFileDateTime(string remoteFileFullName, string localFileFullName)
        {
            if (_ftpComponent == null)
            {
                return;
            }

            try
            {
                var lastModifiedTime = _ftpComponent.GetFileDateTime(remoteFileFullName);
                var lastModifiedLocalTime = lastModifiedTime.ToLocalTime();

                System.IO.File.SetLastWriteTime(localFileFullName, lastModifiedLocalTime);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Does not reconnect by itself, since its callers do. After the change, the server is
        /// asked for its current directory, so CurrentWorkingDirectory always holds the server's
        /// absolute form. For example, "data" from "/pub" is stored as whatever the server reports,
        /// such as "/pub/data". Setting it also updates CurrentSelectedDirectory.
        /// </summary>
        private void ChangeDirectory(string newWorkingDirPath)
        {
            ResetPreviousErrorValues();
            if (IsFileManagerBusy())
                return;

            IsBusy = true;
            try
            {
                if (_ftpComponent == null)
                {
                    IsBusy = false;
                    return;
                }

                _ftpComponent.ChangeDirectory(newWorkingDirPath);
                CurrentWorkingDirectory = _ftpComponent.GetCurrentDirectory();
            }
            catch (InvalidOperationException invalidOpEx)
            {
                OnErrorOccurred(invalidOpEx.Message, ActionType.ChangeDirectory, ErrorType.SourceServerError);
            }
            catch (NetTlsException tlsException)
            {
                OnErrorOccurred(tlsException.Message, ActionType.ChangeDirectory, ErrorType.SourceServerError);
            }
            catch (NetFtpException ftpException)
            {
                OnErrorOccurred(string.Format(Strings.FtpFileManager_ChangeDirectory_FolderNotAccessible, GetFtpExceptionErrorMessage(ftpException)), ActionType.ChangeDirectory, ErrorType.SourceServerError);
            }

            IsBusy = false;
        }

        /// <summary>
        /// Returns null when the component is null and an empty collection on a handled error.
        /// Unlike most methods, it also catches proxy socket failures.
        /// </summary>
        private Collection<IFileSystemItem> GetListOfFilesAndFolder(FileSystemUtilities.DirectoryListingFormat directoryListingFormat)
        {
            ResetPreviousErrorValues();
            if (IsBusy)
            {
                OnErrorOccurred(Strings.FileManager_Is_busy_Executing_Some_Other_Task);
                return new Collection<IFileSystemItem>();
            }

            IsBusy = true;
            try
            {
                if (_ftpComponent == null)
                {
                    IsBusy = false;
                    return null;
                }

                Collection<IFileSystemItem> directoryListing = GetDirListing(_ftpComponent.GetList(), directoryListingFormat);

                IsBusy = false;
                return directoryListing;
            }
            catch (InvalidOperationException invalidOpEx)
            {
                OnErrorOccurred(invalidOpEx.Message, ActionType.GetDirectoryListing, ErrorType.SourceServerError);
            }
            catch (NetTlsException tlsException)
            {
                OnErrorOccurred(tlsException.Message, ActionType.GetDirectoryListing, ErrorType.SourceServerError);
            }
            catch (NetFtpException ftpException)
            {
                OnErrorOccurred(ftpException.Message, ActionType.GetDirectoryListing, ErrorType.SourceServerError);
            }
            catch (NetProxyException proxyException)
            {
                OnErrorOccurred(proxyException.Message, ActionType.GetDirectoryListing, ErrorType.SourceServerError);
            }

            IsBusy = false;
            return new Collection<IFileSystemItem>();
        }

        /// <summary>
        /// The local file is deleted only when the upload recorded no error. A failed local delete
        /// still returns the uploaded byte count, with Move_Operation_Failed recorded.
        /// </summary>
        private long UploadAndDeleteFile(MoveFileParameters fileParameters)
        {
            string localFileFullName = Path.Combine(fileParameters.SourceDirectoryPath, fileParameters.FileName);

            long writtenBytes = UploadFile(localFileFullName, fileParameters.ResumeOffset);

            if (IsErrorOccurred)
            {
                OnErrorOccurred(Strings.Move_Operation_Failed);
                IsBusy = false;
                return writtenBytes;
            }

            if (DeleteLocalFile(localFileFullName))
                RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(Strings.Move_Operation_Is_Successful));
            else
                OnErrorOccurred(Strings.Move_Operation_Failed);

            IsBusy = false;
            return writtenBytes;
        }

        /// <summary>
        /// The remote name is the base name of FileName in the current working directory, and the
        /// delete uses FileName as given. A failed download keeps the remote file.
        /// </summary>
        private long DownloadAndDeleteFile(MoveFileParameters fileParameters)
        {
            string localFileFullName = Path.Combine(fileParameters.SourceDirectoryPath, fileParameters.FileName);
            string remoteFileFullName = CombinePath(CurrentWorkingDirectory, GetFileName(fileParameters.FileName));

            long writtenBytes = DownloadFile(remoteFileFullName, localFileFullName, fileParameters.ResumeOffset);
            
            if (IsErrorOccurred)
            {
                OnErrorOccurred(Strings.Move_Operation_Failed);
                IsBusy = false;
                return writtenBytes;
            }

            if (DeleteFile(fileParameters.FileName))
                RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(Strings.Move_Operation_Is_Successful));
            else
                OnErrorOccurred(Strings.Move_Operation_Failed);

            IsBusy = false;
            return writtenBytes;
        }

        /// <summary>
        /// A DeleteFile result of false records no error here. The caller then records
        /// Move_Operation_Failed.
        /// </summary>
        private bool DeleteLocalFile(string completeFileName)
        {
            if (!System.IO.File.Exists(completeFileName))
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
            catch (ArgumentException exception)
            {
                OnErrorOccurred(exception.Message);
            }
            catch (IOException exception)
            {
                OnErrorOccurred(exception.Message);
            }
            catch (UnauthorizedAccessException exception)
            {
                OnErrorOccurred(exception.Message);
            }
            catch (System.ComponentModel.Win32Exception exception)
            {
                OnErrorOccurred(exception.Message);
            }

            return false;
        }

        /// <summary>
        /// A null setting or ProxyProtocol.None gives a default-constructed proxy. Http throws
        /// InvalidOperationException, which both connect methods turn into ConnectionRefused
        /// without a retry. SOCKS4 and SOCKS5 use the configured host and port, with credentials
        /// only when the setting requires authentication.
        /// </summary>
        private static NetFtpProxy GetFtpProxy(FtpProxySetting proxySetting)
        {
            if (proxySetting == null)
                return new NetFtpProxy();

            var ftpProxyType = NetFtpProxyType.None;

            switch (proxySetting.ProxyProtocol)
            {
                case ProxyProtocol.None:
                    return new NetFtpProxy();
                case ProxyProtocol.Http:
                    throw new InvalidOperationException();
                case ProxyProtocol.Socks4:
                    ftpProxyType = NetFtpProxyType.Socks4;
                    break;
                case ProxyProtocol.Socks5:
                    ftpProxyType = NetFtpProxyType.Socks5;
                    break;
            }

            var ftpProxy = new NetFtpProxy(ftpProxyType, proxySetting.Host, proxySetting.Port);
#pragma warning disable 618
            // The library marks this property obsolete, which is why warning 618 is suppressed
            // around it.
            ftpProxy.AuthenticationMethod = NetFtpProxyAuthentication.None;
#pragma warning restore 618

            if (proxySetting.AuthenticationRequired)
                ftpProxy.Credentials = new NetworkCredential(proxySetting.UserName, proxySetting.Password);

            return ftpProxy;
        }

        /// <summary>
        /// For "/pub/data/", the trailing slash is trimmed to "/pub/data". The last "/" is at index
        /// 4, so the result is "/pub/". At the root, "/" is returned unchanged.
        /// </summary>
        private string GetParentDirectory()
        {
            string parentDirectory = CurrentWorkingDirectory;
            if (parentDirectory.Equals(_rootDirectory))
                return _rootDirectory;

            if (parentDirectory.EndsWith(_rootDirectory))
                parentDirectory = parentDirectory.TrimEnd('/');

            return parentDirectory.Substring(0, parentDirectory.LastIndexOf(_rootDirectory, StringComparison.CurrentCulture) + 1);
        }

        /// <summary>
        /// Runs once from the constructor. It sets the component's ForceListHiddenFiles option
        /// before any listing and subscribes to the component events that Dispose later
        /// unsubscribes.
        /// </summary>
        private void InitializeComponent()
        {
            _currentConnectionAttemptCount = 0;
            ValidateServer = false;
            _ftpComponent.Settings.ForceListHiddenFiles = true;
            AddEventHandlersForRebexComponent();
        }

        /// <summary>
        /// FileNotFoundException derives from IOException, so a missing file also gives 0, and the
        /// resume then starts from the beginning.
        /// </summary>
        private static long GetFileLength(string filePath)
        {
            try
            {
                var file = new FileInfo(filePath);
                return file.Length;
            }
            catch (IOException)
            {
                return 0;
            }
        }

        private bool OpenConnectionIfDisconnected()
        {
            // This reconnects only when settings have been supplied and the link is down. Without
            // settings it returns true and the caller goes on without a connection. A new session
            // starts in the login directory, so the working directory is entered again.
            if (_connectionSettings != null && !IsConnectionOpen())
            {
                if (!OpenConnectionDoNotRetry(_connectionSettings))
                    return false;
                // Uses the raw field, so nothing is re-entered while no directory has been changed
                // to yet and the field is still empty.
                if (_currentWorkingDirectory.Length > 0)
                    ChangeDirectory(_currentWorkingDirectory);
            }

            return true;
        }

        /// <summary>
        /// Throws for a missing file. UploadFile has already checked that the file exists before
        /// calling this.
        /// </summary>
        private static long GetLocalFileSize(string sourceFileFullName)
        {
            return new FileInfo(sourceFileFullName).Length;
        }

        /// <summary>
        /// The same four handlers are removed by RemoveEventHandlersForRebexComponent, so the two
        /// methods must be kept in step.
        /// </summary>
        private void AddEventHandlersForRebexComponent()
        {
            if (_ftpComponent != null)
            {
                _ftpComponent.CommandSent += ftpComponent_CommandSent;
                _ftpComponent.ResponseRead += ftpComponent_ResponseRead;
                _ftpComponent.TransferProgressChanged += ftpComponent_TransferProgressChanged;
                _ftpComponent.ValidatingCertificate += ftpComponent_ValidatingCertificate;
            }
        }

        private void RemoveEventHandlersForRebexComponent()
        {
            if (_ftpComponent != null)
            {
                _ftpComponent.CommandSent -= ftpComponent_CommandSent;
                _ftpComponent.ResponseRead -= ftpComponent_ResponseRead;
                _ftpComponent.TransferProgressChanged -= ftpComponent_TransferProgressChanged;
                _ftpComponent.ValidatingCertificate -= ftpComponent_ValidatingCertificate;
            }
        }

        /// <summary>
        /// Path.GetFileName splits on the local platform's separators. On Windows that includes
        /// "/", so "/pub/a.txt" gives "a.txt".
        /// </summary>
        private static string GetFileName(string sourceFileFullName)
        {
            return Path.GetFileName(sourceFileFullName);
        }

        /// <summary>
        /// Checks run in order: empty name, combined path length, server-specific characters, then
        /// reserved device names. For example, "/pub/" plus a 196-character name is 201 characters
        /// and is refused. Unix servers forbid only "/", while Windows servers are checked against
        /// this machine's invalid file-name characters.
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
                OnErrorOccurred(isCalledFromTransferOperation ? string.Format(Strings.TransferFailed_DestinationPathTooLong, newDirectoryName, CurrentWorkingDirectory) : string.Format(Strings.Unable_To_Create_Folder_Destination_Path_Too_Long, CurrentWorkingDirectory), ActionType.CreateDirectory);
                return false;
            }

            bool isServerConnectedToUnixServer;
            try
            {
                // IsUnixServer throws when the status is not Connected. That exception is turned
                // into an UnableToCreateFolderOnServer error instead of escaping.
                isServerConnectedToUnixServer = IsUnixServer;
            }
            catch (InvalidOperationException invalidOperationException)
            {
                OnErrorOccurred(string.Format(Strings.UnableToCreateFolderOnServer, invalidOperationException.Message));
                return false;
            }

            if (isServerConnectedToUnixServer)
            {
                if (newDirectoryName.Contains("/"))
                {
                    OnErrorOccurred(string.Format(Strings.UnableToCreateFolder_DirectoryNameIsInvalid, newDirectoryName));
                    return false;
                }
            }
            else if (!IsValidFileOrDirectoryNameForWindowsServer(newDirectoryName))
            {
                OnErrorOccurred(string.Format(Strings.UnableToCreateFolder_DirectoryNameIsInvalid, newDirectoryName));
                return false;
            }

            if (Regex.IsMatch(newDirectoryName, _reservedKeywords))
            {
                OnErrorOccurred(string.Format(CultureInfo.InvariantCulture, Strings.FtpFileManager_ValidateCreateDirectoryParameter_ReservedKeyword, newDirectoryName), ActionType.CreateDirectory);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Refuses without recording an error when either name is blank, when both names are
        /// identical by ordinal comparison, or when a file's new name has an empty base. ".txt" has
        /// an empty base and is refused for a file but allowed for a directory. A change of letter
        /// case only, such as "a.txt" to "A.txt", passes.
        /// </summary>
        private static bool ValidateRenameParameters(string fromName, string toName, bool isDirectory)
        {
            if (string.IsNullOrWhiteSpace(fromName))
                return false;

            if (string.IsNullOrWhiteSpace(toName))
                return false;

            if (string.CompareOrdinal(fromName, toName) == 0)
                return false;

            if(!isDirectory && string.IsNullOrWhiteSpace(Path.GetFileNameWithoutExtension(toName)))
                return false;
                
            return true;
        }

        /// <summary>
        /// Picks the Unix or Windows name rules from IsUnixServer and records an error if the
        /// status is not Connected.
        /// </summary>
        private bool ValidateRenameDirectoryParameters(string directoryToRename, string newDirectoryName, bool isDirectory)
        {
            bool isServerConnectedToUnixServer;
            try
            {
                isServerConnectedToUnixServer = IsUnixServer;
            }
            catch (InvalidOperationException invalidOperationException)
            {
                OnErrorOccurred(invalidOperationException.Message);
                return false;
            }

            if (isServerConnectedToUnixServer)
            {
                if (!ValidateRenameDirectoryParametersForUnixServer(directoryToRename, newDirectoryName))
                    return false;
            }
            else if(!ValidateRenameDirectoryParametersForWindowsServer(directoryToRename, newDirectoryName, isDirectory))
                return false;

            return true;
        }

        /// <summary>
        /// Records the message, aborts both the source and the destination component so neither
        /// side is left mid-transfer, and clears IsBusy.
        /// </summary>
        private void OnErrorOccurredWhenCopyToAnotherServer(IFileManager destinationFileManager, string message)
        {
            OnErrorOccurred(message);
            if (_ftpComponent != null)
                _ftpComponent.Abort();
            destinationFileManager.Abort();
            IsBusy = false;
        }
        #region error handling

        /// <summary>
        /// All three overloads overwrite PreviousErrorMessage, so only the latest error is kept.
        /// Each one raises an Error-level log message, and the overloads differ only in the action
        /// and error type attached to it.
        /// </summary>
        private void OnErrorOccurred(string previousErrorMessage)
        {
            PreviousErrorMessage = previousErrorMessage;
            IsErrorOccurred = true;
            RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(PreviousErrorMessage, LogMessageType.Error));
        }
        private void OnErrorOccurred(string previousErrorMessage, ActionType actionType)
        {
            PreviousErrorMessage = previousErrorMessage;
            IsErrorOccurred = true;
            RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(PreviousErrorMessage, LogMessageType.Error, actionType));
        }
        protected void OnErrorOccurred(string previousErrorMessage, ActionType actionType, ErrorType errorType)
        {
            PreviousErrorMessage = previousErrorMessage;
            IsErrorOccurred = true;
            RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(PreviousErrorMessage, LogMessageType.Error, actionType, errorType));
        }

        #endregion

        /// <summary>
        /// Both names must be bare names without a slash, so a rename cannot name a path in another
        /// directory on a Unix server.
        /// </summary>
        private bool ValidateRenameDirectoryParametersForUnixServer(string directoryToRename, string newDirectoryName)
        {
            if (directoryToRename.Contains("/"))
            {
                OnErrorOccurred(String.Format(Strings.RenameNotAllowed_DirectoryOrFileNameIsInvalid, directoryToRename));
                return false;
            }

            if (newDirectoryName.Contains("/"))
            {
                OnErrorOccurred(string.Format(Strings.RenameNotAllowed_DirectoryOrFileNameIsInvalid, newDirectoryName));
                return false;
            }
            return true;
        }

        /// <summary>
        /// The reserved-name check runs on the full new name. For the file message it shows the
        /// part before the first dot, so "con.txt" is shown as "con" and "a.b.txt" as "a".
        /// </summary>
        private bool ValidateRenameDirectoryParametersForWindowsServer(string directoryToRename, string newDirectoryName, bool isDirectory)
        {
            if (!IsValidFileOrDirectoryNameForWindowsServer(directoryToRename))
            {
                OnErrorOccurred(string.Format(Strings.RenameNotAllowed_DirectoryOrFileNameIsInvalid, directoryToRename));
                return false;
            }

            if (!IsValidFileOrDirectoryNameForWindowsServer(newDirectoryName))
            {
                OnErrorOccurred(string.Format(Strings.RenameNotAllowed_DirectoryOrFileNameIsInvalid, newDirectoryName));
                return false;
            }

            int lastIndex = newDirectoryName.IndexOf('.');
            string newFilename = lastIndex > -1 ? newDirectoryName.Remove(lastIndex) : newDirectoryName;

            if (Regex.IsMatch(newDirectoryName, _reservedKeywords))
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture,
                    isDirectory
                        ? Strings.FtpFileManager_FolderNotRenamed_ReservedKeyword
                        : Strings.FtpFileManager_FileNotRenamed_ReservedKeyword,
                    directoryToRename,
                    isDirectory ? newDirectoryName : newFilename);
                OnErrorOccurred(errorMessage, ActionType.RenameDirectoryOrFile);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Full connect with retries. On a retryable failure, CanRetryOpenConnection and
        /// RetryOpenConnection wait and then call this method again, so each retry adds a stack
        /// frame, with depth bounded by RetryCount. On success, RootDirectoryPath becomes the
        /// server's current directory after login.
        /// </summary>
        private bool OpenConnection()
        {
            try
            {
                if (_ftpComponent == null)
                    return true;

                IsBusy = true;
                ConnectionStatus = ConnectionStatus.Connecting;
                _ftpComponent.Proxy = GetFtpProxy(_connectionSettings.ProxySetting);
                PerformOpenConnection();
                if (_ftpComponent != null)
                    RootDirectoryPath = _ftpComponent.GetCurrentDirectory();
                ConnectionStatus = ConnectionStatus.Connected;
                if (_ftpComponent == null)
                    return true;
                IsUnixServer = !_ftpComponent.GetSystemName().ToLowerInvariant().Contains("windows");
                IsBusy = false;
                return true;
            }
            catch (NetTlsException tlsex)
            {
                // As in OpenConnectionDoNotRetry, a certificate rejection counts as cancelled by
                // the user rather than ConnectionRefused.
                if (tlsex.ProtocolCode != _serverCertificateRejectedErrorCode)
                    ConnectionStatus = ConnectionStatus.ConnectionRefused;
                else
                    ConnectionStatus = ConnectionStatus.CancelledByUser;
                OnErrorOccurred(tlsex.Message, ActionType.OpenConnection, ErrorType.SourceServerError);
                
                if (_ftpComponent == null)
                    return false;

                Disconnect();

                // NetworkFailure is set only when the server closed the connection by force and no
                // network is available. That status makes the failure retryable in
                // CanRetryOpenConnection.
                if (tlsex.ProtocolCode != null && (tlsex.ProtocolCode.Equals(_existingConnectionForciblyClosedByServerErrorCode) && !NetworkInterface.GetIsNetworkAvailable()))
                    ConnectionStatus = ConnectionStatus.NetworkFailure;

                return CanRetryOpenConnection() && RetryOpenConnection();
            }
            catch (InvalidOperationException invalidOpEx)
            {
                // Not retried. This covers the HTTP proxy setting rejected by GetFtpProxy.
                ConnectionStatus = ConnectionStatus.ConnectionRefused;
                OnErrorOccurred(invalidOpEx.Message, ActionType.OpenConnection, ErrorType.SourceServerError);
                if (_ftpComponent == null)
                    return false;
                Disconnect();
                IsBusy = false;
                return false;
            }
            catch (NetFtpException ftpException)
            {
                if (_ftpComponent == null)
                    return false;

                Disconnect();
                // The final status, after RaiseAppropriateErrorMessage may have changed it,
                // decides whether a retry follows. Only NetworkFailure and MaximumConnections are
                // retried.
                ConnectionStatus = GetConnectionStatus(ftpException);

                RaiseAppropriateErrorMessage(ftpException);

                return CanRetryOpenConnection() && RetryOpenConnection();
            }
        }

        /// <summary>
        /// A missing network overrides everything else except an Aborted status. A message equal to
        /// the localized connection-refused resource text is reported as a wrong port. A Timeout
        /// status gets no message from this method, so only the status changes.
        /// </summary>
        private void RaiseAppropriateErrorMessage(NetFtpException exception)
        {
            if (!NetworkInterface.GetIsNetworkAvailable() && ConnectionStatus != ConnectionStatus.Aborted)
            {
                ConnectionStatus = ConnectionStatus.NetworkFailure;
                OnErrorOccurred(Strings.FtpFileManager_ConnectionFailedNetworkConnectionNotAvailable, ActionType.OpenConnection, ErrorType.SourceServerError);
            }
            else
            {
                // Compares the library's message with the application's resource string. It
                // matches only when the two texts are identical in the current language.
                if(exception.Message==Strings.FtpFileManager_OpenConnection_ConnectionRefused)
                {
                    ConnectionStatus = ConnectionStatus.IncorrectPortNumber;
                    OnErrorOccurred(Strings.FtpFileManager_Incorrect_Port_Number_Message, ActionType.OpenConnection, ErrorType.SourceServerError);
                }
                else if(exception.Status!=NetFtpExceptionStatus.Timeout)
                switch (ConnectionStatus)
                {
                    case ConnectionStatus.Aborted:
                        OnErrorOccurred(Strings.FtpFileManager_ConnectionFailedConnectionCancelledByUser, ActionType.OpenConnection, ErrorType.SourceServerError);
                        break;
                    case ConnectionStatus.ConnectionRefused:
                        OnErrorOccurred(exception.Status == NetFtpExceptionStatus.CommandNotAccepted ? Strings.FtpFileManager_ConnectionFailedCheckIPAddressOrDomainName : Strings.FtpFileManager_ConnectionRefusedCannotConnectToRemoteServer, ActionType.OpenConnection, ErrorType.SourceServerError);
                        break;
                    case ConnectionStatus.WrongLogin:
                        OnErrorOccurred(Strings.FtpFileManager_ConnectionRefusedIncorrectUsernameOrPassword, ActionType.OpenConnection, ErrorType.SourceServerError);
                        break;
                    case ConnectionStatus.MaximumConnections:
                        OnErrorOccurred(Strings.FtpFileManager_ConnectionRefusedMaximumConnectionLimitForServerExceeded, ActionType.OpenConnection, ErrorType.SourceServerError);
                        break;
                }
            }
        }

        /// <summary>
        /// Any exception from the component's disconnect is printed to the console and swallowed,
        /// so the cleanup in the error paths never throws.
        /// </summary>
        private void Disconnect()
        {
            try
            {
                _ftpComponent.Disconnect();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Virtual, so a derived class can change how the link is opened and the user logged in.
        /// FTPs uses explicit or implicit TLS according to SslType. With UseAnonymous set, the
        /// login is "anonymous" for both user name and password.
        /// </summary>
        protected virtual void PerformOpenConnection()
        {
            if (_ftpComponent == null)
                return;

            if (_connectionSettings.Protocol == TransferProtocol.FTPs)
                _ftpComponent.Connect(_connectionSettings.Host, _connectionSettings.Port, _connectionSettings.SslType == SslType.Explicit ? Rebex.Net.SslMode.Explicit : Rebex.Net.SslMode.Implicit);
            else
                _ftpComponent.Connect(_connectionSettings.Host, _connectionSettings.Port);

            if (_ftpComponent == null)
                return;

            if (_connectionSettings.UseAnonymous)
                _ftpComponent.Login("anonymous", "anonymous");
            else
                _ftpComponent.Login(_connectionSettings.UserName, _connectionSettings.Password);
        }

        /// <summary>
        /// When no retry will happen, this clears IsBusy, because OpenConnection's failure path has
        /// no later step that would.
        /// </summary>
        private bool CanRetryOpenConnection()
        {
            bool canRetryConnection = AutoReconnect && (ConnectionStatus == ConnectionStatus.NetworkFailure || ConnectionStatus == ConnectionStatus.MaximumConnections);

            if (!canRetryConnection)
                IsBusy = false;

            return canRetryConnection;
        }

        /// <summary>
        /// Each retry logs the reconnect, increments the counter and sets Retrying before waiting.
        /// Once the counter reaches RetryCount, the status becomes NotAccessible and the error
        /// names CurrentSelectedDirectory.
        /// </summary>
        private bool RetryOpenConnection()
        {
            if (_currentConnectionAttemptCount < _connectionSettings.RetryCount)
            {
                RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs
                    (string.Format(Strings.FtpFileManager_TryingToReconnect, _connectionSettings.Host, _connectionSettings.Port), LogMessageType.Information));

                _currentConnectionAttemptCount = _currentConnectionAttemptCount + 1;
                ConnectionStatus = ConnectionStatus.Retrying;
                return WaitForNextRetry() && OpenConnection();
            }

            ConnectionStatus = ConnectionStatus.NotAccessible;
            OnErrorOccurred(string.Format(Strings.FtpFileManager_FolderNotAccessible, CurrentSelectedDirectory));
            IsBusy = false;

            return false;
        }

        /// <summary>
        /// WaitOne returns true when AbortOpenConnection or Dispose sets the signal within
        /// RetryInterval, which cancels the retry. It returns false when the interval passes, and
        /// the retry then goes ahead. The AutoResetEvent clears itself after a successful wait.
        /// </summary>
        private bool WaitForNextRetry()
        {
            if (_abortSignal.WaitOne(_connectionSettings.RetryInterval))
            {
                OnErrorOccurred(Strings.FtpFileManager_ConnectionFailedConnectionCancelledByUser);
                ConnectionStatus = ConnectionStatus.Aborted;
                IsBusy = false;

                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the invalid characters of the machine running this code, not of the server.
        /// </summary>
        private static bool IsValidFileOrDirectoryNameForWindowsServer(string fileOrDirectoryName)
        {
            return fileOrDirectoryName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        private Collection<IFileSystemItem> GetDirListing(IEnumerable<NetFtpItem> dirItems, FileSystemUtilities.DirectoryListingFormat directoryListingFormat)
        {
            var fileSystemItems = new Collection<IFileSystemItem>();

            foreach (NetFtpItem dirItem in dirItems)
                fileSystemItems.Add(GetFileSystemItem(dirItem, directoryListingFormat));

            return fileSystemItems;
        }

        /// <summary>
        /// Item paths join the working directory with the path the component reports. NamesOnly
        /// leaves out times and permissions, and every other format includes them.
        /// </summary>
        private FileSystemUtilities.FileSystemItem GetFileSystemItem(NetFtpItem ftpItem, FileSystemUtilities.DirectoryListingFormat directoryListingFormat)
        {
            var itemPath = CombinePath(CurrentWorkingDirectory, ftpItem.Path);

            switch (directoryListingFormat)
            {
                case FileSystemUtilities.DirectoryListingFormat.NamesOnly:
                    return new FileSystemItem(ftpItem.Name, itemPath, ftpItem.IsDirectory, ftpItem.Size) { IsFtpItem = true };
                default :
                    return new FileSystemItem(ftpItem.Name, itemPath, ftpItem.IsDirectory, ftpItem.Size, ftpItem.Modified, ftpItem.CreationTime, ftpItem.LastAccessTime, GetPermission(ftpItem.Permissions)) { IsFtpItem = true };
            }            
        }

        /// <summary>
        /// A value equal to one of the six single flags maps by name. Anything else, such as
        /// OwnerRead combined with OwnerWrite, is converted by its numeric value.
        /// </summary>
        private static FileSystemUtilities.Permissions GetPermission(NetFtpItemPermissions? ftpItemPermissions)
        {
            if (!ftpItemPermissions.HasValue)
                return FileSystemUtilities.Permissions.None;

            var value = ftpItemPermissions.GetValueOrDefault();

            if (ftpItemPermissions.HasValue)
            {
                switch (value)
                {
                    case NetFtpItemPermissions.GroupExecute: return FileSystemUtilities.Permissions.GroupExecute;
                    case NetFtpItemPermissions.GroupWrite: return FileSystemUtilities.Permissions.GroupWrite;
                    case NetFtpItemPermissions.GroupRead: return FileSystemUtilities.Permissions.GroupRead;
                    case NetFtpItemPermissions.OwnerExecute: return FileSystemUtilities.Permissions.OwnerExecute;
                    case NetFtpItemPermissions.OwnerWrite: return FileSystemUtilities.Permissions.OwnerWrite;
                    case NetFtpItemPermissions.OwnerRead: return FileSystemUtilities.Permissions.OwnerRead;
                }
            }

            return (FileSystemUtilities.Permissions)value;
        }

        private void ResetPreviousErrorValues()
        {
            IsErrorOccurred = false;
            PreviousErrorMessage = string.Empty;
        }

        /// <summary>
        /// With no server reply the status is ConnectionRefused. Reply code 530 maps to WrongLogin,
        /// 421 to MaximumConnections, and every other code to ConnectionRefused.
        /// </summary>
        private static ConnectionStatus GetConnectionStatus(NetFtpException exception)
        {
            if (exception.Response == null)
                return ConnectionStatus.ConnectionRefused;

            switch (exception.Response.Code)
            {
                case 530:
                    return ConnectionStatus.WrongLogin;
                case 421:
                    return ConnectionStatus.MaximumConnections;
                default:
                    return ConnectionStatus.ConnectionRefused;
            }
        }

        /// <summary>
        /// For uploads, the remote name is built from the working directory, while downloads use
        /// the target path as reported. The resume offset is added to both counts. For example, an
        /// offset of 200, a total of 800 and 400 transferred give 1000 and 600, which is 60
        /// percent.
        /// </summary>
        private TransferProgressChangedEventArgs GetTransferProgressChangedEventArgs(Rebex.IO.TransferProgressChangedEventArgs eventArgs)
        {
            TransferAction transferAction = TransferAction.Upload;
            string remoteFile = CombinePath(CurrentWorkingDirectory, eventArgs.TargetPath);

            if (eventArgs.Action == Rebex.IO.TransferAction.Download)
            {
                transferAction = TransferAction.Download;
                remoteFile = eventArgs.TargetPath;
            }

            long bytesTotal = eventArgs.BytesTotal + _resumeOffset;

            // During TransferFile, a 1000-byte file counts as 2000. Halfway through the download
            // that is 500 of 2000, or 25 percent. Halfway through the upload, the full total is
            // added below, giving 1500 of 2000, or 75 percent.
            if(_isTransferBusy)
                bytesTotal *= 2;

            long bytesTransferred = eventArgs.BytesTransferred + _resumeOffset;
			if (_isTransferBusy && eventArgs.Action == Rebex.IO.TransferAction.Upload)
			{
				bytesTransferred = bytesTransferred + eventArgs.BytesTotal + _resumeOffset;
			}
            // The divisor is cast to double so the percentage keeps its fraction instead of using
            // integer division. A zero total (an empty file with no offset) counts as done.
            var percentage = bytesTotal == 0 ? 100 : (100 * bytesTransferred) / (double)(bytesTotal);

            return new TransferProgressChangedEventArgs(transferAction, remoteFile, percentage, bytesTotal, bytesTransferred, eventArgs.BytesPerSecond);
        }

        /// <summary>
        /// Works upward recursively until it reaches a directory that exists, then creates the
        /// missing levels on the way back down. A path with no slash has an empty parent and is
        /// created directly.
        /// </summary>
        private void CreateDirectoryPath(string newDirectoryPath)
        {
            if (_ftpComponent != null && DirectoryExists(newDirectoryPath))
                return;

            var parentDirectory = GetParentDirectory(newDirectoryPath);
            if (string.IsNullOrEmpty(parentDirectory))
            {
                if (_ftpComponent != null)
                    _ftpComponent.CreateDirectory(newDirectoryPath);
            }
            else
            {
                CreateDirectoryPath(parentDirectory);

                if (_ftpComponent != null)
                    _ftpComponent.CreateDirectory(newDirectoryPath);
            }
        }

        /// <summary>
        /// A path without a slash gives an empty string, which ends the recursion in
        /// CreateDirectoryPath. For example, "/pub" gives "/", and "a/b" gives "a/".
        /// </summary>
        private static string GetParentDirectory(string directoryPath)
        {
            if (directoryPath.Equals(_rootDirectory))
                return _rootDirectory;

            if (directoryPath.EndsWith(_rootDirectory))
                directoryPath = directoryPath.TrimEnd('/');

            return directoryPath.Substring(0, directoryPath.LastIndexOf(_rootDirectory, StringComparison.CurrentCulture) + 1);
        }

        private static string GetFtpExceptionErrorMessage(NetFtpException ftpException)
        {
            return ftpException.Response == null ? ftpException.Message : ftpException.Response.Description;
        }

        /// <summary>
        /// Records the busy error as well as returning true, so callers that refuse here leave
        /// IsErrorOccurred set.
        /// </summary>
        private bool IsFileManagerBusy()
        {
            if (IsBusy)
            {
                OnErrorOccurred(Strings.FileManager_Is_busy_Executing_Some_Other_Task);
                return true;
            }
            return false;
        }

        private void DeleteDirectoryNonRecursively(string directoryName)
        {
            if (_ftpComponent == null)
                return;

            _ftpComponent.Delete(directoryName, Rebex.IO.TraversalMode.NonRecursive);
            RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(string.Format(Strings.Directory_Deleted, directoryName)));
        }

        private void DeleteDirectoryRecursively(string directoryName)
        {
            if (_ftpComponent == null)
                return;

            _ftpComponent.Delete(directoryName, Rebex.IO.TraversalMode.Recursive);
            RaiseLogMessageArrivedEvent(new LogMessageArrivedEventArgs(string.Format(Strings.Directory_Is_Recursively_Deleted, directoryName)));
        }

        /// <summary>
        /// The thread is a background thread, so it does not keep the process alive. Its return
        /// value is discarded, and the outcome reaches callers only through ConnectionStatusChanged
        /// and the log events.
        /// </summary>
        private void RetryOpenConnectionAsync()
        {
            var connectionThread = new Thread(() => OpenConnection(_connectionSettings))
            {
                Name = "OpeningConnection",
                IsBackground = true
            };
            connectionThread.Start();
        }

        /// <summary>
        /// Any path containing "/" is treated as full. "sub/dir" is therefore passed unchanged,
        /// while "dir" becomes the working directory plus "dir".
        /// </summary>
        private string GetFullPath(string path)
        {
            var isPathFull = path.Contains("/");
            if (!isPathFull)
                path = CombinePath(CurrentWorkingDirectory, path);
            return path;
        }

        /// <summary>
        /// Throws if the directory cannot be entered, and the server then stays in its original
        /// directory. On success it changes back, and CurrentWorkingDirectory is never touched.
        /// </summary>
        private void CheckIfDirectoyExistsByOpening(string path)
        {
            var currentPath = _ftpComponent.GetCurrentDirectory();
            _ftpComponent.ChangeDirectory(path);
            _ftpComponent.ChangeDirectory(currentPath);
        }

        #endregion // Private methods

        #region Events

        #region FtpComponent related events

        private void ftpComponent_CommandSent(object sender, Rebex.Net.FtpCommandSentEventArgs e)
        {
            RaiseCommandSentEvent(e.Command);
        }

        private void ftpComponent_ResponseRead(object sender, Rebex.Net.FtpResponseReadEventArgs e)
        {
            RaiseResponseReadEvent(e.Response);
        }

        private void ftpComponent_TransferProgressChanged(object sender, Rebex.Net.FtpTransferProgressChangedEventArgs e)
        {
            RaiseTransferProgressChangedEvent(e);
        }

        /// <summary>
        /// Handlers run on the connecting thread while the component waits for a decision. The
        /// value of Cancel after they return decides: true rejects the certificate, and anything
        /// else accepts it.
        /// </summary>
        private void ftpComponent_ValidatingCertificate(object sender, Rebex.Net.SslCertificateValidationEventArgs e)
        {
            var sslAuthenticationEventArgs = new SslAuthenticationEventArgs(e.Certificate, e.Errors);
            RaiseServerCertificateAuthenticationRequestedEvent(sslAuthenticationEventArgs);
            if (sslAuthenticationEventArgs.Cancel)
                e.Reject();
            else
                e.Accept();
        }

        #endregion // FtpComponent related events

        #endregion // Events

        #region Dispose pattern

        /// <summary>
        /// Dispose(false) only marks the object as disposed. The component and the wait handle are
        /// released only on the Dispose(true) path.
        /// </summary>
        ~FtpFileManager()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The abort signal is set first so that a thread waiting between retries stops instead of
        /// reconnecting. Then the component's events are unhooked before the component is released.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                _abortSignal.Set();

                RemoveEventHandlersForRebexComponent();

                Disposer.Dispose(ref _ftpComponent);
            }

            _disposed = true;
        }

        #endregion // Dispose pattern
    }
}
