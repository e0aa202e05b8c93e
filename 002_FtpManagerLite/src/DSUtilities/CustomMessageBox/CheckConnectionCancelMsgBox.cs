using System.Windows.Forms;

namespace DSUtilities.CustomMessageBox
{
    /// <summary>
    /// Message box for an unreachable location: Retry after checking the connection, or Cancel.
    /// Its ShowDialog(owner) answers DialogResult.Retry or DialogResult.Cancel.
    /// </summary>
    public class CheckConnectionCancelMsgBox : CustomMessageBoxBase
    {
        public CheckConnectionCancelMsgBox(string text, string caption, MessageBoxIcon icon) : base(text, caption, icon)
        {
        }

        protected override void AddButtons()
        {
            AddButton("Retry", CustomDialogResult.Yes, DialogResult.Retry);
            AddButton("Cancel", CustomDialogResult.No, DialogResult.Cancel);
        }
    }
}
