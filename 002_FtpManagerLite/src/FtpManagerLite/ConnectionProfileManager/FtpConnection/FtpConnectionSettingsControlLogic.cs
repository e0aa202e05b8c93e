/*
 * Binds an FTP connection settings form to a connection settings object. Initialize or SetDefaults
 * fill the view. The change handlers then keep protocol, port, SSL option and anonymous state
 * consistent while the user edits, and BuildConnectionSettings reads the view back. The browse and
 * test actions validate the fields first, then open dialogs on settings built from the current
 * fields. A successful test can write passive mode, protocol, SSL mode and anonymous state back,
 * and can change the application-wide proxy type. Two fields carry state between calls:
 * _lastProtocol and _isAnonymousChosenByUser. Application settings come from the
 * ApplicationSettingsManager singleton.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using AfmDatabaseLayer;
using DSUtilities;
using DSUtilities.CustomMessageBox;
using FtpManagerLite.StringResources;
using FtpTransferCore;
using FtpTransferCore.ClientSettings;
using FtpTransferCore.FtpComponentContract;
using FtpTransferCore.FtpComponentContract.Enums;
using FtpTransferCore.UiControls.FtpConnectionTester;
using FtpTransferCore.UiControls.FtpFolderBrowser;
using ApplicationSettingsPages;
using RebexFtpComponent;
using AFMUIControls.Settings;
using SettingsContract;

namespace FtpManagerLite.ConnectionProfileManager.FtpConnection
{
    /// <summary>
    /// Holds no controls itself; every value shown to the user is read and written through _ui, and
    /// only the two mutable fields below keep state between calls.
    /// </summary>
    public sealed class FtpConnectionSettingsControlLogic
    {
        #region Fields

        /// <summary>
        /// Set to true by ValidateFtpUser only when the anonymous box was already checked, and
        /// reset to false by HandleAnonymousStatus after every test. While it is false, a failed
        /// test unchecks anonymous, which validation may have turned on by itself.
        /// </summary>
        private bool _isAnonymousChosenByUser;

        private readonly IFtpConnectionSettingsControl _ui;
        private readonly IFtpUrlSplitter _ftpUrlSplitter;
        /// <summary>
        /// Protocol selector index that the current port was last matched against. It is seeded by
        /// InitLastProtocol (Ftp 0, Ftps 1, Sftp 2) and updated only when
        /// FtpProtocolSelectionChanged sees a different index. SetDefaults does not touch it.
        /// </summary>
        private int _lastProtocol;

        #endregion

        #region Constructors

        public FtpConnectionSettingsControlLogic(IFtpConnectionSettingsControl ui, IFtpUrlSplitter ftpUrlSplitter)
        {
            _ui = ui;
            _ftpUrlSplitter = ftpUrlSplitter;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read only by SetDefaults, which masks the password unless this is true; Initialize takes
        /// the same choice as an argument instead.
        /// </summary>
        public bool IsShowPasswordChecked { private get; set; }

        #endregion

        #region API

        /// <summary>
        /// Explicit is checked before SetTransferProtocol runs, so the SSL radio buttons have a
        /// defined choice even for protocols that leave them hidden. InitLastProtocol runs here so
        /// later port defaults are compared against the stored protocol.
        /// </summary>
        public void Initialize(IFtpClientSettings folderSettings, bool isShowPasswordChecked)
        {
            _ui.FtpAddress = folderSettings.FtpConnectionSettings.Host;
            _ui.UserName = folderSettings.FtpConnectionSettings.UserName;
            _ui.Password = folderSettings.FtpConnectionSettings.Password;
            _ui.IsAnonymous = folderSettings.FtpConnectionSettings.UseAnonymousCredential;
            // The same rule AnonymousCheckedChanged applies later: name and password fields are
            // disabled while anonymous is on.
            _ui.IsUserNameFieldEnabled = _ui.IsPasswordFieldEnabled = !folderSettings.FtpConnectionSettings.UseAnonymousCredential;
            _ui.IsPassiveMode = folderSettings.FtpConnectionSettings.Mode == FtpMode.Passive;
            _ui.RemoteFolderPath = folderSettings.CurrentWorkingDirectory;
            _ui.IsExplicitOptionChecked = true;
            InitLastProtocol(folderSettings.FtpConnectionSettings.Protocol);

            SetTransferProtocol(folderSettings);
            SetPort(folderSettings);

            _ui.UseSystemPasswordFormat = !isShowPasswordChecked;
        }

        private void InitLastProtocol(TransferProtocol protocol)
        {
            // A protocol outside these three cases leaves _lastProtocol at its previous value.
            switch (protocol)
            {
                case (TransferProtocol.Ftp):
                    _lastProtocol = 0;
                    break;
                case (TransferProtocol.Ftps):
                    _lastProtocol = 1;
                    break;
                case (TransferProtocol.Sftp):
                    _lastProtocol = 2;
                    break;
            }
        }

        /// <summary>
        /// For FTPS both SSL buttons are shown, and any SslMode other than Explicit checks
        /// Implicit. For other protocols the buttons are only hidden and keep their checked state.
        /// </summary>
        private void SetTransferProtocol(IFtpClientSettings folderSettings)
        {
            _ui.TransferProtocol = folderSettings.FtpConnectionSettings.Protocol;
            if (folderSettings.FtpConnectionSettings.Protocol == TransferProtocol.Ftps)
            {
                _ui.IsExplicitOptionVisible = _ui.IsImplicitOptionVisible = true;
                if (folderSettings.FtpConnectionSettings.SslMode == SslMode.Explicit)
                {
                    _ui.IsExplicitOptionChecked = true;
                    return;
                }
                _ui.IsImplicitOptionChecked = true;
                return;
            }
            _ui.IsExplicitOptionVisible = _ui.IsImplicitOptionVisible = false;
        }

        private void SetPort(IFtpClientSettings folderSettings)
        {
            // Invariant culture, so the text is parsed back the same way by int.TryParse in
            // BuildConnectionSettings and ValidatePort.
            _ui.Port = folderSettings.FtpConnectionSettings.Port.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Values for a new profile: plain FTP on port 21, passive mode and root folder, with the
        /// SSL choice hidden but preset to explicit.
        /// </summary>
        public void SetDefaults()
        {
            _ui.TransferProtocol = TransferProtocol.Ftp;
            _ui.Port = "21";
            _ui.IsPassiveMode = true;
            _ui.RemoteFolderPath = "/";
            _ui.IsExplicitOptionVisible = _ui.IsImplicitOptionVisible = false;
            _ui.IsExplicitOptionChecked = true;
            _ui.UseSystemPasswordFormat = !IsShowPasswordChecked;
        }

        #endregion

        #region Event Handlers

        public void AnonymousCheckedChanged()
        {
            _ui.IsUserNameFieldEnabled = _ui.IsPasswordFieldEnabled = !_ui.IsAnonymous;
        }

        /// <summary>
        /// The port is replaced only if it still holds the default of the previous protocol, so a
        /// port the user typed survives. For example, FTP on "21" switched to SFTP becomes "22",
        /// while FTP on "2121" stays "2121".
        /// </summary>
        public void FtpProtocolSelectionChanged()
        {
            _ui.IsImplicitOptionVisible = _ui.IsExplicitOptionVisible = _ui.TransferProtocol == TransferProtocol.Ftps;
            _ui.IsSftpSettingsBtnVisible = _ui.TransferProtocol == TransferProtocol.Sftp;

            if (ShouldChangePort())
            {
                ChangeProtocolDefaultPort();
            }

            // Re-selecting the same index raises no settings-changed event and leaves
            // _lastProtocol as it is.
            if (_lastProtocol.Equals(_ui.FtpProtocolSelectedIndex))
            {
                return;
            }

            _ui.RaiseSettingsChangedEvent();
            _lastProtocol = _ui.FtpProtocolSelectedIndex;
        }

        /// <summary>
        /// Compares _lastProtocol with the enum values cast to int. For FTPS the expected default
        /// depends on the SSL option: "21" for explicit, "990" for implicit. The match is exact
        /// text, so "021" is not treated as a default.
        /// </summary>
        private bool ShouldChangePort()
        {
            switch (_lastProtocol)
            {
                case (int)TransferProtocol.Ftp:
                    if (_ui.Port.Equals("21"))
                    {
                        return true;
                    }
                    break;
                case (int)TransferProtocol.Ftps:
                    if (_ui.Port.Equals(_ui.IsExplicitOptionChecked ? "21" : "990"))
                    {
                        return true;
                    }
                    break;
                case (int)TransferProtocol.Sftp:
                    if (_ui.Port.Equals("22"))
                    {
                        return true;
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Picks the default for the newly selected index. An index outside the three cases leaves
        /// the port text unchanged.
        /// </summary>
        private void ChangeProtocolDefaultPort()
        {
            switch (_ui.FtpProtocolSelectedIndex)
            {
                case (int)TransferProtocol.Ftp:
                    _ui.Port = "21";
                    break;

                case (int)TransferProtocol.Ftps:
                    _ui.Port = _ui.IsExplicitOptionChecked ? "21" : "990";
                    break;

                case (int)TransferProtocol.Sftp:
                    _ui.Port = "22";
                    break;
            }
        }

        /// <summary>
        /// Builds settings without validating any field; BrowseClick and TestFtpConnectionClick
        /// call ValidateFtpSettings before they reach this.
        /// </summary>
        internal IFtpConnectionSettings BuildConnectionSettings()
        {
            // Empty or non-numeric text gives 0, since the settings are also built for the default
            // profile name while the user edits; ValidateFtpSettings refuses such a port before a
            // connection is made. No range check is done here.
            int port;
            int.TryParse(_ui.Port, out port);

            var settings = new FtpConnectionSettings(_ui.FtpAddress, port, _ui.UserName, _ui.Password);

            settings.UseAnonymousCredential = _ui.IsAnonymous;
            settings.ProxySetting = CreateProxySettings();
            settings.ServerResponseTimeout = GetServerResponseTimeout();
            settings.Protocol = _ui.TransferProtocol;
            settings.SslMode = GetSslMode();
            settings.Mode = GetFtpMode();

            return settings;
        }

        /// <summary>
        /// Starts from the Clone() of the application proxy settings. Bypass is kept only for plain
        /// FTP; for FTPS and SFTP a new object with Automatic type is returned, and every other
        /// proxy field is left at its default.
        /// </summary>
        private IProxySettings CreateProxySettings()
        {
            IProxySettings proxySettings = ApplicationSettingsManager.Instance.ApplicationSettings.ProxySettings.Clone();

            bool isByPassProxySelected = proxySettings.ConnectionType == ProxyConnectionType.BypassProxy;
            bool isNotFtpProtocol = !(_ui.TransferProtocol == TransferProtocol.Ftp);
            if (isByPassProxySelected && isNotFtpProtocol)
            {
                return new ProxySettings { ConnectionType = ProxyConnectionType.Automatic };
            }

            return proxySettings;
        }

        private static int GetServerResponseTimeout()
        {
            return ApplicationSettingsManager.Instance.ApplicationSettings.GeneralConnectionSettings.ServerResponseTimeout;
        }

        /// <summary>
        /// Taken from the explicit button whatever the protocol, so a non-FTPS profile carries
        /// whichever SSL mode that hidden button last held.
        /// </summary>
        private SslMode GetSslMode()
        {
            if (!_ui.IsExplicitOptionChecked)
            {
                return SslMode.Implicit;
            }

            return SslMode.Explicit;
        }

        private FtpMode GetFtpMode()
        {
            if (!_ui.IsPassiveMode)
            {
                return FtpMode.Active;
            }

            return FtpMode.Passive;
        }

        /// <summary>
        /// The handler is attached before ShowDialog so the browser can ask for proxy changes while
        /// it is open, and detached before the form is disposed. The remote path is copied back
        /// only on OK.
        /// </summary>
        public void BrowseClick()
        {
            if (!ValidateFtpSettings())
            {
                return;
            }

            using (FtpFolderBrowserForm frmFtpBrowser = CreateFtpFolderBrowserDialog())
            {
                frmFtpBrowser.UpdateProxySettingsRequested += UpdateProxySettingsRequestedForFtpBrowserForm;
                frmFtpBrowser.ShowDialog();
                if (frmFtpBrowser.DialogResult == DialogResult.OK)
                {
                    _ui.RemoteFolderPath = frmFtpBrowser.SelectedPath;
                }

                frmFtpBrowser.UpdateProxySettingsRequested -= UpdateProxySettingsRequestedForFtpBrowserForm;
            }
        }

        #endregion Event Handlers

        /// <summary>
        /// Short-circuits in the order address, port, user, so only the first failing field gets an
        /// error marker. ValidateFtpUser, which may switch the profile to anonymous, runs only
        /// after address and port pass.
        /// </summary>
        public bool ValidateFtpSettings()
        {
            return ValidateFtpAddress() && ValidatePort() && ValidateFtpUser();
        }

        /// <summary>
        /// An empty or non-numeric port, or one outside 1 to 65535, is refused before a connection
        /// is made with it.
        /// </summary>
        private bool ValidatePort()
        {
            int port;
            if (!int.TryParse(_ui.Port, out port) || !IsPortInValidRange(port))
            {
                _ui.SetErrorProviderToPort(Strings.FtpConnectionSettingsControlLogic_PleaseSpecifyAValidPort);
                return false;
            }

            return true;
        }

        /// <summary>
        /// An address is refused when it is empty, when it fails the view's IP or domain check, or
        /// when its first dot-separated part is the number zero.
        /// </summary>
        private bool ValidateFtpAddress()
        {
            if (string.IsNullOrEmpty(_ui.FtpAddress) || !_ui.IsValidIpAddressOrDomainName() || StartsWith0(_ui.FtpAddress))
            {
                _ui.SetErrorProviderToFtpAddress(Strings.FtpConnectionSettingsControl_PleaseSpecifyAValidFtpAddress);
                return false;
            }

            return true;
        }

        private bool StartsWith0(string address)
        {
            string[] tokens = address.Split('.');
            int result;
            return int.TryParse(tokens[0], out result) && result == 0;
        }


        /// <summary>
        /// If the user left both name and password empty, the profile is silently switched to
        /// anonymous. _isAnonymousChosenByUser is set only when anonymous was already chosen, so a
        /// later failed test can tell the two cases apart.
        /// </summary>
        private bool ValidateFtpUser()
        {
            if (_ui.IsAnonymous)
            {
                _isAnonymousChosenByUser = true;
                return true;
            }
            // Both fields null or empty: anonymous is checked and validation passes.
            // _isAnonymousChosenByUser stays false, so a failed test later unchecks it again.
            if (IsEmpty(_ui.UserName) && IsEmpty(_ui.Password))
            {
                _ui.IsAnonymous = true;
            }
            else
            {
                // A password without a user name fails; a user name with an empty password passes.
                if (string.IsNullOrEmpty(_ui.UserName))
                {
                    _ui.SetErrorProviderToUserName(Strings.FtpConnectionSettingsControlLogic_PleaseSpecifyValidUserName);
                    return false;
                }
                return true;
            }

            return true;
        }

        private bool AreCredentialsEmpty()
        {
            return (string.IsNullOrEmpty(_ui.UserName) && string.IsNullOrEmpty(_ui.Password));
        }

        private FtpFolderBrowserForm CreateFtpFolderBrowserDialog()
        {
            // The client is built from the current fields through BuildConnectionSettings, after
            // BrowseClick has validated them.
            var dialog = new FtpFolderBrowserForm(FtpClientFactory.Instance.CreateClient(ComponentFactory.Instance, BuildConnectionSettings()));

            dialog.SelectedPath = _ui.RemoteFolderPath;
            dialog.StartPosition = FormStartPosition.CenterParent;
            dialog.ShowInTaskbar = false;

            return dialog;
        }

        /// <summary>
        /// Opens the proxy tab of the settings form. Cancel, or settings equal to the stored ones,
        /// ends here with nothing saved. The language is compared before the stored settings are
        /// replaced. The browser then gets settings rebuilt through CreateProxySettings. The
        /// restart notice is shown only after the settings form has been disposed.
        /// </summary>
        private void UpdateProxySettingsRequestedForFtpBrowserForm(object sender, EventArgs e)
        {
            bool languageChanged;

            using (ConnectionSettingsForm frm = new ConnectionSettingsForm(ApplicationSettingsTab.ProxySettings, true))
            {
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                IApplicationSettings updatedSettings = frm.GetUpdatedSettings();
                // Compares whole settings objects, so a change to any setting, not only the proxy,
                // takes this branch.
                if (ProxySettingsChanged(updatedSettings))
                {
                    languageChanged = LanguageChanged(updatedSettings);
                    ApplicationSettingsManager.Instance.UpdateApplicationSettings(updatedSettings);
                    // Casts sender to the browser form; this handler is only attached in
                    // BrowseClick.
                    FtpFolderBrowserForm browserForm = (FtpFolderBrowserForm) sender;
                    browserForm.UpdateSettings(BuildConnectionSettings());
                }
                else
                {
                    return;
                }
            }

            if (languageChanged)
            {
                string messageBoxText = Strings.FTPManagerLiteNeedsToBeRestartedForTheLanguageChangeToTakeEffect;
                string caption = Strings.LanguageChanged;
                using (CustomMessageBoxBase msgBox = new OkMsgBox(messageBoxText, caption, MessageBoxIcon.Information))
                {
                    msgBox.ShowDialog();
                }
            }
        }

        private static bool LanguageChanged(IApplicationSettings updatedSettings)
        {
            return updatedSettings.Language != ApplicationSettingsManager.Instance.ApplicationSettings.Language;
        }

        private static bool ProxySettingsChanged(IApplicationSettings updatedSettings)
        {
            return !updatedSettings.Equals(ApplicationSettingsManager.Instance.ApplicationSettings);
        }

        /// <summary>
        /// A blank address is stored and signalled without parsing; any other text is tried as an
        /// FTP URL.
        /// </summary>
        public void OnFtpAddressLeave()
        {
            if (!HasFtpAddress())
            {
                return;
            }

            AddressParse();
        }

        private bool HasFtpAddress()
        {
            if (String.IsNullOrWhiteSpace(_ui.FtpAddress))
            {
                _ui.StoreFtpAddress();
                _ui.RaiseSettingsChangedEvent();
                return false;
            }

            return true;
        }

        /// <summary>
        /// When Split throws InvalidFtpUrlException, text that still passes the IP or domain check
        /// is stored, and a change is raised only if it differs from the previously stored address.
        /// Text that fails both is neither stored nor signalled. A successful split always raises a
        /// change.
        /// </summary>
        private void AddressParse()
        {
            FtpUrlSplitResult parseResult;
            try
            {
                parseResult = _ftpUrlSplitter.Split(_ui.FtpAddress);
            }
            catch (InvalidFtpUrlException)
            {
                if (_ui.IsValidIpAddressOrDomainName())
                {
                    if (_ui.FtpAddress != _ui.PreviousFtpAddress)
                    {
                        _ui.RaiseSettingsChangedEvent();
                    }
                    _ui.StoreFtpAddress();
                }
                return;
            }

            SetAddressComponentsToUi(parseResult);
            _ui.RaiseSettingsChangedEvent();
            _ui.StoreFtpAddress();
        }

        /// <summary>
        /// Protocol is set before port and credentials. The protocol's default port is applied only
        /// when the URL gave a protocol but no port. The SSL option comes last: for example, a
        /// split giving protocol "ftps" and port "990" sets host, Ftps and "990", then checks
        /// Implicit; any other combination checks Explicit.
        /// </summary>
        private void SetAddressComponentsToUi(FtpUrlSplitResult splitResult)
        {
            _ui.FtpAddress = splitResult.Host;
            if (NotEmpty(splitResult.Protocol))
            {
                _ui.TransferProtocol = ParseTransferProtocol(splitResult.Protocol);
            }

            if (NotEmpty(splitResult.Port))
            {
                _ui.Port = ParsePort(splitResult);
            }

            ParseUserCredential(splitResult);

            if (IsEmpty(splitResult.Port) && NotEmpty(splitResult.Protocol))
            {
                ChangeProtocolDefaultPort();
            }

            if (IsFtpsImplicitPossible())
            {
                _ui.IsImplicitOptionChecked = true;
            }
            else
            {
                _ui.IsExplicitOptionChecked = true;
            }
        }

        /// <summary>
        /// Credentials are copied only when the URL carries a user name, and the password is copied
        /// even when empty. Because the name is then non-empty, anonymous is turned off.
        /// </summary>
        private void ParseUserCredential(FtpUrlSplitResult splitResult)
        {
            if (NotEmpty(splitResult.Username))
            {
                _ui.UserName = splitResult.Username;
                _ui.Password = splitResult.Password;

                if (!AreCredentialsEmpty())
                {
                    _ui.IsAnonymous = false;
                }
            }
        }

        private static bool NotEmpty(string value)
        {
            return !IsEmpty(value);
        }

        private static bool IsEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Matching is case-insensitive through ToLower; any scheme other than ftps or sftp,
        /// including "ftp", maps to plain FTP.
        /// </summary>
        private static TransferProtocol ParseTransferProtocol(string protocol)
        {
            switch (protocol.ToLower())
            {
                case "ftps":
                    return TransferProtocol.Ftps;
                case "sftp":
                    return TransferProtocol.Sftp;
                default:
                    return TransferProtocol.Ftp;
            }
        }

        /// <summary>
        /// In-range port text is kept as written. Otherwise it falls back to the protocol default:
        /// "70000" with "sftp" gives "22", and "abc" with "ftp" parses to 0 and gives "21".
        /// </summary>
        private static string ParsePort(FtpUrlSplitResult splitResult)
        {
            int port;
            int.TryParse(splitResult.Port, out port);

            if (IsPortInValidRange(port))
            {
                return splitResult.Port;
            }
            if (ParseTransferProtocol(splitResult.Protocol) == TransferProtocol.Sftp)
            {
                return "22";
            }

            return "21";
        }

        /// <summary>
        /// Valid ports are 1 to 65535 inclusive.
        /// </summary>
        private static bool IsPortInValidRange(int port)
        {
            return port > 0 && port <= 65535;
        }

        private bool IsFtpsImplicitPossible()
        {
            return _ui.TransferProtocol == TransferProtocol.Ftps && _ui.Port == "990";
        }

        /// <summary>
        /// Called when the implicit option is selected. Only the explicit default 21 is swapped to
        /// 990; custom ports are left alone. UpdatePortForExplicitOption below does the reverse.
        /// </summary>
        internal void UpdatePortForImplicitOption()
        {
            if (_ui.IsImplicitOptionChecked && _ui.Port.Equals("21"))
            {
                _ui.Port = "990";
            }
        }

        internal void UpdatePortForExplicitOption()
        {
            if (_ui.IsExplicitOptionChecked && _ui.Port.Equals("990"))
            {
                _ui.Port = "21";
            }
        }

        /// <summary>
        /// Anonymous state is settled whatever the test outcome. Controls are updated only on
        /// success with new settings from the dialog.
        /// </summary>
        public void TestFtpConnectionClick()
        {
            if (!ValidateFtpSettings())
            {
                return;
            }
           

            TestFtpConnectionResult result = TestFtpConnection(BuildConnectionSettings());
            HandleAnonymousStatus(result);
            IFtpConnectionSettings newSetting = result.NewFtpConnectionSettings;
            if (result.IsConnectionSucessful && newSetting != null)
            {
                UpdateControlsWithNewFtpSetting(newSetting);
            }
        }

        /// <summary>
        /// A failed test after validation itself turned anonymous on unchecks it again. A success
        /// with new settings takes the anonymous flag from them. The flag is cleared every time, so
        /// the next validation sets it afresh.
        /// </summary>
        private void HandleAnonymousStatus(TestFtpConnectionResult result)
        {
            if (!_isAnonymousChosenByUser && !result.IsConnectionSucessful)
            {
                _ui.IsAnonymous = false;
            }

            if (result.IsConnectionSucessful && result.NewFtpConnectionSettings != null)
            {
                _ui.IsAnonymous = result.NewFtpConnectionSettings.UseAnonymousCredential;
            }

            _isAnonymousChosenByUser = false;
        }

        /// <summary>
        /// Copies the dialog's outcome before disposal; NewFtpConnectionSettings may be null, which
        /// callers check.
        /// </summary>
        private static TestFtpConnectionResult TestFtpConnection(IFtpConnectionSettings connectionSettings)
        {
            var result = new TestFtpConnectionResult();
            using (TestFtpConnectionForm frm = new TestFtpConnectionForm(connectionSettings, ComponentFactory.Instance))
            {
                frm.ShowDialog();
                result.IsConnectionSucessful = frm.IsConnectionSuccessful;
                result.NewFtpConnectionSettings = frm.NewConnectionSettings;
            }

            return result;
        }

        /// <summary>
        /// Only passive mode, protocol with its SSL mode, and the proxy type are taken from the
        /// tested settings; host, port and credentials are not copied.
        /// </summary>
        private void UpdateControlsWithNewFtpSetting(IFtpConnectionSettings newSetting)
        {
            _ui.IsPassiveMode = newSetting.Mode == FtpMode.Passive;
            SetTransferProtocol(newSetting);
            ConfirmChangeToDirectConnectionIfNeeded(newSetting.ProxySetting.ConnectionType);
        }

        /// <summary>
        /// Unlike the IFtpClientSettings overload, this leaves the visibility of the SSL buttons
        /// unchanged and sets both buttons from SslMode.
        /// </summary>
        private void SetTransferProtocol(IFtpConnectionSettings connectionSettings)
        {
            _ui.TransferProtocol = connectionSettings.Protocol;
            if (connectionSettings.Protocol != TransferProtocol.Ftps)
            {
                return;
            }

            _ui.IsExplicitOptionChecked = connectionSettings.SslMode == SslMode.Explicit;
            _ui.IsImplicitOptionChecked = connectionSettings.SslMode == SslMode.Implicit;
        }

        /// <summary>
        /// Nothing happens when the tested proxy type equals the stored one. When they differ and
        /// the user answers Yes, the type on the cloned settings is set to Automatic and passed to
        /// UpdateApplicationSettings; any other answer saves nothing.
        /// </summary>
        private static void ConfirmChangeToDirectConnectionIfNeeded(ProxyConnectionType connectionType)
        {
            IApplicationSettings appSettings = (IApplicationSettings)ApplicationSettingsManager.Instance.ApplicationSettings.Clone();
            IProxySettings proxySettings = appSettings.ProxySettings;

            bool connectionTypeChanged = connectionType != proxySettings.ConnectionType;
            if (!connectionTypeChanged)
            {
                return;
            }

            if (ChangeToDirectConnection() != CustomDialogResult.Yes)
            {
                return;
            }

            proxySettings.ConnectionType = ProxyConnectionType.Automatic;

            ApplicationSettingsManager.Instance.UpdateApplicationSettings(appSettings);
        }

        private static CustomDialogResult ChangeToDirectConnection()
        {
            string proxyFailed = Strings.ConnectionWithFtpAccountUsingProxyServerFailed;
            var directSucceeded = Strings.TheConnectionWasSuccessfulUsingDirectConnection;
            var updateQuestion = Strings.WouldYouLikeToUpdateTheConnectionTypeToDirectConnection;
            // The first sentence goes on its own line; the other two are joined by a space.
            string message = $"{proxyFailed}{Environment.NewLine}{directSucceeded} {updateQuestion}";

            using (CustomMessageBoxBase msgBox = new YesNoMsgBox(message,
                Strings.ConfirmDirectConnection,
                MessageBoxIcon.Question))
            {
                return msgBox.ShowDialog();
            }
        }
    }
}
