using AfmDatabaseLayer;

namespace FtpManagerLite.ConnectionProfileManager.FtpConnection
{
    partial class FtpConnectionSettingsControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel mainPanel;
        private DSUtilities.Controls.PortTextBox portTextbox;
        private System.Windows.Forms.Label ftpAddressLabel;
        private System.Windows.Forms.RadioButton implicitRadioButton;
        private System.Windows.Forms.RadioButton explicitRadioButton;
        private System.Windows.Forms.ComboBox ftpProtocolComboBox;
        private System.Windows.Forms.TextBox remotePathTextBox;
        private System.Windows.Forms.Label remotePathLabel;
        private System.Windows.Forms.CheckBox usePassiveModeCheckbox;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.CheckBox loginAsAnonymousLoginCheckBox;
        private System.Windows.Forms.TextBox userNameTextbox;
        private System.Windows.Forms.TextBox passwordTextbox;
        private System.Windows.Forms.Label userNameLabel;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.Button testFtpConnectionButton;
        private System.Windows.Forms.Label protocolLabel;
        private System.Windows.Forms.Label portLabel;
        private DSUtilities.Controls.ErrorProviderEx errorProvider;
        private System.Windows.Forms.Button SftpSettingsButton;
        private DSUtilities.Controls.BalloonToolTipTextBox ftpAddressTextBox;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            ApplicationSettingsManager.Instance.ApplicationSettingsUpdated -= OnApplicationSettingsUpdated;
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FtpConnectionSettingsControl));
            this.mainPanel = new System.Windows.Forms.Panel();
            this.ftpAddressTextBox = new DSUtilities.Controls.BalloonToolTipTextBox();
            this.SftpSettingsButton = new System.Windows.Forms.Button();
            this.portTextbox = new DSUtilities.Controls.PortTextBox();
            this.ftpAddressLabel = new System.Windows.Forms.Label();
            this.implicitRadioButton = new System.Windows.Forms.RadioButton();
            this.explicitRadioButton = new System.Windows.Forms.RadioButton();
            this.ftpProtocolComboBox = new System.Windows.Forms.ComboBox();
            this.remotePathTextBox = new System.Windows.Forms.TextBox();
            this.remotePathLabel = new System.Windows.Forms.Label();
            this.usePassiveModeCheckbox = new System.Windows.Forms.CheckBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.loginAsAnonymousLoginCheckBox = new System.Windows.Forms.CheckBox();
            this.userNameTextbox = new System.Windows.Forms.TextBox();
            this.passwordTextbox = new System.Windows.Forms.TextBox();
            this.userNameLabel = new System.Windows.Forms.Label();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.testFtpConnectionButton = new System.Windows.Forms.Button();
            this.protocolLabel = new System.Windows.Forms.Label();
            this.portLabel = new System.Windows.Forms.Label();
            this.errorProvider = new DSUtilities.Controls.ErrorProviderEx(this.components);
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.BackColor = System.Drawing.Color.Transparent;
            this.mainPanel.Controls.Add(this.ftpAddressTextBox);
            this.mainPanel.Controls.Add(this.SftpSettingsButton);
            this.mainPanel.Controls.Add(this.portTextbox);
            this.mainPanel.Controls.Add(this.ftpAddressLabel);
            this.mainPanel.Controls.Add(this.implicitRadioButton);
            this.mainPanel.Controls.Add(this.explicitRadioButton);
            this.mainPanel.Controls.Add(this.ftpProtocolComboBox);
            this.mainPanel.Controls.Add(this.remotePathTextBox);
            this.mainPanel.Controls.Add(this.remotePathLabel);
            this.mainPanel.Controls.Add(this.usePassiveModeCheckbox);
            this.mainPanel.Controls.Add(this.browseButton);
            this.mainPanel.Controls.Add(this.loginAsAnonymousLoginCheckBox);
            this.mainPanel.Controls.Add(this.userNameTextbox);
            this.mainPanel.Controls.Add(this.passwordTextbox);
            this.mainPanel.Controls.Add(this.userNameLabel);
            this.mainPanel.Controls.Add(this.passwordLabel);
            this.mainPanel.Controls.Add(this.testFtpConnectionButton);
            this.mainPanel.Controls.Add(this.protocolLabel);
            this.mainPanel.Controls.Add(this.portLabel);
            resources.ApplyResources(this.mainPanel, "mainPanel");
            this.mainPanel.Name = "mainPanel";
            // 
            // ftpAddressTextBox
            // 
            resources.ApplyResources(this.ftpAddressTextBox, "ftpAddressTextBox");
            this.ftpAddressTextBox.Name = "ftpAddressTextBox";
            this.ftpAddressTextBox.TextChanged += new System.EventHandler(this.OnFtpConnectionSettingsControl_ValueChanged);
            this.ftpAddressTextBox.Leave += new System.EventHandler(this.ftpAddressTextBox_Leave);
            // 
            // SftpSettingsButton
            // 
            resources.ApplyResources(this.SftpSettingsButton, "SftpSettingsButton");
            this.SftpSettingsButton.Name = "SftpSettingsButton";
            this.SftpSettingsButton.UseVisualStyleBackColor = true;
            this.SftpSettingsButton.Click += new System.EventHandler(this.ClickTryAfm);
            // 
            // portTextbox
            // 
            resources.ApplyResources(this.portTextbox, "portTextbox");
            this.portTextbox.Name = "portTextbox";
            this.portTextbox.TextChanged += new System.EventHandler(this.OnFtpConnectionSettingsControl_ValueChanged);
            // 
            // ftpAddressLabel
            // 
            resources.ApplyResources(this.ftpAddressLabel, "ftpAddressLabel");
            this.ftpAddressLabel.Name = "ftpAddressLabel";
            // 
            // implicitRadioButton
            // 
            resources.ApplyResources(this.implicitRadioButton, "implicitRadioButton");
            this.implicitRadioButton.Name = "implicitRadioButton";
            this.implicitRadioButton.UseVisualStyleBackColor = true;
            this.implicitRadioButton.CheckedChanged += new System.EventHandler(this.implicitRadioButton_CheckedChanged);
            // 
            // explicitRadioButton
            // 
            resources.ApplyResources(this.explicitRadioButton, "explicitRadioButton");
            this.explicitRadioButton.Checked = true;
            this.explicitRadioButton.Name = "explicitRadioButton";
            this.explicitRadioButton.TabStop = true;
            this.explicitRadioButton.UseVisualStyleBackColor = true;
            this.explicitRadioButton.CheckedChanged += new System.EventHandler(this.explicitRadioButton_CheckedChanged);
            // 
            // ftpProtocolComboBox
            // 
            resources.ApplyResources(this.ftpProtocolComboBox, "ftpProtocolComboBox");
            this.ftpProtocolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ftpProtocolComboBox.FormattingEnabled = true;
            this.ftpProtocolComboBox.Items.AddRange(new object[] {
            resources.GetString("ftpProtocolComboBox.Items"),
            resources.GetString("ftpProtocolComboBox.Items1"),
            resources.GetString("ftpProtocolComboBox.Items2")});
            this.ftpProtocolComboBox.Name = "ftpProtocolComboBox";
            this.ftpProtocolComboBox.SelectedIndexChanged += new System.EventHandler(this.FtpProtocolComboBox_SelectedIndexChanged);
            // 
            // remotePathTextBox
            // 
            resources.ApplyResources(this.remotePathTextBox, "remotePathTextBox");
            this.remotePathTextBox.Name = "remotePathTextBox";
            this.remotePathTextBox.Leave += new System.EventHandler(this.OnRemotePathTextBoxLeave);
            // 
            // remotePathLabel
            // 
            resources.ApplyResources(this.remotePathLabel, "remotePathLabel");
            this.remotePathLabel.Name = "remotePathLabel";
            // 
            // usePassiveModeCheckbox
            // 
            resources.ApplyResources(this.usePassiveModeCheckbox, "usePassiveModeCheckbox");
            this.usePassiveModeCheckbox.Checked = true;
            this.usePassiveModeCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.usePassiveModeCheckbox.Name = "usePassiveModeCheckbox";
            this.usePassiveModeCheckbox.UseVisualStyleBackColor = true;
            // 
            // browseButton
            // 
            resources.ApplyResources(this.browseButton, "browseButton");
            this.browseButton.Name = "browseButton";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.onBrowseClick);
            // 
            // loginAsAnonymousLoginCheckBox
            // 
            resources.ApplyResources(this.loginAsAnonymousLoginCheckBox, "loginAsAnonymousLoginCheckBox");
            this.loginAsAnonymousLoginCheckBox.Name = "loginAsAnonymousLoginCheckBox";
            this.loginAsAnonymousLoginCheckBox.UseVisualStyleBackColor = true;
            this.loginAsAnonymousLoginCheckBox.CheckedChanged += new System.EventHandler(this.loginAsAnonymousLoginCheckBox_CheckedChanged);
            // 
            // userNameTextbox
            // 
            resources.ApplyResources(this.userNameTextbox, "userNameTextbox");
            this.userNameTextbox.Name = "userNameTextbox";
            this.userNameTextbox.TextChanged += new System.EventHandler(this.OnFtpConnectionSettingsControl_ValueChanged);
            this.userNameTextbox.Leave += new System.EventHandler(this.UsernameTextbox_Leave);
            // 
            // passwordTextbox
            // 
            resources.ApplyResources(this.passwordTextbox, "passwordTextbox");
            this.passwordTextbox.Name = "passwordTextbox";
            this.passwordTextbox.TextChanged += new System.EventHandler(this.OnFtpConnectionSettingsControl_ValueChanged);
            // 
            // userNameLabel
            // 
            resources.ApplyResources(this.userNameLabel, "userNameLabel");
            this.userNameLabel.Name = "userNameLabel";
            // 
            // passwordLabel
            // 
            resources.ApplyResources(this.passwordLabel, "passwordLabel");
            this.passwordLabel.Name = "passwordLabel";
            // 
            // testFtpConnectionButton
            // 
            resources.ApplyResources(this.testFtpConnectionButton, "testFtpConnectionButton");
            this.testFtpConnectionButton.Name = "testFtpConnectionButton";
            this.testFtpConnectionButton.UseVisualStyleBackColor = true;
            this.testFtpConnectionButton.Click += new System.EventHandler(this.TestFtpConnectionButton_Click);
            // 
            // protocolLabel
            // 
            resources.ApplyResources(this.protocolLabel, "protocolLabel");
            this.protocolLabel.Name = "protocolLabel";
            // 
            // portLabel
            // 
            resources.ApplyResources(this.portLabel, "portLabel");
            this.portLabel.Name = "portLabel";
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // FtpConnectionSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.mainPanel);
            this.Name = "FtpConnectionSettingsControl";
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
