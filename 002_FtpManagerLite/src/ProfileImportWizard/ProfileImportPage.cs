/*
 * A wizard page that shows import progress through a status label, a progress bar and a percentage
 * label, and that serves as the view for ProfilesImporterPageLogic. The constructor creates the
 * logic with an ImportProfileWorker and ProfileManager.Instance. The logic starts when the page is
 * shown and writes status and progress back through the IProfilesImporterPage members. On success
 * it calls RaiseImportCompletedEvent and StoreBackupPath.
 */
using System;
using System.Windows.Forms;
using DSUtilities.Templates.Wizard;
using FtpManagerLite.StringResources;
using System.ComponentModel;
using System.IO;
using AfmDatabaseLayer;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.ProfileImporter;
using ProfileImportWorkers;

namespace ProfileImportWizard
{
    internal sealed class ProfileImportPage : Page, IProfilesImporterPage
    {
        private readonly IPageNavigator _pageNavigator;
        private readonly ProfilesImporterPageLogic _logic;

        public ProfileImportPage(IPageNavigator pageNavigator)
        {
            InitializeComponent();
            _pageNavigator = pageNavigator;
            // Progress reporting and cancellation are enabled because the logic calls
            // ReportProgress and CancelAsync on this worker.
            var backgroundWorker = new ImportProfileWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _logic = new ProfilesImporterPageLogic(this, backgroundWorker, ProfileManager.Instance);
        }

        public override IPageNavigator PageNavigator
        {
            get { return _pageNavigator; }
        }

        public string StatusMessage
        {
            get { return _statusMessageLabel.Text; }
            set { _statusMessageLabel.Text = value; }
        }

        public string ProgressPercentage
        {
            get { return _progressPercentage.Text; }
            set { _progressPercentage.Text = value; }
        }

        public void UpdateProgressBarValue(int progressBarValue)
        {
            // Receives the truncated percentage computed by the logic, or 100 on completion.
            _progressBar.Value = progressBarValue;
        }

        protected override void OnPageShown()
        {
            _logic.PageShown();
        }

        public void CancelImport()
        {
            _logic.CancelImport();
        }

        public event EventHandler<EventArgs> ImportCompleted;

        public void StoreBackupPath()
        {
            // Stores only the folder of the chosen backup file, taken from the wizard data, not
            // the file name.
            ApplicationSettingsManager.Instance.ApplicationSettings.BackupFolderLocation = GetBackupPath();
        }

        private static string GetBackupPath()
        {
            return Path.GetDirectoryName(ImportWizardData.BackupFileFullName);
        }

        public void RaiseImportCompletedEvent()
        {
            // Copying the delegate first means that a handler removed between the null check and
            // the call cannot cause a null invocation.
            var handler = ImportCompleted;
            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (_components != null))
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code

        /// <summary>
        /// Creates the three controls, applies their layout and text from the page's resources and
        /// adds them to the page.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProfileImportPage));
            this._progressPercentage = new Label();
            this._progressBar = new ProgressBar();
            this._statusMessageLabel = new Label();
            this.SuspendLayout();
            resources.ApplyResources(this._progressPercentage, "_progressPercentage");
            this._progressPercentage.Name = "_progressPercentage";
            resources.ApplyResources(this._progressBar, "_progressBar");
            this._progressBar.Name = "_progressBar";
            resources.ApplyResources(this._statusMessageLabel, "_statusMessageLabel");
            this._statusMessageLabel.Name = "_statusMessageLabel";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this._progressPercentage);
            this.Controls.Add(this._progressBar);
            this.Controls.Add(this._statusMessageLabel);
            this.Name = "ProfilesImporterPage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label _progressPercentage;
        private ProgressBar _progressBar;
        private Label _statusMessageLabel;
        private IContainer _components;
        #endregion
    }
}
