/*
 * Browses remote folders through one file manager that the form holds and disposes when it closes.
 * Every navigation goes through ListFolder, which records the requested path, locks the list and
 * buttons, and hands the path to a background worker. The worker changes directory and collects
 * folder names. The completion handler then either shows the sorted names and makes the requested
 * path current, or shows an error and keeps the old path. UpdateSettings swaps in a new client
 * from FtpClientFactory and lists the folder again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using FileSystemUtilities;
using FtpTransferCore.FtpComponentContract;
using TransferEngine.FileManager;

namespace FtpTransferCore.UiControls.FtpFolderBrowser
{
    /// <summary>
    /// Lists the folders of a remote account over the given client: double-click opens a folder,
    /// Up goes to its parent, OK returns the folder shown in SelectedPath. The proxy link asks the
    /// owner for new proxy settings (UpdateProxySettingsRequested), which come back through
    /// UpdateSettings.
    /// </summary>
    public class FtpFolderBrowserForm : Form
    {
        private IFtpFileManager _client;
        /// <summary>
        /// The path of the listing in progress; it becomes SelectedPath only when that listing
        /// succeeds, so a failed change leaves the shown path as it was.
        /// </summary>
        private string _requestedPath;

        private IContainer components;
        private Label lblPath;
        private TextBox txtPath;
        private Button btnUp;
        private ListBox lstFolders;
        private Label lblStatus;
        private LinkLabel lnkProxySettings;
        private Button btnOk;
        private Button btnCancel;
        private BackgroundWorker listingWorker;

        public FtpFolderBrowserForm(IFtpFileManager client)
        {
            _client = client;
            InitializeComponent();
        }

        public event EventHandler UpdateProxySettingsRequested;

        /// <summary>
        /// The folder to start in, before the form is shown; the folder shown, after.
        /// </summary>
        public string SelectedPath
        {
            get { return txtPath.Text; }
            set { txtPath.Text = value; }
        }

        /// <summary>
        /// Reconnects with the new settings and lists the current folder again.
        /// </summary>
        public void UpdateSettings(IFtpConnectionSettings connectionSettings)
        {
            // The old client is closed and disposed before the field points to the new one; the
            // new client is released in OnFormClosed.
            _client.CloseConnection();
            _client.Dispose();
            _client = FtpClientFactory.Instance.CreateClient(RebexFtpComponent.ComponentFactory.Instance, connectionSettings);
            ListFolder(SelectedPath);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // An empty start path falls back to the root.
            ListFolder(string.IsNullOrEmpty(SelectedPath) ? "/" : SelectedPath);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            _client.CloseConnection();
            _client.Dispose();
        }

        private void ListFolder(string path)
        {
            // Only one listing runs at a time; a request made while one is running is dropped, not
            // queued.
            if (listingWorker.IsBusy)
            {
                return;
            }

            _requestedPath = path;
            lblStatus.Text = string.Empty;
            UseWaitCursor = true;
            // Disabled so that no double-click, Up or OK acts on a path that is still changing.
            lstFolders.Enabled = btnUp.Enabled = btnOk.Enabled = false;
            listingWorker.RunWorkerAsync(path);
        }

        /// <summary>
        /// Changes to the folder and reads its folders' names; an error leaves the file manager's
        /// message as the result.
        /// </summary>
        private void ListingWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; the file manager reports failures through IsErrorOccurred
            // and PreviousErrorMessage, so the result is either an error string or a list of
            // names.
            _client.ChangeCurrentWorkingDirectory((string)e.Argument);
            if (_client.IsErrorOccurred)
            {
                e.Result = _client.PreviousErrorMessage;
                return;
            }

            IEnumerable<IFileSystemItem> listing = _client.GetDirectoryListing();
            // Only directories are kept, sorted ignoring case: "b", "A", "c" gives "A", "b", "c".
            e.Result = _client.IsErrorOccurred
                ? (object)_client.PreviousErrorMessage
                : listing.Where(item => item.IsDirectory).Select(item => item.Name).OrderBy(name => name, StringComparer.OrdinalIgnoreCase).ToList();
        }

        private void ListingWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            UseWaitCursor = false;
            lstFolders.Enabled = btnUp.Enabled = btnOk.Enabled = true;
            // A List<string> means success; a string result or an exception means failure, and
            // e.Result is not touched when e.Error is set.
            var folders = e.Error == null ? e.Result as List<string> : null;
            if (folders == null)
            {
                lblStatus.Text = e.Error != null ? e.Error.Message : (string)e.Result;
                return;
            }

            // The shown path changes only now, after the listing has worked.
            SelectedPath = _requestedPath;
            lstFolders.BeginUpdate();
            lstFolders.Items.Clear();
            lstFolders.Items.AddRange(folders.ToArray());
            lstFolders.EndUpdate();
        }

        private void LstFolders_DoubleClick(object sender, EventArgs e)
        {
            if (lstFolders.SelectedItem != null)
            {
                // Trailing slashes are trimmed before joining, so "/" and "pub" give "/pub", and
                // "/pub/" and "docs" give "/pub/docs".
                ListFolder(SelectedPath.TrimEnd('/') + "/" + lstFolders.SelectedItem);
            }
        }

        private void BtnUp_Click(object sender, EventArgs e)
        {
            string path = SelectedPath.TrimEnd('/');
            // The parent is everything before the last slash: "/pub/docs" gives "/pub"; "/pub"
            // (index 0) and "/" (trimmed to empty, index -1) both give the root.
            int parentEnd = path.LastIndexOf('/');
            ListFolder(parentEnd <= 0 ? "/" : path.Substring(0, parentEnd));
        }

        private void LnkProxySettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The handler is copied to a local before the null check and the call.
            var handler = UpdateProxySettingsRequested;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FtpFolderBrowserForm));
            lblPath = new Label();
            txtPath = new TextBox();
            btnUp = new Button();
            lstFolders = new ListBox();
            lblStatus = new Label();
            lnkProxySettings = new LinkLabel();
            btnOk = new Button();
            btnCancel = new Button();
            listingWorker = new BackgroundWorker();
            SuspendLayout();
            // 
            // lblPath
            // 
            resources.ApplyResources(lblPath, "lblPath");
            lblPath.Name = "lblPath";
            // 
            // txtPath
            // 
            resources.ApplyResources(txtPath, "txtPath");
            txtPath.Name = "txtPath";
            txtPath.ReadOnly = true;
            // 
            // btnUp
            // 
            resources.ApplyResources(btnUp, "btnUp");
            btnUp.Name = "btnUp";
            btnUp.UseVisualStyleBackColor = true;
            btnUp.Click += BtnUp_Click;
            // 
            // lstFolders
            // 
            resources.ApplyResources(lstFolders, "lstFolders");
            lstFolders.Name = "lstFolders";
            lstFolders.DoubleClick += LstFolders_DoubleClick;
            // 
            // lblStatus
            // 
            resources.ApplyResources(lblStatus, "lblStatus");
            lblStatus.Name = "lblStatus";
            // 
            // lnkProxySettings
            // 
            resources.ApplyResources(lnkProxySettings, "lnkProxySettings");
            lnkProxySettings.Name = "lnkProxySettings";
            lnkProxySettings.TabStop = true;
            lnkProxySettings.LinkClicked += LnkProxySettings_LinkClicked;
            // 
            // btnOk
            // 
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Name = "btnOk";
            btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // listingWorker
            // 
            listingWorker.DoWork += ListingWorker_DoWork;
            listingWorker.RunWorkerCompleted += ListingWorker_RunWorkerCompleted;
            // 
            // FtpFolderBrowserForm
            // 
            resources.ApplyResources(this, "$this");
            AcceptButton = btnOk;
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            Controls.Add(lblPath);
            Controls.Add(txtPath);
            Controls.Add(btnUp);
            Controls.Add(lstFolders);
            Controls.Add(lblStatus);
            Controls.Add(lnkProxySettings);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FtpFolderBrowserForm";
            ShowIcon = false;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
