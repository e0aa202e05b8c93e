using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DSUtilities.Controls;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    partial class CreateConnectionProfilePage
    {
        #region Instance Variables
        private IContainer components = null;

        private Label lblProfileName;
        private Label lblWhatToDo;
        private RadioButton rbtnCreateProfile;
        private RadioButton rbtnCreateAnother;
        private RadioButton rbtnDisplayProfileProperties;
        private PathTextBox txtProfileName;
        private ErrorProviderEx errorProvider;
        public RadioButton rbtnOpenConnection;

        #endregion

        #region Component Initialization
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(CreateConnectionProfilePage));
            lblProfileName = new Label();
            lblWhatToDo = new Label();
            rbtnOpenConnection = new RadioButton();
            rbtnCreateProfile = new RadioButton();
            rbtnCreateAnother = new RadioButton();
            rbtnDisplayProfileProperties = new RadioButton();
            txtProfileName = new PathTextBox();
            errorProvider = new ErrorProviderEx(components);
            pnlConnectionStatus = new Panel();
            ((ISupportInitialize)(errorProvider)).BeginInit();
            pnlConnectionStatus.SuspendLayout();
            SuspendLayout();
            // 
            // lblProfileName
            // 
            resources.ApplyResources(lblProfileName, "lblProfileName");
            lblProfileName.Name = "lblProfileName";
            // 
            // lblWhatToDo
            // 
            resources.ApplyResources(lblWhatToDo, "lblWhatToDo");
            lblWhatToDo.Name = "lblWhatToDo";
            // 
            // rbtnOpenConnection
            // 
            resources.ApplyResources(rbtnOpenConnection, "rbtnOpenConnection");
            rbtnOpenConnection.Checked = true;
            rbtnOpenConnection.Name = "rbtnOpenConnection";
            rbtnOpenConnection.TabStop = true;
            rbtnOpenConnection.UseVisualStyleBackColor = true;
            // 
            // rbtnCreateProfile
            // 
            resources.ApplyResources(rbtnCreateProfile, "rbtnCreateProfile");
            rbtnCreateProfile.Name = "rbtnCreateProfile";
            rbtnCreateProfile.UseVisualStyleBackColor = true;
            // 
            // rbtnCreateAnother
            // 
            resources.ApplyResources(rbtnCreateAnother, "rbtnCreateAnother");
            rbtnCreateAnother.Name = "rbtnCreateAnother";
            rbtnCreateAnother.UseVisualStyleBackColor = true;
            // 
            // rbtnDisplayProfileProperties
            // 
            resources.ApplyResources(rbtnDisplayProfileProperties, "rbtnDisplayProfileProperties");
            rbtnDisplayProfileProperties.Name = "rbtnDisplayProfileProperties";
            rbtnDisplayProfileProperties.UseVisualStyleBackColor = true;
            // 
            // txtProfileName
            // 
            resources.ApplyResources(txtProfileName, "txtProfileName");
            txtProfileName.Name = "txtProfileName";
            txtProfileName.TextChanged += new System.EventHandler(txtProfileName_TextChanged);
            txtProfileName.Leave += new System.EventHandler(txtProfileName_LostFocus);
            // 
            // errorProvider
            // 
            errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            errorProvider.ContainerControl = this;
            // 
            // pnlConnectionStatus
            // 
            pnlConnectionStatus.Controls.Add(lblWhatToDo);
            pnlConnectionStatus.Controls.Add(rbtnOpenConnection);
            pnlConnectionStatus.Controls.Add(rbtnDisplayProfileProperties);
            pnlConnectionStatus.Controls.Add(rbtnCreateProfile);
            pnlConnectionStatus.Controls.Add(rbtnCreateAnother);
            resources.ApplyResources(pnlConnectionStatus, "pnlConnectionStatus");
            pnlConnectionStatus.Name = "pnlConnectionStatus";
            // 
            // CreateConnectionProfilePage
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(pnlConnectionStatus);
            Controls.Add(txtProfileName);
            Controls.Add(lblProfileName);
            ForeColor = SystemColors.ControlText;
            Name = "CreateConnectionProfilePage";
            ((ISupportInitialize)(errorProvider)).EndInit();
            pnlConnectionStatus.ResumeLayout(false);
            pnlConnectionStatus.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion

        private Panel pnlConnectionStatus;
    }
}
