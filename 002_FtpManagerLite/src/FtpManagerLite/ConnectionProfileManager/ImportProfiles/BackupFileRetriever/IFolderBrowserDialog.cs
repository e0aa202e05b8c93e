/*
 * Folder picker abstraction with description and new-folder options, a settable selected path and
 * a modal ShowDialog.
 */
using System.Windows.Forms;

namespace FtpManagerLite.ConnectionProfileManager.ImportProfiles.BackupFileRetriever
{
    public interface IFolderBrowserDialog
    {
        void Initialize(string description, bool showNewFolderButton);

        string SelectedPath { get; set; }

        DialogResult ShowDialog();
    }
}
