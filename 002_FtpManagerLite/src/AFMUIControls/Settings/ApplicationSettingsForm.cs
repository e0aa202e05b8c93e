/*
 * Fills the dialog's controls from a clone of the shared settings and returns another clone
 * carrying the control values. The constructor first runs InitializeComponent, which creates the
 * resource manager, the tab control and the OK and Cancel buttons. It then calls the virtual
 * AddPages to build and add the pages, and SelectTab to open the requested one. Page builders copy
 * values from the clone into controls, and GetUpdatedSettings copies them back, skipping any page
 * that was never built. Combo boxes map SelectedIndex straight to enum values, so item order and
 * enum order must agree.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using AfmDatabaseLayer;
using DSUtilities.Controls;
using DSUtilities.Controls.Themes;
using SettingsContract;

namespace AFMUIControls.Settings
{
    /// <summary>
    /// Options dialog over a copy of the program's settings: a general page (language, start and
    /// tray options, passwords, theme, server response timeout) and a proxy page. Subclasses
    /// choose the pages in AddPages; GetUpdatedSettings returns the edited copy.
    /// </summary>
    public class ApplicationSettingsForm : Form
    {
        /// <summary>
        /// Cloned once at construction and never written to. Page builders read their starting
        /// values from it, and GetUpdatedSettings clones it again, so repeated calls give separate
        /// objects.
        /// </summary>
        private readonly IApplicationSettings _settings;
        /// <summary>
        /// False hides the server response timeout label and box. The hidden box still holds the
        /// loaded value, so GetUpdatedSettings writes the same timeout back.
        /// </summary>
        private readonly bool _showDataTransferOptions;
        /// <summary>
        /// Set in InitializeComponent and read by every page builder and by GetItems, so those run
        /// only after InitializeComponent.
        /// </summary>
        private ComponentResourceManager _resources;

        #region Constructor

        public ApplicationSettingsForm(ApplicationSettingsTab settingsTabs, bool showHideDataTransferOptions)
        {
            // The dialog only reads the shared settings. Applying GetUpdatedSettings' result is
            // left to the caller, so Cancel needs no rollback.
            _settings = (IApplicationSettings)ApplicationSettingsManager.Instance.ApplicationSettings.Clone();
            _showDataTransferOptions = showHideDataTransferOptions;
            // Must come first: AddPages needs tabSettings and _resources, and SelectTab needs the
            // pages, which exist only after this call.
            InitializeComponent();
            AddPages();
            SelectTab(settingsTabs);
        }

        #endregion Constructor

        #region Pages

        /// <summary>
        /// Runs from the base constructor, so an override executes before the subclass's own
        /// constructor body and sees only fields set by initializers. An override that leaves out a
        /// page leaves its fields null.
        /// </summary>
        protected virtual void AddPages()
        {
            InitializeGeneralSettingsPage();
            InitializeProxySettingsPage();
        }

        private void SelectTab(ApplicationSettingsTab settingsTab)
        {
            // Application opens the general page and every other value opens the proxy page. If
            // that page was never built or added, nothing is selected here and the tab control
            // keeps its first page.
            TabPage tabPage = settingsTab == ApplicationSettingsTab.Application ? tabGeneral : tabProxy;
            if (tabPage != null && tabSettings.TabPages.Contains(tabPage))
            {
                tabSettings.SelectedTab = tabPage;
            }
        }

        /// <summary>
        /// Returns a copy of the settings with the values of the pages.
        /// </summary>
        public IApplicationSettings GetUpdatedSettings()
        {
            // A fresh clone on every call, so the settings of a page that was never built keep
            // their loaded values.
            var settings = (IApplicationSettings)_settings.Clone();
            if (tabGeneral != null)
            {
                // Index i becomes enum value i; this holds only for enums numbered 0 to n-1 in
                // item order.
                settings.Language = (ApplicationLanguage)cmbLanguage.SelectedIndex;
                settings.LaunchOnWindowsStart = chkLaunchOnWindowsStart.Checked;
                settings.OnLaunchMinimizeAppInSysTray = chkMinimizeOnLaunch.Checked;
                settings.OnCloseMinimizeAppInSysTray = chkMinimizeOnClose.Checked;
                settings.ShowPassword = chkShowPassword.Checked;
                settings.ApplicationTheme = (ControlsTheme)cmbTheme.SelectedIndex;
                // Kept between 1 and 3600 by the box's Minimum and Maximum.
                settings.GeneralConnectionSettings.ServerResponseTimeout = (int)nudServerResponseTimeout.Value;
            }
            if (tabProxy != null)
            {
                IProxySettings proxy = settings.ProxySettings;
                proxy.ConnectionType = (ProxyConnectionType)cmbProxyType.SelectedIndex;
                // GetText keeps a null host null when its box was left empty.
                proxy.Host = GetText(txtProxyHost, proxy.Host);
                // Mirrors the load side, which shows port 0 as an empty box. Empty text stores 0,
                // and other text is parsed with the invariant culture, e.g. "2121" gives 2121.
                proxy.Port = txtProxyPort.Text.Length == 0 ? 0 : int.Parse(txtProxyPort.Text, CultureInfo.InvariantCulture);
                proxy.AuthenticationRequired = chkProxyAuthentication.Checked;
                proxy.UserName = GetText(txtProxyUserName, proxy.UserName);
                proxy.Password = GetText(txtProxyPassword, proxy.Password);
            }
            return settings;
        }

        /// <summary>
        /// The box's text, or the original value when the box shows it unchanged (a missing value
        /// is shown as an empty box).
        /// </summary>
        private static string GetText(TextBox textBox, string original)
        {
            // Example: a null original shows as an empty box; left empty, "" equals null ?? "", so
            // null is returned rather than "". An original of "abc" with the box at "abd" returns
            // "abd".
            return textBox.Text == (original ?? string.Empty) ? original : textBox.Text;
        }

        /// <summary>
        /// Protected so an AddPages override can call it. Each call creates new controls and adds
        /// another page, so it belongs once per dialog, after InitializeComponent.
        /// </summary>
        protected void InitializeGeneralSettingsPage()
        {
            tabGeneral = new TabPage();
            lblLanguage = new Label();
            cmbLanguage = new ComboBox();
            chkLaunchOnWindowsStart = new CheckBox();
            chkMinimizeOnLaunch = new CheckBox();
            chkMinimizeOnClose = new CheckBox();
            chkShowPassword = new CheckBox();
            lblTheme = new Label();
            cmbTheme = new ComboBox();
            lblServerResponseTimeout = new Label();
            nudServerResponseTimeout = new NumericUpDown();
            // Layout and initialization stay suspended while the page is filled, and resume at the
            // end after the page is added.
            tabGeneral.SuspendLayout();
            ((ISupportInitialize)nudServerResponseTimeout).BeginInit();
            // 
            // tabGeneral
            // 
            tabGeneral.Controls.Add(lblLanguage);
            tabGeneral.Controls.Add(cmbLanguage);
            tabGeneral.Controls.Add(chkLaunchOnWindowsStart);
            tabGeneral.Controls.Add(chkMinimizeOnLaunch);
            tabGeneral.Controls.Add(chkMinimizeOnClose);
            tabGeneral.Controls.Add(chkShowPassword);
            tabGeneral.Controls.Add(lblTheme);
            tabGeneral.Controls.Add(cmbTheme);
            tabGeneral.Controls.Add(lblServerResponseTimeout);
            tabGeneral.Controls.Add(nudServerResponseTimeout);
            // Applies the properties stored under this name in the form's resources.
            _resources.ApplyResources(tabGeneral, "tabGeneral");
            tabGeneral.Name = "tabGeneral";
            tabGeneral.UseVisualStyleBackColor = true;
            // 
            // lblLanguage
            // 
            _resources.ApplyResources(lblLanguage, "lblLanguage");
            lblLanguage.Name = "lblLanguage";
            // 
            // cmbLanguage
            // 
            cmbLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            // One item per enum value, read by GetItems. The items must exist before SelectedIndex
            // is set, because the combo box rejects an index beyond its items.
            cmbLanguage.Items.AddRange(GetItems("cmbLanguage", Enum.GetValues(typeof(ApplicationLanguage)).Length));
            _resources.ApplyResources(cmbLanguage, "cmbLanguage");
            cmbLanguage.Name = "cmbLanguage";
            cmbLanguage.SelectedIndex = (int)_settings.Language;
            // 
            // chkLaunchOnWindowsStart
            // 
            _resources.ApplyResources(chkLaunchOnWindowsStart, "chkLaunchOnWindowsStart");
            chkLaunchOnWindowsStart.Name = "chkLaunchOnWindowsStart";
            chkLaunchOnWindowsStart.UseVisualStyleBackColor = true;
            chkLaunchOnWindowsStart.Checked = _settings.LaunchOnWindowsStart;
            // 
            // chkMinimizeOnLaunch
            // 
            _resources.ApplyResources(chkMinimizeOnLaunch, "chkMinimizeOnLaunch");
            chkMinimizeOnLaunch.Name = "chkMinimizeOnLaunch";
            chkMinimizeOnLaunch.UseVisualStyleBackColor = true;
            chkMinimizeOnLaunch.Checked = _settings.OnLaunchMinimizeAppInSysTray;
            // 
            // chkMinimizeOnClose
            // 
            _resources.ApplyResources(chkMinimizeOnClose, "chkMinimizeOnClose");
            chkMinimizeOnClose.Name = "chkMinimizeOnClose";
            chkMinimizeOnClose.UseVisualStyleBackColor = true;
            chkMinimizeOnClose.Checked = _settings.OnCloseMinimizeAppInSysTray;
            // 
            // chkShowPassword
            // 
            _resources.ApplyResources(chkShowPassword, "chkShowPassword");
            chkShowPassword.Name = "chkShowPassword";
            chkShowPassword.UseVisualStyleBackColor = true;
            chkShowPassword.Checked = _settings.ShowPassword;
            // 
            // lblTheme
            // 
            _resources.ApplyResources(lblTheme, "lblTheme");
            lblTheme.Name = "lblTheme";
            // 
            // cmbTheme
            // 
            cmbTheme.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbTheme.Items.AddRange(GetItems("cmbTheme", Enum.GetValues(typeof(ControlsTheme)).Length));
            _resources.ApplyResources(cmbTheme, "cmbTheme");
            cmbTheme.Name = "cmbTheme";
            cmbTheme.SelectedIndex = (int)_settings.ApplicationTheme;
            // 
            // lblServerResponseTimeout
            // 
            _resources.ApplyResources(lblServerResponseTimeout, "lblServerResponseTimeout");
            lblServerResponseTimeout.Name = "lblServerResponseTimeout";
            lblServerResponseTimeout.Visible = _showDataTransferOptions;
            // 
            // nudServerResponseTimeout
            // 
            _resources.ApplyResources(nudServerResponseTimeout, "nudServerResponseTimeout");
            // Maximum and Minimum come before Value because NumericUpDown throws when Value is
            // outside them. With the default maximum of 100, a stored 600 would fail if Value were
            // set first.
            nudServerResponseTimeout.Maximum = 3600;
            nudServerResponseTimeout.Minimum = 1;
            nudServerResponseTimeout.Name = "nudServerResponseTimeout";
            nudServerResponseTimeout.Value = _settings.GeneralConnectionSettings.ServerResponseTimeout;
            nudServerResponseTimeout.Visible = _showDataTransferOptions;

            // Added only once its controls hold their values.
            tabSettings.TabPages.Add(tabGeneral);
            ((ISupportInitialize)nudServerResponseTimeout).EndInit();
            tabGeneral.ResumeLayout(false);
            tabGeneral.PerformLayout();
        }

        protected void InitializeProxySettingsPage()
        {
            tabProxy = new TabPage();
            lblProxyType = new Label();
            cmbProxyType = new ComboBox();
            lblProxyHost = new Label();
            txtProxyHost = new TextBox();
            lblProxyPort = new Label();
            txtProxyPort = new PortTextBox();
            chkProxyAuthentication = new CheckBox();
            lblProxyUserName = new Label();
            txtProxyUserName = new TextBox();
            lblProxyPassword = new Label();
            txtProxyPassword = new TextBox();
            tabProxy.SuspendLayout();
            // 
            // tabProxy
            // 
            tabProxy.Controls.Add(lblProxyType);
            tabProxy.Controls.Add(cmbProxyType);
            tabProxy.Controls.Add(lblProxyHost);
            tabProxy.Controls.Add(txtProxyHost);
            tabProxy.Controls.Add(lblProxyPort);
            tabProxy.Controls.Add(txtProxyPort);
            tabProxy.Controls.Add(chkProxyAuthentication);
            tabProxy.Controls.Add(lblProxyUserName);
            tabProxy.Controls.Add(txtProxyUserName);
            tabProxy.Controls.Add(lblProxyPassword);
            tabProxy.Controls.Add(txtProxyPassword);
            _resources.ApplyResources(tabProxy, "tabProxy");
            tabProxy.Name = "tabProxy";
            tabProxy.UseVisualStyleBackColor = true;
            // 
            // lblProxyType
            // 
            _resources.ApplyResources(lblProxyType, "lblProxyType");
            lblProxyType.Name = "lblProxyType";
            // 
            // cmbProxyType
            // 
            cmbProxyType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbProxyType.Items.AddRange(GetItems("cmbProxyType", Enum.GetValues(typeof(ProxyConnectionType)).Length));
            _resources.ApplyResources(cmbProxyType, "cmbProxyType");
            cmbProxyType.Name = "cmbProxyType";
            cmbProxyType.SelectedIndex = (int)_settings.ProxySettings.ConnectionType;
            // Handlers are attached after the initial SelectedIndex and Checked are set, so
            // loading raises no change event. The UpdateProxyControls call at the end sets the
            // first enabled states.
            cmbProxyType.SelectedIndexChanged += OnProxySettingChanged;
            // 
            // lblProxyHost
            // 
            _resources.ApplyResources(lblProxyHost, "lblProxyHost");
            lblProxyHost.Name = "lblProxyHost";
            // 
            // txtProxyHost
            // 
            _resources.ApplyResources(txtProxyHost, "txtProxyHost");
            txtProxyHost.Name = "txtProxyHost";
            txtProxyHost.Text = _settings.ProxySettings.Host;
            // 
            // lblProxyPort
            // 
            _resources.ApplyResources(lblProxyPort, "lblProxyPort");
            lblProxyPort.Name = "lblProxyPort";
            // 
            // txtProxyPort
            // 
            _resources.ApplyResources(txtProxyPort, "txtProxyPort");
            txtProxyPort.Name = "txtProxyPort";
            // Port 0 is shown as an empty box.
            txtProxyPort.Text = _settings.ProxySettings.Port == 0 ? string.Empty : _settings.ProxySettings.Port.ToString(CultureInfo.InvariantCulture);
            // 
            // chkProxyAuthentication
            // 
            _resources.ApplyResources(chkProxyAuthentication, "chkProxyAuthentication");
            chkProxyAuthentication.Name = "chkProxyAuthentication";
            chkProxyAuthentication.UseVisualStyleBackColor = true;
            chkProxyAuthentication.Checked = _settings.ProxySettings.AuthenticationRequired;
            chkProxyAuthentication.CheckedChanged += OnProxySettingChanged;
            // 
            // lblProxyUserName
            // 
            _resources.ApplyResources(lblProxyUserName, "lblProxyUserName");
            lblProxyUserName.Name = "lblProxyUserName";
            // 
            // txtProxyUserName
            // 
            _resources.ApplyResources(txtProxyUserName, "txtProxyUserName");
            txtProxyUserName.Name = "txtProxyUserName";
            txtProxyUserName.Text = _settings.ProxySettings.UserName;
            // 
            // lblProxyPassword
            // 
            _resources.ApplyResources(lblProxyPassword, "lblProxyPassword");
            lblProxyPassword.Name = "lblProxyPassword";
            // 
            // txtProxyPassword
            // 
            _resources.ApplyResources(txtProxyPassword, "txtProxyPassword");
            txtProxyPassword.Name = "txtProxyPassword";
            txtProxyPassword.Text = _settings.ProxySettings.Password;
            txtProxyPassword.UseSystemPasswordChar = true;

            tabSettings.TabPages.Add(tabProxy);
            tabProxy.ResumeLayout(false);
            tabProxy.PerformLayout();
            // Runs last because it reads the type and authentication controls and sets the enabled
            // state of controls that must all exist by now.
            UpdateProxyControls();
        }

        private object[] GetItems(string comboBoxName, int count)
        {
            var items = new object[count];
            for (int i = 0; i < count; i++)
            {
                // Key pattern: index 0 is "<name>.Items" and later indexes append the number, e.g.
                // "cmbTheme.Items", "cmbTheme.Items1", "cmbTheme.Items2".
                items[i] = _resources.GetString(comboBoxName + ".Items" + (i == 0 ? string.Empty : i.ToString(CultureInfo.InvariantCulture)));
            }
            return items;
        }

        #endregion Pages

        #region Event handlers

        /// <summary>
        /// Shared by the proxy type combo box and the authentication check box.
        /// </summary>
        private void OnProxySettingChanged(object sender, EventArgs e)
        {
            UpdateProxyControls();
        }

        /// <summary>
        /// The server fields apply only to a proxy server, the credentials only when it asks for them.
        /// </summary>
        private void UpdateProxyControls()
        {
            var connectionType = (ProxyConnectionType)cmbProxyType.SelectedIndex;
            // Example: Automatic or BypassProxy disables host, port, authentication and
            // credentials. Any other type enables the first three, and the credentials only while
            // authentication is checked. Disabled boxes keep their text, and GetUpdatedSettings
            // still saves it.
            bool isProxyServer = connectionType != ProxyConnectionType.Automatic && connectionType != ProxyConnectionType.BypassProxy;
            txtProxyHost.Enabled = txtProxyPort.Enabled = chkProxyAuthentication.Enabled = isProxyServer;
            txtProxyUserName.Enabled = txtProxyPassword.Enabled = isProxyServer && chkProxyAuthentication.Checked;
        }

        #endregion Event handlers

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds only the frame: the resource manager, the empty tab control and the two buttons,
        /// whose DialogResult closes the dialog with that result. AcceptButton and CancelButton
        /// bind them to Enter and Escape.
        /// </summary>
        private void InitializeComponent()
        {
            _resources = new ComponentResourceManager(typeof(ApplicationSettingsForm));
            tabSettings = new TabControl();
            btnOk = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // tabSettings
            // 
            _resources.ApplyResources(tabSettings, "tabSettings");
            tabSettings.Name = "tabSettings";
            // 
            // btnOk
            // 
            _resources.ApplyResources(btnOk, "btnOk");
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Name = "btnOk";
            btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            _resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // ApplicationSettingsForm
            // 
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            _resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tabSettings);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ApplicationSettingsForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        #region Private variables

        private TabControl tabSettings;
        private Button btnOk;
        private Button btnCancel;
        /// <summary>
        /// Page fields stay null until their builder runs; SelectTab and GetUpdatedSettings test
        /// tabGeneral and tabProxy for that.
        /// </summary>
        private TabPage tabGeneral;
        private Label lblLanguage;
        private ComboBox cmbLanguage;
        private CheckBox chkLaunchOnWindowsStart;
        private CheckBox chkMinimizeOnLaunch;
        private CheckBox chkMinimizeOnClose;
        private CheckBox chkShowPassword;
        private Label lblTheme;
        private ComboBox cmbTheme;
        private Label lblServerResponseTimeout;
        private NumericUpDown nudServerResponseTimeout;
        private TabPage tabProxy;
        private Label lblProxyType;
        private ComboBox cmbProxyType;
        private Label lblProxyHost;
        private TextBox txtProxyHost;
        private Label lblProxyPort;
        private PortTextBox txtProxyPort;
        private CheckBox chkProxyAuthentication;
        private Label lblProxyUserName;
        private TextBox txtProxyUserName;
        private Label lblProxyPassword;
        private TextBox txtProxyPassword;

        #endregion Private variables
    }
}
