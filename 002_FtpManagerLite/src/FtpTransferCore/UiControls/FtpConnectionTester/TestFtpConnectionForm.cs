/*
 * Runs one connection attempt off the UI thread and reports how it went. OnShown starts the worker
 * once the dialog is up. DoWork creates a client through FtpClientFactory with the stored
 * settings, records whether its connection is open and its last error message, then closes and
 * disposes it. RunWorkerCompleted runs back on the UI thread: it stops the marquee, decides
 * success and fills the status label. The _errorMessage field carries the client's message from
 * the worker to the completion handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FtpTransferCore.FtpComponentContract;
using RebexFtpComponent;
using TransferEngine.FileManager;

namespace FtpTransferCore.UiControls.FtpConnectionTester
{
    /// <summary>
    /// Connects once with the given settings, on a worker thread, and shows the file manager's
    /// progress messages and then the outcome or the server's error. After it closes,
    /// IsConnectionSuccessful tells the outcome and NewConnectionSettings the settings that
    /// connected (null after a failure).
    /// </summary>
    public class TestFtpConnectionForm : Form
    {
        /// <summary>
        /// Kept until the attempt ends so that a successful test can hand back this same object as
        /// NewConnectionSettings.
        /// </summary>
        private readonly IFtpConnectionSettings _connectionSettings;
        private readonly ComponentFactory _componentFactory;
        private string _errorMessage;

        private IContainer components;
        private Label lblStatus;
        private ProgressBar progressBar;
        private Button btnClose;
        private BackgroundWorker connectionWorker;

        public TestFtpConnectionForm(IFtpConnectionSettings connectionSettings, ComponentFactory componentFactory)
        {
            _connectionSettings = connectionSettings;
            _componentFactory = componentFactory;
            InitializeComponent();
        }

        public bool IsConnectionSuccessful { get; private set; }

        public IFtpConnectionSettings NewConnectionSettings { get; private set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Started here rather than in the constructor so that the dialog and its marquee are
            // on screen while the connection runs.
            connectionWorker.RunWorkerAsync();
        }

        /// <summary>
        /// The factory's client connects as it is made; its error message is the server's answer.
        /// </summary>
        private void ConnectionWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            using (IFtpFileManager client = FtpClientFactory.Instance.CreateClient(_componentFactory, _connectionSettings))
            {
                // The bool is boxed into e.Result and unboxed by the completion handler; an
                // exception thrown here reaches that handler as e.Error instead.
                e.Result = client.IsConnectionOpen();
                _errorMessage = client.PreviousErrorMessage;
                client.CloseConnection();
            }
        }

        private void ConnectionWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressBar.Style = ProgressBarStyle.Continuous;
            progressBar.Value = progressBar.Maximum;
            if (e.Error != null)
            {
                _errorMessage = e.Error.Message;
            }

            // The && short-circuits, so e.Result is read only when e.Error is null; reading Result
            // after a failed DoWork throws.
            IsConnectionSuccessful = e.Error == null && (bool)e.Result;
            NewConnectionSettings = IsConnectionSuccessful ? _connectionSettings : null;
            // The success text comes from the form's own resources; a failure shows either the
            // client's message or the exception's.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TestFtpConnectionForm));
            lblStatus.Text = IsConnectionSuccessful ? resources.GetString("Succeeded") : _errorMessage;
            btnClose.Focus();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TestFtpConnectionForm));
            lblStatus = new Label();
            progressBar = new ProgressBar();
            btnClose = new Button();
            connectionWorker = new BackgroundWorker();
            SuspendLayout();
            // 
            // lblStatus
            // 
            resources.ApplyResources(lblStatus, "lblStatus");
            lblStatus.Name = "lblStatus";
            // 
            // progressBar
            // 
            resources.ApplyResources(progressBar, "progressBar");
            progressBar.Name = "progressBar";
            progressBar.Style = ProgressBarStyle.Marquee;
            // 
            // btnClose
            // 
            resources.ApplyResources(btnClose, "btnClose");
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Name = "btnClose";
            btnClose.UseVisualStyleBackColor = true;
            // 
            // connectionWorker
            // 
            connectionWorker.DoWork += ConnectionWorker_DoWork;
            connectionWorker.RunWorkerCompleted += ConnectionWorker_RunWorkerCompleted;
            // 
            // TestFtpConnectionForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnClose;
            Controls.Add(lblStatus);
            Controls.Add(progressBar);
            Controls.Add(btnClose);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TestFtpConnectionForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
