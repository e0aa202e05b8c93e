/*
 * Wraps the framework's FolderBrowserDialog. Each ShowDialog call creates a new dialog and copies
 * the path, description and new-folder option into it. After the user closes it, the chosen path
 * is copied back only when the user confirmed. The framework dialog is disposed at the end of
 * every call.
 */
using System.Windows.Forms;

namespace DSUtilities.Controls.FolderBrowserDialogEx
{
    /// <summary>
    /// Folder browser dialog that also carries the longest path its caller accepts (the caller
    /// checks it).
    /// </summary>
    public class FolderBrowserDialogEx
    {
        public FolderBrowserDialogEx()
        {
            // The New Folder button is offered unless the caller turns it off.
            ShowNewFolderButton = true;
        }

        public string SelectedPath { get; set; }

        public string Description { get; set; }

        public bool ShowNewFolderButton { get; set; }

        public int MaxLength { get; set; }

        public DialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = SelectedPath;
                dialog.Description = Description;
                dialog.ShowNewFolderButton = ShowNewFolderButton;
                // A null owner falls back to the overload that needs no parent window.
                DialogResult result = owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                {
                    // On Cancel, SelectedPath keeps the value it had before the dialog opened.
                    SelectedPath = dialog.SelectedPath;
                }
                return result;
            }
        }
    }
}
