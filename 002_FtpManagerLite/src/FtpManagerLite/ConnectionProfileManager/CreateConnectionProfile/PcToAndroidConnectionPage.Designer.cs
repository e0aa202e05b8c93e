using System.Drawing;
using System.Windows.Forms;
using FtpManagerLite.ConnectionProfileManager.AndroidConnection;
using FtpManagerLite.ConnectionProfileManager.LocalFolderSettings;
using FtpManagerLite.Properties;
using FtpManagerLite.StringResources;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    public partial class PcToAndroidConnectionPage
    {
        private System.ComponentModel.IContainer _components;
        private DSUtilities.Controls.GroupLine _groupLine;
        private LocalFolderSettingsControl _controlLocalFolderSettings;
        private AndroidConnectionSettingsControl _controlAndroidConnectionSettings;
        private PictureBox _pictureAndroid;
        private PictureBox _pictureThisComputer;
        private Label _labelAndroid;
        private Label _labelThisComputer;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PcToAndroidConnectionPage));
            this._groupLine = new DSUtilities.Controls.GroupLine();
            this._pictureAndroid = new PictureBox();
            this._pictureThisComputer = new PictureBox();
            this._labelAndroid = new Label();
            this._labelThisComputer = new Label();
            this._controlLocalFolderSettings = new LocalFolderSettingsControl();
            this._controlAndroidConnectionSettings = new AndroidConnectionSettingsControl();
            ((System.ComponentModel.ISupportInitialize)(this._pictureAndroid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictureThisComputer)).BeginInit();
            this.SuspendLayout();
            // 
            // _groupLine
            // 
            this._groupLine.CustomXmlPath = null;
            resources.ApplyResources(this._groupLine, "_groupLineSeparator");
            this._groupLine.LineColor = SystemColors.ControlDark;
            this._groupLine.Name = "_groupLineSeparator";
            this._groupLine.SelectedTheme = DSUtilities.Controls.Themes.ControlsTheme.Standard;
            // 
            // _pictureAndroid
            // 
            this._pictureAndroid.Image = global::FtpManagerLite.Properties.Resources.MobileDevice_27x48;
            resources.ApplyResources(this._pictureAndroid, "_pictureAndroid");
            this._pictureAndroid.Name = "_pictureAndroid";
            this._pictureAndroid.TabStop = false;
            // 
            // _pictureThisComputer
            // 
            this._pictureThisComputer.Image = global::FtpManagerLite.Properties.Resources.LocalMachine_32x32;
            resources.ApplyResources(this._pictureThisComputer, "_pictureThisComputer");
            this._pictureThisComputer.Name = "_pictureThisComputer";
            this._pictureThisComputer.TabStop = false;
            // 
            // _labelAndroid
            // 
            resources.ApplyResources(this._labelAndroid, "_labelAndroid");
            this._labelAndroid.Name = "_labelAndroid";
            // 
            // _labelThisComputer
            // 
            resources.ApplyResources(this._labelThisComputer, "_labelThisComputer");
            this._labelThisComputer.Name = "_labelThisComputer";
            // 
            // _controlLocalFolderSettings
            // 
            this._controlLocalFolderSettings.BackColor = Color.Transparent;
            this._controlLocalFolderSettings.FolderPath = "";
            this._controlLocalFolderSettings.IsSource = true;
            resources.ApplyResources(this._controlLocalFolderSettings, "_controlLocalFolderSettings");
            this._controlLocalFolderSettings.Name = "_controlLocalFolderSettings";
            // 
            // _controlAndroidConnectionSettings
            // 
            this._controlAndroidConnectionSettings.BackColor = Color.Transparent;
            resources.ApplyResources(this._controlAndroidConnectionSettings, "_controlAndroidConnectionSettings");
            this._controlAndroidConnectionSettings.Name = "_controlAndroidConnectionSettings";
            // 
            // PcToAndroidConnectionPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this._groupLine);
            this.Controls.Add(this._controlLocalFolderSettings);
            this.Controls.Add(this._controlAndroidConnectionSettings);
            this.Controls.Add(this._pictureAndroid);
            this.Controls.Add(this._pictureThisComputer);
            this.Controls.Add(this._labelAndroid);
            this.Controls.Add(this._labelThisComputer);
            this.Name = "PcToAndroidConnectionPage";
            ((System.ComponentModel.ISupportInitialize)(this._pictureAndroid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictureThisComputer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
