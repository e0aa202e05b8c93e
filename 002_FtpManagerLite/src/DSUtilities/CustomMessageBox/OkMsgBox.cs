/*
 * An OK-only box: its one button is both the Enter and the Escape button and the stored result, so
 * every way of closing it returns CustomDialogResult.Ok.
 */
using System.Windows.Forms;

namespace DSUtilities.CustomMessageBox
{
    /// <summary>
    /// Message box with an OK button.
    /// </summary>
    public class OkMsgBox : CustomMessageBoxBase
    {
        public OkMsgBox(string text, string caption, MessageBoxIcon icon) : base(text, caption, icon)
        {
        }

        protected override void AddButtons()
        {
            AddButton("OK", CustomDialogResult.Ok, DialogResult.OK);
        }
    }
}
