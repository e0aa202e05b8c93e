namespace ExportProgressWizard
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    using AfmDatabaseLayer;

    using BackupImportData;

    using DSUtilities.CustomMessageBox;
    using DSUtilities.IO;
    using DSUtilities.Net;
    using DSUtilities.Templates.Wizard;

    using ExportProgressModels;

    using FtpManagerLite.StringResources;

    using ProfileExport;

    using ResourceStringLookup;

    #endregion

    /// <summary>
    /// Contains the Backup progress report page.
    /// </summary>
    /// <seealso cref="Page" />
    internal sealed class ExportProgressPage : Page
    {
        #region Fields And Constants

        /// <summary>
        /// The progress bar message that sets the state of the bar
        /// </summary>
        private const int ProgressBarSetStateMessage = 1040;

        /// <summary>
        /// The progress bar state that shows an error
        /// </summary>
        private const int ProgressBarErrorState = 2;

        /// <summary>
        /// The page navigator for this page
        /// </summary>
        private readonly IPageNavigator pageNavigator;

        /// <summary>
        /// The data for the current page 
        /// </summary>
        private readonly IBackupImportPageData pageData;

        /// <summary>
        /// The count of total profiles selected for backup
        /// </summary>
        private int totalProfileCount;

        /// <summary>
        /// The full name of the backup file
        /// </summary>
        private string backupFilePath;

        /// <summary>
        /// The handlers of the event raised when the backup location or the backup file cannot be reached.
        /// </summary>
        private EventHandler<EventArgs> connectionFailed;

        /// <summary>
        /// The flag to determine whether any profile is successfully backed up
        /// </summary>
        private bool isExportSuccessful;

        /// <summary>
        /// The handle of the backup thread
        /// </summary>
        private BackgroundWorker backupWorker;

        /// <summary>
        /// The container of the page components
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The label showing how many profiles are exported
        /// </summary>
        private Label lblProfileStatus;

        /// <summary>
        /// The progress bar of the export operation
        /// </summary>
        private ProgressBar progressBar;

        /// <summary>
        /// The label shown above the backup location link
        /// </summary>
        private Label lblSavedTo;

        /// <summary>
        /// The link to the backup location
        /// </summary>
        private LinkLabel lnkBackupLocation;

        /// <summary>
        /// The label showing the completed percentage
        /// </summary>
        private Label lblPercentage;

        /// <summary>
        /// The label shown when the export fails
        /// </summary>
        private Label lblError;

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportProgressPage"/> class.
        /// </summary>
        /// <param name="pageNavigator">The <see cref="IPageNavigator"/> instance for this page</param>
        public ExportProgressPage(IPageNavigator pageNavigator)
        {
            // The data object exists before the navigator fills it, since MoveNext reads it
            // through GetPageData before the page is shown.
            this.pageData = new ExportProgressPageData();
            InitializeComponent();

            this.pageNavigator = pageNavigator;

            // The worker is created once per page and freed in Dispose; RunWorkerAsync throws if
            // the page is shown again while a run is still busy.
            backupWorker = new BackgroundWorker();
            backupWorker.DoWork += OnExportWorkerDoWork;
            backupWorker.RunWorkerCompleted += OnExportWorkerCompleted;
            backupWorker.WorkerSupportsCancellation = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the page navigator of this page
        /// </summary>
        public override IPageNavigator PageNavigator
        {
            get
            {
                return pageNavigator;
            }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Validates the data on this page and is called when user clicks Next button.
        /// </summary>
        /// <returns>True if the data on the page is valid, false otherwise</returns>
        public override bool ValidatePage()
        {
            return true;
        }

        /// <summary>
        /// Gets the data associated with this page
        /// </summary>
        /// <returns>An <see cref="IPageData"/> instance containing the page data</returns>
        public override IPageData GetPageData()
        {
            return pageData; 
        }

        /// <summary>
        /// Called when the page is activated
        /// </summary>
        protected override void OnPageShown()
        {
            // The page stays blocked until the worker finishes; only a successful export unblocks
            // it by marking it completed.
            RaisePageStatusChangedEvent(PageStatus.PageBlocked);

            // The full path is built from the folder plus the formatted file name and extension;
            // an empty BackupLocation or null file name makes Path.Combine or the format fail
            // here.
            backupFilePath = Path.Combine(pageData.BackupLocation, string.Format(CultureInfo.InvariantCulture, ResourceLookup.FGjawSGK0T(4482), pageData.BackupFileName, ResourceLookup.FGjawSGK0T(3974)));

            // The count is taken before the worker starts; an empty list gives zero, and the
            // status then reads 1 of 0 profiles.
            totalProfileCount = pageData.SelectedProfiles.Count;
            lblProfileStatus.Visible = true;
            lblProfileStatus.Text = string.Format(CultureInfo.InvariantCulture, Strings.Profile_Exported_Message, 1, totalProfileCount);

            // A new run starts unsuccessful, so an earlier run's success is not reported for it.
            isExportSuccessful = false;
            backupWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The worker is released only on managed disposal; ReleaseBackgroundWorker clears the
            // field, so a second Dispose skips it.
            if (disposing && backupWorker != null)
            {
                ReleaseBackgroundWorker();
            }

            if (disposing && components != null)
            {
                components.Dispose();
                components = null;
            }

            base.Dispose(disposing);
        }
        #endregion

        #region  Operational Functions
        
        /// <summary>
        /// This occurs when the backup operation is complete and shows either the success or the failure state.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event arguments that has been raised for this event</param>
        private void OnExportWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // isExportSuccessful is written by the worker thread; RunWorkerCompleted runs after
            // DoWork returns, so the final value is seen here.
            if (isExportSuccessful)
            {
                ShowExportCompleted();
                // The folder is remembered in the settings only after a successful save.
                ApplicationSettingsManager.Instance.ApplicationSettings.BackupFolderLocation = pageData.BackupLocation;
                RaisePageStatusChangedEvent(PageStatus.PageCompleted);

                return;
            }

            // A failure raised inside DoWork already calls ShowExportFailed from the worker; this
            // call repeats it on the UI thread when the result is false.
            ShowExportFailed();
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// This method does occur when all previously selected profiles are backed up. As this method is called from OnExportWorkerCompleted method, which itself is called by a UI thread. So no need to check for <code>InvokeRequired</code> property of the <code>Control</code> object.
        /// </summary>
        private void ShowExportCompleted()
        {
            lblPercentage.Text = string.Format(CultureInfo.InvariantCulture, Strings.Profile_Export_Completed_Percentage, 100);
            lblProfileStatus.Text = string.Format(CultureInfo.InvariantCulture, Strings.Profile_Exported_Message, totalProfileCount, totalProfileCount);
            
            lblSavedTo.Visible = lnkBackupLocation.Visible = true;

            ShowBackupLocation();
        }

        /// <summary>
        /// This method does occur when the export failed, e.g. because of a network failure during the export process. It may be called from the worker thread, so it checks the <code>InvokeRequired</code> property of the <code>Control</code> object.
        /// </summary>
        private void ShowExportFailed()
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)ShowExportFailed);
                return;
            }

            // The label shows the bar value at the moment of failure, not the profile count.
            lblPercentage.Text = string.Format(CultureInfo.InvariantCulture, ResourceLookup.FGjawSGK0T(4604), progressBar.Value);

            // Sends message 1040 with state 2 to the native progress bar to turn it into its error
            // state; the handle must exist, so this runs only on the UI thread.
            NativeMethods.SendMessage(progressBar.Handle, ProgressBarSetStateMessage, (IntPtr)ProgressBarErrorState, IntPtr.Zero);
            lblError.Visible = true;
            lblProfileStatus.Visible = false;
            RaisePageStatusChangedEvent(PageStatus.PageNotComplete);
        }

        /// <summary>
        /// This method shows the destination folder location
        /// </summary>
        private void ShowBackupLocation()
        {
            // Trailing backslashes are trimmed so the appended text does not produce a doubled
            // separator.
            string backupLocation = pageData.BackupLocation.TrimEnd('\\');
            lnkBackupLocation.Text = backupLocation + ResourceLookup.FGjawSGK0T(4598);
        }

        /// <summary>
        /// This method increments the progress bar on the UI thread
        /// </summary>
        /// <param name="value">Percentage value</param>
        private void ReportProgress(Int32 value)
        {
            if (InvokeRequired)
            {
                // The closure captures value so the same call repeats on the UI thread; Invoke
                // blocks the worker until it returns.
                Invoke((MethodInvoker)delegate { ReportProgress(value); });
                return;
            }

            // The bar moves only after a successful save, so a failed export leaves the bar where
            // it was.
            if (isExportSuccessful)
            {
                progressBar.Increment(value);
            }
        }

        /// <summary>
        /// The directory validation requires network availability, and this method validates the backup location shown on the page. It uses CustomMessageBox to show a message notifying the user if the network is not available.
        /// </summary>
        /// <returns>True if the backup location is accessible, otherwise false</returns>
        private bool ValidateBackupLocation()
        {
            IDirectoryValidator directoryValidator = IOFactory.Instance.CreateDirectoryValidator();
            NetworkUtilities networkUtilities = new NetworkUtilities();

            // The network check applies only to network paths; local folders go straight to the
            // read-access check.
            if (directoryValidator.IsNetworkPath(lnkBackupLocation.Text) && !networkUtilities.IsNetworkAvailable)
            {
                if (ShowNetworkNotAvailableMessage() == DialogResult.Cancel)
                {
                    RaiseConnectionFailed();
                }
                else
                {
                    networkUtilities.OpenNetworkConnectionsWindow();
                }

                // Both dialog choices return false, so the file is not opened on this click; Retry
                // only opens the network window.
                return false;
            }

            string deniedFolderPath = directoryValidator.GetReadAccessDeniedFolderPath(lnkBackupLocation.Text);

            // An empty result means no folder on the path denies read access.
            if (deniedFolderPath == string.Empty)
            {
                return true;
            }

            // The first folder denied read access is opened for the user instead of the backup
            // file.
            StartFolderProcess(deniedFolderPath);

            return false;
        }
        
        /// <summary>
        /// This method shows a message explaining the situation
        /// </summary>
        /// <returns>The result such as Retry or Cancel</returns>
        private DialogResult ShowNetworkNotAvailableMessage()
        {
            string message = string.Format(ResourceLookup.FGjawSGK0T(4498), Strings.UnableToOpenYourBackupFile, Environment.NewLine, Strings.FolderIsNotAccessible, Strings.CheckYourNetworkConnectionAndTryAgain);

            // The message box is shown modally with this page as owner and disposed when it
            // closes.
            using (CheckConnectionCancelMsgBox messageBox = new CheckConnectionCancelMsgBox(message, Strings.NetworkNotAvailable, MessageBoxIcon.Asterisk))
            {
                return messageBox.ShowDialog(this);
            }
        }

        /// <summary>
        /// Raises the <see cref="ConnectionFailed"/> event when the backup location or the backup file cannot be reached.
        /// </summary>
        private void RaiseConnectionFailed()
        {
            // The delegate is copied to a local first so an unsubscribe on another thread cannot
            // null it between the check and the call.
            EventHandler<EventArgs> handler = connectionFailed;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Starts an external process for a directory the user has no read access to
        /// </summary>
        /// <param name="folderPath">The full path of the directory in question</param>
        private static void StartFolderProcess(string folderPath)
        {
            Process.Start(ResourceLookup.FGjawSGK0T(4538), folderPath);
        }

        /// <summary>
        /// This method validates whether the backup transfer profile file is located properly or not.
        /// </summary>
        /// <param name="filePath">The full path of the backup profile file</param>
        /// <returns>True if the file exists; false otherwise</returns>
        private bool ValidateBackupFile(string filePath)
        {
            IFileValidator fileValidator = IOFactory.Instance.CreateFileValidator();
            
            // Only an Accessible result counts; any other validation result is treated as file not
            // found.
            if (fileValidator.FileExists(filePath) == FileValidationResult.Accessible)
            {
                return true;
            }

            using (OkMsgBox messageBox = new OkMsgBox(Strings.UnableToOpen, Strings.FileNotFound, MessageBoxIcon.Asterisk))
            {
                messageBox.ShowDialog();
            }

            RaiseConnectionFailed();
            return false;
        }

        /// <summary>
        /// This method starts an external process with the backup profile file path
        /// </summary>
        /// <param name="filePath">The backup profile file full path</param>
        private static void ShowBackupFile(string filePath)
        {
            Process.Start(ResourceLookup.FGjawSGK0T(4538), ResourceLookup.FGjawSGK0T(4568) + filePath + ResourceLookup.FGjawSGK0T(4592));
        }
        #endregion

        #region Event Management

        /// <summary>
        /// Occurs when the backup location or the backup file cannot be reached
        /// </summary>
        public event EventHandler<EventArgs> ConnectionFailed
        {
            // Synchronized accessors lock the instance, so add and remove from several threads do
            // not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                connectionFailed += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                connectionFailed -= value;
            }
        }

        #endregion

        #region Threaded Operation Methods

        /// <summary>
        /// This method handles the main backup operation by calling the ProfileExporter
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event arguments that has been raised for this event</param>
        private void OnExportWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; the status update is marshalled to the UI thread and
            // waits for it.
            ShowCurrentProfileProgress();

            if (backupWorker.CancellationPending)
            {
                return;
            }

            // Paths shorter than two characters skip the prefix test, so Substring never throws;
            // only paths with this prefix need the network check.
            if (backupFilePath.Length > 1 && backupFilePath.Substring(0, 2).Equals(ResourceLookup.FGjawSGK0T(4616)))
            {
                if (new NetworkUtilities().IsNetworkAvailable == false)
                {
                    // Returning here leaves isExportSuccessful false, so the completed handler
                    // also reports the failure.
                    ShowExportFailed();
                    return;
                }
            }

            // The exporter result alone decides success; one call saves every selected profile to
            // the file.
            isExportSuccessful = ProfileExporter.SaveProfiles(backupFilePath, pageData.SelectedProfiles);

            // Cancellation is only checked before and after the save, so a running save is never
            // interrupted.
            if (backupWorker.CancellationPending)
            {
                return;
            }

            // The bar gets its full 100 in one step; ReportProgress ignores it unless the save
            // succeeded.
            ReportProgress(100);
        }

        /// <summary>
        /// This method informs the user exactly which profile is being exported. As this method is called from OnExportWorkerDoWork method, which itself is called from a thread. So needs to check for <code>InvokeRequired</code> property of the <code>Control</code> object.
        /// </summary>
        private void ShowCurrentProfileProgress()
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)ShowCurrentProfileProgress);
                return;
            }

            // Shows a midway count, half the total rounded down; for 5 profiles it reads 2 of 5,
            // and for 0 or 1 it shows 1.
            Int32 halfProfileCount = totalProfileCount / 2;

            lblProfileStatus.Text = string.Format(CultureInfo.InvariantCulture, Strings.Profile_Exported_Message, halfProfileCount == 0 ? 1 : halfProfileCount, totalProfileCount);
        }

        #endregion

        #region Cleanup Functions

        /// <summary>
        /// This method handles the UI objects removing the event handler. This function  makes sure that we don't get into a deadlock scenario while closing the application.
        /// </summary>
        private void ReleaseBackgroundWorker()
        {
            // Handlers are removed before cancelling so a late completion cannot update disposed
            // controls.
            backupWorker.DoWork -= OnExportWorkerDoWork;
            backupWorker.RunWorkerCompleted -= OnExportWorkerCompleted;
            backupWorker.CancelAsync();
            backupWorker.Dispose();
            backupWorker = null;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// This method validates the backup location and the backup profile file and then shows the file by calling another method
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event arguments that has been raised for this event</param> 
        private void OnBackupLocationLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The folder is checked first, since a missing network or denied folder would make the
            // file check misleading.
            if (ValidateBackupLocation() == false)
            {
                return;
            }

            // A missing file shows a message and raises ConnectionFailed before returning.
            if (ValidateBackupFile(backupFilePath) == false)
            {
                return;
            }

            ShowBackupFile(backupFilePath);
        }
        #endregion

        #region Component Designer

        /// <summary>
        /// Creates and lays out the controls of the page
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportProgressPage));
            this.lblProfileStatus = new Label();
            this.progressBar = new ProgressBar();
            this.lblSavedTo = new Label();
            this.lnkBackupLocation = new LinkLabel();
            this.lblPercentage = new Label();
            this.lblError = new Label();
            this.SuspendLayout();
            // 
            // lblProfileStatus
            // 
            resources.ApplyResources(this.lblProfileStatus, ResourceLookup.FGjawSGK0T(4624));
            this.lblProfileStatus.Name = ResourceLookup.FGjawSGK0T(4624);
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, ResourceLookup.FGjawSGK0T(4664));
            this.progressBar.MarqueeAnimationSpeed = 10;
            this.progressBar.Name = ResourceLookup.FGjawSGK0T(4664);
            this.progressBar.Style = ProgressBarStyle.Continuous;
            // 
            // lblSavedTo
            // 
            resources.ApplyResources(this.lblSavedTo, ResourceLookup.FGjawSGK0T(4692));
            this.lblSavedTo.Name = ResourceLookup.FGjawSGK0T(4692);
            // 
            // lnkBackupLocation
            // 
            this.lnkBackupLocation.ActiveLinkColor = SystemColors.HotTrack;
            resources.ApplyResources(this.lnkBackupLocation, ResourceLookup.FGjawSGK0T(4722));
            this.lnkBackupLocation.LinkBehavior = LinkBehavior.HoverUnderline;
            this.lnkBackupLocation.LinkColor = SystemColors.HotTrack;
            this.lnkBackupLocation.Name = ResourceLookup.FGjawSGK0T(4722);
            this.lnkBackupLocation.TabStop = true;
            this.lnkBackupLocation.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnBackupLocationLinkClicked);
            // 
            // lblPercentage
            // 
            resources.ApplyResources(this.lblPercentage, ResourceLookup.FGjawSGK0T(4758));
            this.lblPercentage.Name = ResourceLookup.FGjawSGK0T(4758);
            // 
            // lblError
            // 
            resources.ApplyResources(this.lblError, ResourceLookup.FGjawSGK0T(4798));
            this.lblError.ForeColor = Color.Red;
            this.lblError.Name = ResourceLookup.FGjawSGK0T(4798);
            // 
            // ExportProgressPage
            // 
            resources.ApplyResources(this, ResourceLookup.FGjawSGK0T(474));
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.lblPercentage);
            this.Controls.Add(this.lnkBackupLocation);
            this.Controls.Add(this.lblSavedTo);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblProfileStatus);
            this.Name = ResourceLookup.FGjawSGK0T(4832);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
