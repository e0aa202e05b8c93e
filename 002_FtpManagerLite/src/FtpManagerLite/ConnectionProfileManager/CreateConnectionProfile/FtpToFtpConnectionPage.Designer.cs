using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FtpManagerLite.ConnectionProfileManager.FtpConnection;
using FtpManagerLite.Properties;
using FtpManagerLite.StringResources;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    public sealed partial class FtpToFtpConnectionPage
    {
        private IContainer _components;
        private Label _labelSource;
        private Label _labelDestination;
        private PictureBox _pictureSource;
        private PictureBox _pictureDestination;
        private DSUtilities.Controls.GroupLine _groupLineSplitter;
        private FtpConnectionSettingsControl _sourceControl;
        private FtpConnectionSettingsControl _destinationControl;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _components != null)
            {
                _components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FtpToFtpConnectionPage));
            this._labelSource = new Label();
            this._labelDestination = new Label();
            this._pictureSource = new PictureBox();
            this._pictureDestination = new PictureBox();
            this._groupLineSplitter = new DSUtilities.Controls.GroupLine();
            this._sourceControl = new FtpConnectionSettingsControl();
            this._destinationControl = new FtpConnectionSettingsControl();
            ((System.ComponentModel.ISupportInitialize)(this._pictureSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictureDestination)).BeginInit();
            this.SuspendLayout();
            // 
            // _labelSource
            // 
            resources.ApplyResources(this._labelSource, "_labelSource");
            this._labelSource.Name = "_labelSource";
            // 
            // _labelDestination
            // 
            resources.ApplyResources(this._labelDestination, "_labelDestination");
            this._labelDestination.Name = "_labelDestination";
            // 
            // _pictureSource
            // 
            this._pictureSource.Image = global::FtpManagerLite.Properties.Resources.FTPServerMachine_32x32;
            resources.ApplyResources(this._pictureSource, "_pictureSource");
            this._pictureSource.Name = "_pictureSource";
            this._pictureSource.TabStop = false;
            // 
            // _pictureDestination
            // 
            this._pictureDestination.Image = global::FtpManagerLite.Properties.Resources.FTPServerMachine_32x32;
            resources.ApplyResources(this._pictureDestination, "_pictureDestination");
            this._pictureDestination.Name = "_pictureDestination";
            this._pictureDestination.TabStop = false;
            // 
            // _groupLineSplitter
            // 
            this._groupLineSplitter.CustomXmlPath = null;
            resources.ApplyResources(this._groupLineSplitter, "_groupLineSeparator");
            this._groupLineSplitter.LineColor = SystemColors.ControlDark;
            this._groupLineSplitter.Name = "_groupLineSeparator";
            this._groupLineSplitter.SelectedTheme = DSUtilities.Controls.Themes.ControlsTheme.Standard;
            // 
            // _sourceControl
            // 
            this._sourceControl.BackColor = Color.Transparent;
            this._sourceControl.BrowseButtonText = Strings.Browse2;
            this._sourceControl.FtpProtocolSelectedIndex = 0;
            this._sourceControl.IsAnonymous = false;
            this._sourceControl.IsExplicitOptionChecked = true;
            this._sourceControl.IsExplicitOptionVisible = false;
            this._sourceControl.IsImplicitOptionChecked = false;
            this._sourceControl.IsImplicitOptionVisible = false;
            this._sourceControl.IsPassiveMode = true;
            this._sourceControl.IsPasswordFieldEnabled = true;
            this._sourceControl.IsUserNameFieldEnabled = true;
            resources.ApplyResources(this._sourceControl, "_sourceControl");
            this._sourceControl.Name = "_sourceControl";
            this._sourceControl.Port = "22";
            this._sourceControl.TransferProtocol = FtpTransferCore.FtpComponentContract.Enums.TransferProtocol.Ftp;
            this._sourceControl.UseSystemPasswordFormat = false;
            this._sourceControl.ClearErrorProvidersRequested += new EventHandler<EventArgs>(this.StepControl_ClearErrorProvidersRequested);
            // 
            // _destinationControl
            // 
            this._destinationControl.BackColor = Color.Transparent;
            this._destinationControl.BrowseButtonText = Strings.Browse3;
            this._destinationControl.FtpAddressLabelText = Strings.FTPAddress;
            this._destinationControl.FtpProtocolSelectedIndex = 0;
            this._destinationControl.IsAnonymous = false;
            this._destinationControl.IsExplicitOptionChecked = true;
            this._destinationControl.IsExplicitOptionVisible = false;
            this._destinationControl.IsImplicitOptionChecked = false;
            this._destinationControl.IsImplicitOptionVisible = false;
            this._destinationControl.IsPassiveMode = true;
            this._destinationControl.IsPasswordFieldEnabled = true;
            this._destinationControl.IsUserNameFieldEnabled = true;
            resources.ApplyResources(this._destinationControl, "_destinationControl");
            this._destinationControl.Name = "_destinationControl";
            this._destinationControl.PasswordLabelText = Strings.Password;
            this._destinationControl.Port = "22";
            this._destinationControl.PortLabelText = Strings.Port;
            this._destinationControl.SftpSettingsButtonText = Strings.SFTPSettings;
            this._destinationControl.TestFtpConnectionButtonText = Strings.TestConnection;
            this._destinationControl.TransferProtocol = FtpTransferCore.FtpComponentContract.Enums.TransferProtocol.Ftp;
            this._destinationControl.UsePassiveModeCheckboxText = Strings.UsePassiveMode;
            this._destinationControl.UserNameLabelText = Strings.UserName;
            this._destinationControl.UseSystemPasswordFormat = false;
            this._destinationControl.ClearErrorProvidersRequested += new EventHandler<EventArgs>(this.StepControl_ClearErrorProvidersRequested);
            // 
            // FtpToFtpConnectionPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this._groupLineSplitter);
            this.Controls.Add(this._sourceControl);
            this.Controls.Add(this._destinationControl);
            this.Controls.Add(this._pictureSource);
            this.Controls.Add(this._pictureDestination);
            this.Controls.Add(this._labelSource);
            this.Controls.Add(this._labelDestination);
            this.Name = "FtpToFtpConnectionPage";
            ((System.ComponentModel.ISupportInitialize)(this._pictureSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictureDestination)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
