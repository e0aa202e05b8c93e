using System.Windows.Forms;

namespace DSUtilities.CustomMessageBox
{
    /// <summary>
    /// Message box asking Yes or No; closing it answers No.
    /// </summary>
    public class YesNoMsgBox : CustomMessageBoxBase
    {
        public YesNoMsgBox(string text, string caption, MessageBoxIcon icon) : base(text, caption, icon)
        {
        }

        protected override void AddButtons()
        {
            AddButton("Yes", CustomDialogResult.Yes, DialogResult.Yes);
            AddButton("No", CustomDialogResult.No, DialogResult.No);
        }
    }
}
