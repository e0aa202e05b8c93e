using System;
using System.Windows.Forms;
using DSUtilities;
using FtpTransferCore.ClientSettings;
using System.Text;
using FtpManagerLite.Properties;
using System.Text.RegularExpressions;
using DSUtilities.Controls;
using FtpTransferCore.FtpComponentContract.Enums;
using AfmDatabaseLayer;

namespace FtpManagerLite.ConnectionProfileManager.FtpConnection
{
    /// <summary>
    /// Control that handles ftp connection settings
    /// </summary>
    public sealed partial class FtpConnectionSettingsControl : UserControl, IFtpConnectionSettingsControl
    {
        #region Private Members

        private string previousFtpAddress;
        private readonly FtpConnectionSettingsControlLogic ftpConnectionSettingsControlLogic;

        #endregion Private Members

        #region Public Properties

        /// <summary>
        /// Gets or sets Ftp address in the control
        /// </summary>
        public string FtpAddress
        {
            get
            {
                return ftpAddressTextBox.Text;
            }
            set
            {
                ftpAddressTextBox.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets Ftp address label text
        /// </summary>
        public string FtpAddressLabelText
        {
            get
            {
                return ftpAddressLabel.Text;
            }
            set
            {
                ftpAddressLabel.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets user name in Ftp address field
        /// </summary>
        public string UserName
        {
            get
            {
                return userNameTextbox.Text;
            }
            set
            {
                userNameTextbox.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets user name label text
        /// </summary>
        public string UserNameLabelText
        {
            get
            {
                return userNameLabel.Text;
            }
            set
            {
                userNameLabel.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets password in Ftp address field
        /// </summary>
        public string Password
        {
            get
            {
                return passwordTextbox.Text;
            }
            set
            {
                passwordTextbox.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets password label text
        /// </summary>
        public string PasswordLabelText
        {
            get
            {
                return passwordLabel.Text;
            }
            set
            {
                passwordLabel.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets if the guest login is enabled
        /// </summary>
        public bool IsAnonymous
        {
            get
            {
                return loginAsAnonymousLoginCheckBox.Checked;
            }
            set
            {
                loginAsAnonymousLoginCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets if the username field is enabled
        /// </summary>
        public bool IsUserNameFieldEnabled
        {
            get
            {
                return userNameTextbox.Enabled;
            }
            set
            {
                userNameTextbox.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets if the password field is enabled
        /// </summary>
        public bool IsPasswordFieldEnabled
        {
            get
            {
                return passwordTextbox.Enabled;
            }
            set
            {
                passwordTextbox.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets Transfer protocol from control
        /// </summary>
        public TransferProtocol TransferProtocol
        {
            get
            {
                return GetTransferProtocol();
            }
            set
            {
                SetFtpProtocol(value);
            }
        }

        /// <summary>
        /// Gets or sets if the visibility of explicit option radio button
        /// </summary>
        public bool IsExplicitOptionVisible
        {
            get
            {
                return explicitRadioButton.Visible;
            }
            set
            {
                explicitRadioButton.Visible = value;
            }
        }

        /// <summary>
        /// Gets or sets if the visibility of implicit option radio button
        /// </summary>
        public bool IsImplicitOptionVisible
        {
            get
            {
                return implicitRadioButton.Visible;
            }
            set
            {
                implicitRadioButton.Visible = value;
            }
        }

        /// <summary>
        /// Gets or sets if the explicit option radio button is checked
        /// </summary>
        public bool IsExplicitOptionChecked
        {
            get
            {
                return explicitRadioButton.Checked;
            }
            set
            {
                explicitRadioButton.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets if the implicit option radio button is checked
        /// </summary>
        public bool IsImplicitOptionChecked
        {
            get
            {
                return implicitRadioButton.Checked;
            }
            set
            {
                implicitRadioButton.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets Port text in the control
        /// </summary>
        public string Port
        {
            get
            {
                return portTextbox.Text;
            }
            set
            {
                portTextbox.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets port label text
        /// </summary>
        public string PortLabelText
        {
            get
            {
                return portLabel.Text;
            }
            set
            {
                portLabel.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets Test Ftp connection button text
        /// </summary>
        public string TestFtpConnectionButtonText
        {
            get
            {
                return testFtpConnectionButton.Text;
            }
            set
            {
                testFtpConnectionButton.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets SFTP connection settings button text
        /// </summary>
        public string SftpSettingsButtonText
        {
            get
            {
                return SftpSettingsButton.Text;
            }
            set
            {
                SftpSettingsButton.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets if the passive mode checkbox is checked or not
        /// </summary>
        public bool IsPassiveMode
        {
            get
            {
                return usePassiveModeCheckbox.Checked;
            }
            set
            {
                usePassiveModeCheckbox.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets Use passive mode checkbox text
        /// </summary>
        public string UsePassiveModeCheckboxText
        {
            get
            {
                return usePassiveModeCheckbox.Text;
            }
            set
            {
                usePassiveModeCheckbox.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the text for Browse button
        /// </summary>
        public string BrowseButtonText
        {
            get
            {
                return browseButton.Text;
            }
            set
            {
                browseButton.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the remote folder address text
        /// </summary>
        public string RemoteFolderPath
        {
            get { return remotePathTextBox.Text; }
            set { remotePathTextBox.Text = value; }
        }

        public bool UseSystemPasswordFormat
        {
            get { return passwordTextbox.UseSystemPasswordChar; }
            set { passwordTextbox.UseSystemPasswordChar = value; }
        }
        
        public int FtpProtocolSelectedIndex
        {
            get { return ftpProtocolComboBox.SelectedIndex; }
            set { ftpProtocolComboBox.SelectedIndex = value; }
        }

        /// <summary>
        /// Builds a new settings object on each read; nothing is cached. A blank or whitespace-only
        /// remote path is reported as the root "/".
        /// </summary>
        public IClientSettings FolderSettings
        {
            get
            {
                FtpClientSettings folderSettings = new FtpClientSettings();
                folderSettings.FtpConnectionSettings = ftpConnectionSettingsControlLogic.BuildConnectionSettings();
                folderSettings.CurrentWorkingDirectory = String.IsNullOrWhiteSpace(RemoteFolderPath) ? "/" : RemoteFolderPath;
                return folderSettings;
            }
        }

        /// <summary>
        /// Gets the previous Ftp address before editing
        /// </summary>
        public string PreviousFtpAddress
        {
            get
            {
                return previousFtpAddress;
            }
        }

        /// <summary>
        /// Sets if the SFTP settings button is visible or not
        /// </summary>
        public bool IsSftpSettingsBtnVisible
        {
            set
            {
                SftpSettingsButton.Visible = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public FtpConnectionSettingsControl()
        {
            previousFtpAddress = String.Empty;

            InitializeComponent();
            this.ftpConnectionSettingsControlLogic = new FtpConnectionSettingsControlLogic(this, new FtpUrlSplitter());
        }

        /// <summary>
        /// Keeps password masking in step with the global show-password setting: passwords are
        /// masked when ShowPassword is off.
        /// </summary>
        private void OnApplicationSettingsUpdated(object sender, EventArgs e)
        {
            IApplicationSettings applicationSettings = ApplicationSettingsManager.Instance.ApplicationSettings;
            UseSystemPasswordFormat = !applicationSettings.ShowPassword;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the ftp connection settings control
        /// with default data based on profile
        /// </summary>
        /// <param name="folderSettings">IFolderSettings object</param>
        public void Initialize(IClientSettings folderSettings)
        {
            ftpConnectionSettingsControlLogic.Initialize(folderSettings as IFtpClientSettings, ApplicationSettingsManager.Instance.ApplicationSettings.ShowPassword);
            // This captures the address after the logic has filled the fields. A later leave with
            // the same text then does not trigger OnFtpAddressLeave.
            previousFtpAddress = ftpAddressTextBox.Text;
        }

        /// <summary>
        /// Validates the Ftp connection settings
        /// </summary>
        /// <returns>True, if the settings are valid. Otherwise, false</returns>
        public bool Validate()
        {
            // The trimmed text is written back to the box before the logic validates, so
            // validation and later reads both see the trimmed address.
            ftpAddressTextBox.Text = ftpAddressTextBox.Text.Trim();
            return ftpConnectionSettingsControlLogic.ValidateFtpSettings();            
        }

        /// <summary>
        /// Sets the text box settings with default values
        /// </summary>
        public void Init()
        {
            SubscribeToApplicationSettingsUpdated();
            ftpConnectionSettingsControlLogic.IsShowPasswordChecked = ApplicationSettingsManager.Instance.ApplicationSettings.ShowPassword;
            ftpConnectionSettingsControlLogic.SetDefaults();
        }

        private void SubscribeToApplicationSettingsUpdated()
        {
            ApplicationSettingsManager.Instance.ApplicationSettingsUpdated += this.OnApplicationSettingsUpdated;
        }

        /// <summary>
        /// Sets error provider to Ftp address textbox
        /// </summary>
        /// <param name="errorMessage">Error Message</param>
        public void SetErrorProviderToFtpAddress(string errorMessage)
        {
            ClearErrorProvider();
            SetErrorProvider(ftpAddressTextBox, errorMessage);
        }

        /// <summary>
        /// Sets error provider to Username textbox
        /// </summary>
        /// <param name="errorMessage">Error Message</param>
        public void SetErrorProviderToUserName(string errorMessage)
        {
            ClearErrorProvider();
            SetErrorProvider(userNameTextbox, errorMessage);
        }

        /// <summary>
        /// Sets error provider to port textbox
        /// </summary>
        /// <param name="errorMessage">Error Message</param>
        public void SetErrorProviderToPort(string errorMessage)
        {
            ClearErrorProvider();
            SetErrorProvider(portTextbox, errorMessage);
        }

        /// <summary>
        /// Sets error provider to password textbox
        /// </summary>
        /// <param name="errorMessage">Error Message</param>
        public void SetErrorProviderToPassword(string errorMessage)
        {
            ClearErrorProvider();
            SetErrorProvider(passwordTextbox, errorMessage);
        }

        /// <summary>
        /// Gets if the FTP address is a valid IP address or domain name
        /// </summary>
        /// <returns>True, if the FTP address is a valid IP address or domain name. Otherwise, false</returns>
        public bool IsValidIpAddressOrDomainName()
        {
            return RegularExpressionValidator.IsIPAddressOrDomainNameValid(ftpAddressTextBox.Text);
        }

        /// <summary>
        /// Clears the error provider
        /// </summary>
        public void ClearErrorProvider()
        {
            errorProvider.Clear();
        }

        /// <summary>
        /// Selects the Ftp address text box
        /// </summary>
        public void FocusFtpAddress()
        {
            ftpAddressTextBox.Focus();
        }        

        #endregion

        #region Private methods

        /// <summary>
        /// Combo box indexes 0, 1 and 2 map to Ftp, Ftps and Sftp. They must match the order of the
        /// three items added in InitializeComponent and the mapping in GetTransferProtocol. Any
        /// other enum value leaves the selection unchanged.
        /// </summary>
        private void SetFtpProtocol(TransferProtocol ftpProtocol)
        {
            switch (ftpProtocol)
            {
                case TransferProtocol.Ftp:
                    ftpProtocolComboBox.SelectedIndex = 0;
                    break;
                case TransferProtocol.Ftps:
                    ftpProtocolComboBox.SelectedIndex = 1;
                    break;
                case TransferProtocol.Sftp:
                    ftpProtocolComboBox.SelectedIndex = 2;
                    break;
            }
        }

        /// <summary>
        /// An index of -1 (nothing selected) or any index outside 0 to 2 falls back to Ftp, so this
        /// getter never fails.
        /// </summary>
        private TransferProtocol GetTransferProtocol()
        {
            switch (ftpProtocolComboBox.SelectedIndex)
            {
                case 0:
                    return TransferProtocol.Ftp;
                case 1:
                    return TransferProtocol.Ftps;
                case 2:
                    return TransferProtocol.Sftp;
                default:
                    return TransferProtocol.Ftp;
            }
        }

        /// <summary>
        /// Shows the error next to the control and moves focus there so the user lands on the
        /// invalid field.
        /// </summary>
        private void SetErrorProvider(Control control, string errorMessage)
        {
            errorProvider.SetError(control, errorMessage);
            control.Focus();
        }

        /// <summary>
        /// The user name error is removed before the logic reacts, because the anonymous toggle may
        /// change or disable that field.
        /// </summary>
        private void loginAsAnonymousLoginCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ClearErrorProviderWhenControlTextChanged(userNameTextbox);
            ftpConnectionSettingsControlLogic.AnonymousCheckedChanged();
        }

        private void ClearErrorProviderWhenControlTextChanged(Control control)
        {
            errorProvider.RemoveError(control);
        }

        private void FtpProtocolComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ftpConnectionSettingsControlLogic.FtpProtocolSelectionChanged();
        }

        /// <summary>
        /// Event fired when the error providers should be cleared
        /// </summary>
        public event EventHandler<EventArgs> ClearErrorProvidersRequested;

        /// <summary>
        /// Sibling controls are asked to clear their errors first. Focus then moves to the button
        /// so that any pending Leave handlers, such as address trimming, run before the test uses
        /// the field values.
        /// </summary>
        private void TestFtpConnectionButton_Click(object sender, EventArgs e)
        {
            RaiseClearErrorProvidersEvent();
            testFtpConnectionButton.Focus();
            ftpConnectionSettingsControlLogic.TestFtpConnectionClick();
        }

        private void RaiseClearErrorProvidersEvent()
        {
            if (ClearErrorProvidersRequested != null)
            {
                ClearErrorProvidersRequested(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Follows the same order as the test button: clear errors, move focus to trigger Leave
        /// handling, then browse.
        /// </summary>
        private void onBrowseClick(object sender, EventArgs e)
        {
            RaiseClearErrorProvidersEvent();
            browseButton.Focus();
            ftpConnectionSettingsControlLogic.BrowseClick();
        }

        private void explicitRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            ftpConnectionSettingsControlLogic.UpdatePortForExplicitOption();
        }

        private void implicitRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            ftpConnectionSettingsControlLogic.UpdatePortForImplicitOption();
        }

        /// <summary>
        /// The address is trimmed before it is compared, so changes made only to whitespace do not
        /// count as an edit. The logic's leave handler runs only when the trimmed text differs from
        /// previousFtpAddress. That value is set by Initialize and StoreFtpAddress, not by each
        /// leave.
        /// </summary>
        private void ftpAddressTextBox_Leave(object sender, EventArgs e)
        {
            ftpAddressTextBox.Text = ftpAddressTextBox.Text.Trim();

            if (previousFtpAddress.Equals(ftpAddressTextBox.Text))
            {
                return;
            }

            ftpConnectionSettingsControlLogic.OnFtpAddressLeave();
        }

        /// <summary>
        /// Method that stores the FTP Address from UI not on load but only by on leave
        /// </summary>
        public void StoreFtpAddress()
        {
            previousFtpAddress = ftpAddressTextBox.Text.Trim();
        }        

        /// <summary>
        /// Wired to TextChanged on the address, port, user name and password boxes. Editing a field
        /// removes only that field's error.
        /// </summary>
        private void OnFtpConnectionSettingsControl_ValueChanged(object sender, EventArgs e)
        {
            ClearErrorProviderWhenControlTextChanged(sender as Control);
        }

        #endregion

        #region Private Event Members

        /// <summary>
        /// Event fired when the Ftp settings are changed by the user
        /// </summary>
        public event EventHandler<EventArgs> SettingsChanged;

        /// <summary>
        /// Raises the settings changed event
        /// </summary>
        public void RaiseSettingsChangedEvent()
        {
            if (SettingsChanged != null)
            {
                SettingsChanged(this, EventArgs.Empty);
            }
        }

        #endregion
        
        /// <summary>
        /// Wired to the secure-shell settings button. It shows the upgrade dialog modally and
        /// disposes it on close.
        /// </summary>
        private void ClickTryAfm(object sender, EventArgs e)
        {
            using (TryAfmForm tryAfmForm = new TryAfmForm())
            {
                tryAfmForm.ShowDialog();
            }
        }

        /// <summary>
        /// Trims the user name when focus leaves the box, so leading and trailing spaces are not
        /// stored.
        /// </summary>
        private void UsernameTextbox_Leave(object sender, EventArgs e)
        {
            userNameTextbox.Text = userNameTextbox.Text.Trim();
        }

        /// <summary>
        /// Normalizes the remote path when focus leaves the box. It adds a leading '/', strips
        /// trailing '/' and '\', cleans each segment and collapses repeated separators. An empty or
        /// all-slash entry always ends up as "/". For example, "docs//in/" becomes "/docs/in", and
        /// "" becomes "/" because the prefixed "/" is trimmed to empty.
        /// </summary>
        private void OnRemotePathTextBoxLeave(object sender, EventArgs e)
        {
            if (!RemoteFolderPath.StartsWith("/"))
            {
                RemoteFolderPath = "/" + RemoteFolderPath;
            }
            // This runs after the leading '/' is added. For an input of "/" alone, that leaves an
            // empty string, which the check below turns back into "/".
            RemoteFolderPath = RemoteFolderPath.TrimEnd(new char[] { '/', '\\' });
            string replacedString = CleanPathSegments(RemoteFolderPath, '/');          
            // The empty check comes before the collapse, so an empty path after segment cleanup
            // still yields the root "/".
            RemoteFolderPath = string.IsNullOrWhiteSpace(replacedString) ? "/" : ReplaceDoubleSlashWithSingle(replacedString); 
        }

        /// <summary>
        /// Rebuilds the path one '/'-separated segment at a time, dropping trailing dots and
        /// surrounding spaces from each segment. The trailing '/' left after the last segment is
        /// trimmed away. For example, "/a. / b.. /c" becomes "/a/b/c". A segment made only of dots
        /// or spaces becomes empty, which leaves a doubled slash that ReplaceDoubleSlashWithSingle
        /// later collapses.
        /// </summary>
        private static string CleanPathSegments(string path, char delimiter)
        {
            StringBuilder builder = new StringBuilder();
            foreach (var element in path.Split(delimiter))
            {
                builder.Append(element.TrimEnd(new char[] { '.' }).Trim());
                builder.Append(delimiter);
            }
            return builder.ToString().TrimEnd(delimiter);
        }

        /// <summary>
        /// Runs of two or more backslashes become a single '/'. Runs of two or more forward slashes
        /// are then collapsed to one. A lone backslash is left as it is. For example, "a\\\\b//c"
        /// becomes "a/b/c".
        /// </summary>
        private static string ReplaceDoubleSlashWithSingle(string input)
        {
            string result = Regex.Replace(input, @"\\{2,}", "/");
            return Regex.Replace(result, @"/{2,}", "/"); 
        }

        /// <summary>
        /// These explicit interface members forward to the UserControl members of the same name,
        /// which lets the logic drive the control through IFtpConnectionSettingsControl.
        /// </summary>
        bool IFtpConnectionSettingsControl.Enabled
        {
            get { return this.Enabled; }
            set { this.Enabled = value; }
        }

        void IFtpConnectionSettingsControl.SendToBack()
        {
            this.SendToBack();
        }

        void IFtpConnectionSettingsControl.BringToFront()
        {
            this.BringToFront();
        }
    }
}
