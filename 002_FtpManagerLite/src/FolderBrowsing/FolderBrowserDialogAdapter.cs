using System.Runtime.CompilerServices;
using System.Windows.Forms;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.BackupFileRetriever;

namespace FolderBrowsing
{
    /// <summary>
    /// Wraps the Windows Forms folder dialog behind IFolderBrowserDialog so callers can use an
    /// interface instead of the concrete dialog.
    /// </summary>
    internal sealed class FolderBrowserDialogAdapter : IFolderBrowserDialog
    {
        private readonly FolderBrowserDialog folderBrowserDialog;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal FolderBrowserDialogAdapter()
        {
            // One dialog instance is kept for the adapter's lifetime, so SelectedPath carries over
            // between ShowDialog calls.
            folderBrowserDialog = new FolderBrowserDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize(string description, bool showNewFolderButton)
        {
            // Must be called before ShowDialog for the description and button setting to take
            // effect.
            this.folderBrowserDialog.Description = description;
            this.folderBrowserDialog.ShowNewFolderButton = showNewFolderButton;
        }

        public string SelectedPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return folderBrowserDialog.SelectedPath; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { folderBrowserDialog.SelectedPath = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DialogResult ShowDialog()
        {
            return folderBrowserDialog.ShowDialog();
        }
    }
}
