/*
 * Reads and writes one local folder path in a text box and turns it into LocalClientSettings. Init
 * fills a default folder, Initialize loads saved settings, and Validate trims the box and requires
 * an existing directory. While the box has the focus, it asks the host through
 * ChangeCancelButtonRequested to drop its cancel button, and it handles Escape itself by closing
 * the parent form. Leaving the box asks for the button back.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using FolderBrowsing;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.BackupFileRetriever;
using FtpManagerLite.StringResources;
using FtpTransferCore.ClientSettings;

namespace FtpManagerLite.ConnectionProfileManager.LocalFolderSettings
{
    /// <summary>
    /// Folder box and Browse button for one local folder end of a link.
    /// </summary>
    public sealed class LocalFolderSettingsControl : UserControl, ILocalFolderSettingsControl
    {
        private IContainer components;
        private Label folderLabel;
        private TextBox folderPathTextBox;
        private Button browseButton;
        private ErrorProvider errorProvider;

        public LocalFolderSettingsControl()
        {
            InitializeComponent();
        }

        #region Properties

        public string FolderPath
        {
            get { return folderPathTextBox.Text; }
            set { folderPathTextBox.Text = value; }
        }

        /// <summary>
        /// Read only by Init to choose the default folder, so set it before calling Init.
        /// </summary>
        public bool IsSource { get; set; }

        /// <summary>
        /// Built anew on each read from the folder box.
        /// </summary>
        public IClientSettings FolderSettings
        {
            // Trims the text, so " C:\Data " yields "C:\Data". Whether the folder exists is
            // checked only by Validate.
            get { return new LocalClientSettings { CurrentWorkingDirectory = FolderPath.Trim() }; }
        }

        public string FolderLabelText
        {
            get { return folderLabel.Text; }
            set { folderLabel.Text = value; }
        }

        public string BrowseButtonText
        {
            get { return browseButton.Text; }
            set { browseButton.Text = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Starts on the same folders as the edit form's defaults: documents for a source, the
        /// user's profile folder for a destination.
        /// </summary>
        public void Init()
        {
            FolderPath = Environment.GetFolderPath(IsSource ? Environment.SpecialFolder.Personal : Environment.SpecialFolder.UserProfile);
        }

        public void Initialize(IClientSettings folderSettings)
        {
            // Any settings type other than LocalClientSettings throws InvalidCastException, and a
            // null argument throws NullReferenceException.
            FolderPath = ((LocalClientSettings)folderSettings).CurrentWorkingDirectory;
        }

        /// <summary>
        /// The folder must exist; otherwise the box is marked and gets the focus.
        /// </summary>
        public new bool Validate()
        {
            ClearErrorProvider();
            // The trimmed text is written back before any marker is set, because the TextChanged
            // this may fire clears the marker.
            FolderPath = FolderPath.Trim();
            // An empty path is rejected before the disk is checked. Directory.Exists also returns
            // false for a path that cannot be accessed.
            if (FolderPath.Length == 0 || !Directory.Exists(FolderPath))
            {
                SetErrorProvider(Strings.FolderIsNotAccessible);
                return false;
            }

            return true;
        }

        public void SetErrorProvider(string errorMessage)
        {
            errorProvider.SetError(folderPathTextBox, errorMessage);
            // Moving the focus into the box fires its Enter, which asks the host to drop its
            // cancel button.
            folderPathTextBox.Focus();
        }

        public void ClearErrorProvider()
        {
            errorProvider.Clear();
        }

        public void FocusFolderPath()
        {
            folderPathTextBox.Focus();
        }

        public void CloseParentForm()
        {
            // Nothing happens when the control is not placed on a form.
            if (ParentForm != null)
            {
                ParentForm.Close();
            }
        }

        public event EventHandler<ChangeCancelButtonRequestedEventArgs> ChangeCancelButtonRequested;

        public void RaiseCancelButtonChanged(ChangeCancelButtonRequestedEventArgs eventArgs)
        {
            var handler = ChangeCancelButtonRequested;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// While the box has the focus, Escape belongs to it (see OnFolderPathKeyDown), not to the
        /// form's cancel button.
        /// </summary>
        private void OnFolderPathEnter(object sender, EventArgs e)
        {
            RaiseCancelButtonChanged(new ChangeCancelButtonRequestedEventArgs(false));
        }

        private void OnFolderPathLeave(object sender, EventArgs e)
        {
            RaiseCancelButtonChanged(new ChangeCancelButtonRequestedEventArgs(true));
        }

        private void OnFolderPathKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // The form is closed here because the cancel button was taken away when the box
                // gained the focus.
                CloseParentForm();
            }
        }

        private void OnFolderPathTextChanged(object sender, EventArgs e)
        {
            // Any edit removes the mark, since an empty message is how ErrorProvider hides it for
            // this box.
            errorProvider.SetError(folderPathTextBox, string.Empty);
        }

        private void OnBrowseClick(object sender, EventArgs e)
        {
            IFolderBrowserDialog dialog = new FolderBrowserDialogAdapter();
            dialog.Initialize(Strings.SelectFolderLocationToTransfer, true);
            // The dialog starts on the current box text, which may be empty or missing. Only OK
            // replaces the path.
            dialog.SelectedPath = FolderPath;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                FolderPath = dialog.SelectedPath;
            }
        }

        #endregion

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LocalFolderSettingsControl));
            folderLabel = new Label();
            folderPathTextBox = new TextBox();
            browseButton = new Button();
            errorProvider = new ErrorProvider(components);
            ((ISupportInitialize)errorProvider).BeginInit();
            SuspendLayout();
            // 
            // folderLabel
            // 
            resources.ApplyResources(folderLabel, "folderLabel");
            folderLabel.Name = "folderLabel";
            // 
            // folderPathTextBox
            // 
            resources.ApplyResources(folderPathTextBox, "folderPathTextBox");
            folderPathTextBox.Name = "folderPathTextBox";
            folderPathTextBox.Enter += OnFolderPathEnter;
            folderPathTextBox.Leave += OnFolderPathLeave;
            folderPathTextBox.KeyDown += OnFolderPathKeyDown;
            folderPathTextBox.TextChanged += OnFolderPathTextChanged;
            // 
            // browseButton
            // 
            resources.ApplyResources(browseButton, "browseButton");
            browseButton.Name = "browseButton";
            browseButton.UseVisualStyleBackColor = true;
            browseButton.Click += OnBrowseClick;
            // 
            // errorProvider
            // 
            errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            errorProvider.ContainerControl = this;
            // 
            // LocalFolderSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(folderLabel);
            Controls.Add(folderPathTextBox);
            Controls.Add(browseButton);
            Name = "LocalFolderSettingsControl";
            ((ISupportInitialize)errorProvider).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
