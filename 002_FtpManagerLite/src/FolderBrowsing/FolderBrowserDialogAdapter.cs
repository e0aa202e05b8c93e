/*
 * Wraps a WinForms FolderBrowserDialog behind IFolderBrowserDialog, so callers can set its
 * description and new-folder button, preset or read the selected path, and show it modally without
 * touching the dialog type itself.
 */
using System.Windows.Forms;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.BackupFileRetriever;

namespace FolderBrowsing
{
    internal sealed class FolderBrowserDialogAdapter : IFolderBrowserDialog
    {
        private readonly FolderBrowserDialog folderBrowserDialog;

        internal FolderBrowserDialogAdapter()
        {
            folderBrowserDialog = new FolderBrowserDialog();
        }

        /// <summary>
        /// Settings apply to the next ShowDialog call, so call this before showing the dialog.
        /// </summary>
        public void Initialize(string description, bool showNewFolderButton)
        {
            this.folderBrowserDialog.Description = description;
            this.folderBrowserDialog.ShowNewFolderButton = showNewFolderButton;
        }

        public string SelectedPath
        {
            get { return folderBrowserDialog.SelectedPath; }
            set { folderBrowserDialog.SelectedPath = value; }
        }

        public DialogResult ShowDialog()
        {
            return folderBrowserDialog.ShowDialog();
        }
    }
}
