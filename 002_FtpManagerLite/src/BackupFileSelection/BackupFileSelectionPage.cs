using System;
using System.Linq;
using System.Windows.Forms;
using DSUtilities;
using DSUtilities.Net;
using DSUtilities.Templates.Wizard;
using DSUtilities.Controls;
using System.Drawing;
using DSUtilities.IO;
using DSUtilities.Controls.DSListView;
using DSUtilities.CustomMessageBox;
using FileSearcher.BackupFileSearch;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.BackupFileRetriever;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.ImportWizard;

namespace BackupFileSelection
{
    /// <summary>
    /// A wizard page for finding a Ftp Manager backups.
    /// </summary>
    internal sealed partial class BackupFileSelectionPage : Page, IBackupFilesRetrieverPage
    {
        private readonly IPageNavigator mPageNavigator;
        private readonly BackupFilesRetrieverPageLogic mBackupFilesRetrieverPageLogic;

        #region Construction / Destruction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pageNavigator">Page navigator reference.</param>
        /// <param name="defaultSearchDirectory">Default search directory.</param>
        internal BackupFileSelectionPage(IPageNavigator pageNavigator, string defaultSearchDirectory)
        {
            this.mPageNavigator = pageNavigator;
            this.InitializeComponent();
            // The page logic receives this page as its view, so it is created after
            // InitializeComponent once all controls exist.
            this.mBackupFilesRetrieverPageLogic = new BackupFilesRetrieverPageLogic(
                this,
                defaultSearchDirectory,
                IOFactory.Instance.CreateDirectoryValidator(),
                new DirectoryUtilities(),
                new BackupFileSearcher(),
                IOFactory.Instance.CreateFileValidator(),
                new NetworkUtilities());
            // Stretches the only column to almost the full list width, 4 pixels narrower; for
            // example a 400 pixel list gets a 396 pixel name column, so no horizontal scroll bar
            // appears while the Location column is absent.
            this.colBackupFileName.Width = this.lvwBackupFileList.Width - 4;
        }

        /// <summary>
        /// Constructor
        /// 
        /// Creates the Internet backup files retriever page.
        /// </summary>
        /// <param name="importWizardPageNavigator">Import wizard page navigator controlling the pages in which this form belongs to.</param>
        /// <param name="defaultSearchDirectory">Default location that will be searched for the previous backup files.</param>
        /// <param name="internetConnectionProfileName">Internet connection profile that the backup files list should be filtered on.</param>
        public BackupFileSelectionPage(ImportWizardPageNavigator importWizardPageNavigator, string defaultSearchDirectory, string internetConnectionProfileName)
        {
            this.mPageNavigator = importWizardPageNavigator;
            this.InitializeComponent();
            // Same as the internal constructor plus the profile name the found backups are
            // filtered on.
            this.mBackupFilesRetrieverPageLogic = new BackupFilesRetrieverPageLogic(
                this,
                defaultSearchDirectory,
                IOFactory.Instance.CreateDirectoryValidator(),
                new DirectoryUtilities(),
                new BackupFileSearcher(),
                IOFactory.Instance.CreateFileValidator(),
                new NetworkUtilities(),
                internetConnectionProfileName);
            // Same sizing as the other constructor: the name column is the list width minus 4
            // pixels until a Location column is added.
            this.colBackupFileName.Width = this.lvwBackupFileList.Width - 4;
        }

        #endregion

        #region Properties

        public override IPageNavigator PageNavigator
        {
            get { return this.mPageNavigator; }
        }

        /// <summary>
        /// Gets or sets the directory to search for previous backup files.
        /// </summary>
        public string BackupDirectory
        {
            get { return this.txtBackupDirectory.Text; }
            set { this.txtBackupDirectory.Text = value; }
        }

        /// <summary>
        /// Gets the number of backup files in the previous backup files list view.
        /// </summary>
        public int BackupFilesCount
        {
            get { return this.lvwBackupFileList.Items.Count; }
        }

        /// <summary>
        /// Gets the <see cref="BannerMessageWithLink"/> on the previous backup file list view.
        /// </summary>
        public BannerMessageWithLink BannerMessageWithLink
        {
            get { return this.lvwBackupFileList.BannerMessageWithLink; }
        }

        /// <summary>
        /// Returns true if the Location column is added to the backup files listview; otherwise false.
        /// </summary>
        public bool IsLocationColumnAdded
        {
            // The list starts with only the name column, so more than one column means the
            // Location column was added.
            get { return this.lvwBackupFileList.Columns.Count > 1; }
        }

        /// <summary>
        /// Gets the width backup file list view.
        /// </summary>
        public int BackupFileListviewWidth
        {
            get { return this.lvwBackupFileList.Width; }
        }

        /// <summary>
        /// Gets and sets the the width of the Backup File column in the listview.
        /// </summary>
        public int BackupFilesColumnWidth
        {
            get { return this.lvwBackupFileList.Columns[0].Width; }
            set
            {
                if (this.InvokeRequired)
                {
                    // Called from a worker thread, this queues the assignment on the UI thread and
                    // returns at once, so the getter can still return the old width right after
                    // the set.
                    this.BeginInvoke(new MethodInvoker(() => { this.BackupFilesColumnWidth = value; }));
                    return;
                }

                this.lvwBackupFileList.Columns[0].Width = value;
            }
        }

        /// <summary>
        /// Gets the number of backup files selected in the previous backup files list view.
        /// </summary>
        public int SelectedBackupFilesCount
        {
            get { return this.lvwBackupFileList.SelectedItems.Count; }
        }

        /// <summary>
        /// Gets the selected backup file name.
        /// </summary>
        public string SelectedBackupFileFullName
        {
            // Requires a selected item; with none selected the indexer throws. The list allows
            // only one selection, so index 0 is the selected file.
            get { return this.lvwBackupFileList.SelectedItems[0].Tag as string; }
        }

        #endregion

        #region IBackupFilesRetrieverPage Implementation

        /// <summary>
        /// Selects the first backup file in the listview.
        /// </summary>
        public void SelectFirstBackupFile()
        {
            if (InvokeRequired)
            {
                // Queued without waiting, so the selection happens after the calling thread moves
                // on.
                this.BeginInvoke(new MethodInvoker(this.SelectFirstBackupFile));
                return;
            }

            // Throws when the list is empty, so callers must add at least one backup file first.
            this.lvwBackupFileList.Items[0].Selected = true;
        }

        public void ShowBannerMessage(string bannerMessage, string linkText, Color bannerMessageColor)
        {
            // A new banner replaces any earlier one; links in it raise
            // HandleBannerMessageLinkClicked.
            this.lvwBackupFileList.BannerMessageWithLink = new BannerMessageWithLink(bannerMessage, linkText, LinkBehavior.HoverUnderline, bannerMessageColor);
        }

        /// <summary>
        /// Focus the previous backup file list view.
        /// </summary>
        public void FocusBackupFilesListView()
        {
            // Moves focus to the control after the list view label in tab order, the list itself,
            // instead of focusing the list directly.
            SelectNextControl(this.lblBackupFileListview, true, false, false, false);
        }

        public void RaisePageStatusChangedEvent(PageStatus status)
        {
            // Exposes the base class's event raiser so the page logic can report status changes
            // through the page interface.
            base.RaisePageStatusChangedEvent(status);
        }

        public void AddLocationColumn(string columnHeaderText, int columnWidth)
        {
            if (InvokeRequired)
            {
                // Invoke waits for the UI thread, so when this returns the column exists and later
                // AddBackupFile calls can fill its sub item.
                this.Invoke(new MethodInvoker(() => { this.AddLocationColumn(columnHeaderText, columnWidth); }));
                return;
            }

            // Add a new column to the results list
            ColumnHeader locationColumn = new ColumnHeader
            {
                Text = columnHeaderText,
                Width = columnWidth
            };

            this.lvwBackupFileList.Columns.Add(locationColumn);
            // Column index 1 is the Location column just added, which makes it sortable like the
            // name column.
            this.lvwBackupFileList.SortableColumns.Add(1);
        }

        public void AddBackupFile(string name, string directoryName, string fullName)
        {
            if (InvokeRequired)
            {
                // Runs synchronously on the UI thread, so files appear in the order they are
                // reported and the caller waits for each one to be added.
                this.Invoke(new MethodInvoker(() => { this.AddBackupFile(name, directoryName, fullName); }));
                return;
            }

            // Create a new ListViewItem to add to the result listview
            ListViewItem item = new ListViewItem
            {
                Text = name
            };

            // The directory is always stored as sub item 1, even without a Location column, so
            // GetSelectedBackupFilePath still finds it.
            item.SubItems.Add(directoryName);
            // The Tag holds the full path; SelectedBackupFileFullName, GetBackupFileFullPath and
            // SelectBackupFile all read it back from here.
            item.Tag = fullName;

            lvwBackupFileList.Items.Add(item);
        }

        public void RemoveAllBackupFiles()
        {
            this.lvwBackupFileList.Items.Clear();
        }

        public void ShowErrorProviderForBackupFilesListview(string errorMessage)
        {
            // The error icon is attached to the list label rather than the list, so it sits beside
            // the caption.
            this.errorProvider.SetError(this.lblBackupFileListview, errorMessage);
        }

        public void FocusBackupFolderLocation()
        {
            this.txtBackupDirectory.Focus();
        }

        public void ShowOkMessageBox(string message, string title, MessageBoxIcon icon)
        {
            using (OkMsgBox form = new OkMsgBox(message, title, icon))
            {
                // Modal: the call blocks until the user closes the box.
                form.ShowDialog();
            }
        }

        public string GetSelectedBackupFilePath()
        {
            // Requires a selected item; sub item 1 is the directory name stored by AddBackupFile.
            return this.lvwBackupFileList.SelectedItems[0].SubItems[1].Text;
        }

        public string GetBackupFileFullPath()
        {
            // Requires a selected item; returns the full path kept in the item's Tag.
            return (string)this.lvwBackupFileList.SelectedItems[0].Tag;
        }

        public void ClearErrorProvider()
        {
            this.errorProvider.Clear();
        }

        public override bool ValidatePage()
        {
            return mBackupFilesRetrieverPageLogic.ValidatePage();
        }

        #endregion

        #region Control Events

        /// <summary>
        /// The handler for leaving the search location textbox.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        private void txtBackupDirectory_Leave(object sender, EventArgs e)
        {
            mBackupFilesRetrieverPageLogic.BackupLocationLeave();
        }

        /// <summary>
        /// The handler for clicking the change button.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        private void btnChange_Click(object sender, EventArgs e)
        {
            mBackupFilesRetrieverPageLogic.ChangeFolderClicked();
        }

        /// <summary>
        /// Handler for clicking the help link
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        private void linkHelpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProductServices.Instance.ShowHelpGuide(HelpIdentifier.ImportWizardPreviousBackupFileRetrieverPage);
        }

        /// <summary>
        /// Handler for the page loading.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        private void BackupFilesRetrieverPage_Load(object sender, EventArgs e)
        {
            mBackupFilesRetrieverPageLogic.Load();
        }

        /// <summary>
        /// Handler for whenever te banner message contains a link and this link
        /// is being clicked.
        /// </summary>
        /// <param name="sender">ignored</param>
        /// <param name="e">ignored</param>
        private void HandleBannerMessageLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            mBackupFilesRetrieverPageLogic.BannerMessageLinkClicked();
        }

        /// <summary>
        /// Searches for previous backup files.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Moving focus to the textbox and then to the list makes the textbox raise Leave, so
            // the typed folder is handled by the page logic before the search starts, even when
            // the button is clicked while the textbox already has focus.
            this.txtBackupDirectory.Focus();
            this.lvwBackupFileList.Focus();

            mBackupFilesRetrieverPageLogic.SearchClicked();
        }

        /// <summary>
        /// Handles backup file selected changed.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        private void lvwBackupFileList_SelectedIndexChanged(object sender, EventArgs e)
        {
            mBackupFilesRetrieverPageLogic.BackupFileSelectionChanged();
        }

        /// <summary>
        /// Handler for previous backup file list double click.
        /// </summary>
        /// <param name="sender">ignored</param>
        /// <param name="e">ignored</param>
        private void lvwBackupFileList_DoubleClick(object sender, EventArgs e)
        {
            mBackupFilesRetrieverPageLogic.BackupFileDoubleClicked();
        }

        /// <summary>
        /// Handle text changed in the search folder textbox.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        private void txtBackupDirectory_TextChanged(object sender, EventArgs e)
        {
            mBackupFilesRetrieverPageLogic.BackupLocationTextChanged();
        }

        #endregion

        #region Events

        public event EventHandler<System.EventArgs> BackupFileDoubleClicked;
        public event EventHandler<System.EventArgs> BackupLocationEnter;
        public event EventHandler<System.EventArgs> BackupLocationLeave;
        public event EventHandler<System.EventArgs> BackupLocationEscapeKeyDown;

        #endregion

        #region IPageView public methods

        /// <summary>
        /// Removes the location column from the backup files listview.
        /// </summary>
        public void RemoveLocationColumn()
        {
            // Throws when there is no second column; check IsLocationColumnAdded before calling.
            this.lvwBackupFileList.Columns.RemoveAt(1);
        }

        public void RaiseBackupFileDoubleClickedEvent()
        {
            // Checks for subscribers first because raising an event with none attached would
            // throw.
            if (BackupFileDoubleClicked != null)
            {
                BackupFileDoubleClicked(this, EventArgs.Empty);
            }
        }

        public void RaiseBackupLocationEnterEvent()
        {
            if (BackupLocationEnter != null)
            {
                BackupLocationEnter(this, EventArgs.Empty);
            }
        }

        public void RaiseBackupLocationLeaveEvent()
        {
            if (BackupLocationLeave != null)
            {
                BackupLocationLeave(this, EventArgs.Empty);
            }
        }

        public void RaiseBackupLocationEscapeKeyDownEvent()
        {
            if (BackupLocationEscapeKeyDown != null)
            {
                BackupLocationEscapeKeyDown(this, EventArgs.Empty);
            }
        }

        public void SelectBackupFile(string backupFileFullNameToSelect)
        {
            // Select and highlight the backup file in the listview.
            // If not found, do nothing.
            foreach (ListViewItem item in lvwBackupFileList.Items.Cast<ListViewItem>().Where(item => item.Tag.Equals(backupFileFullNameToSelect)))
            {
                item.Selected = true;
                item.EnsureVisible();

                break;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Override the default show behaviour for a <see cref="Page"/>.<para/>
        /// 
        /// Notifies the page logic that the page is shown.
        /// </summary>
        protected override void OnPageShown()
        {
            mBackupFilesRetrieverPageLogic.PageShown();
        }

        /// <summary>
        /// Handler for entering the folder textbox.
        /// </summary>
        /// <param name="sender">ignored</param>
        /// <param name="e">ignored</param>
        private void txtBackupDirectory_Enter(object sender, EventArgs e)
        {
            mBackupFilesRetrieverPageLogic.BackupLocationEnter();
        }

        /// <summary>
        /// Handler for pressing a key when the folder textbox has focus.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Contains the <see cref="System.Windows.Forms.KeyEventArgs"/>.</param>
        private void HandleKeyDown(object sender, KeyEventArgs e)
        {
            // Only the key code is passed on; modifier keys are not forwarded to the page logic.
            mBackupFilesRetrieverPageLogic.BackupLocationKeyDown(e.KeyCode);
        }
        #endregion
    }
}
