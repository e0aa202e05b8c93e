/*
 * A general message box whose caption and buttons are set through properties before it is shown.
 * AddButtons maps DialogButtons to one of three button sets, each tied to a CustomDialogResult and
 * a framework DialogResult.
 */
using System.Windows.Forms;

namespace DSUtilities.CustomMessageBox
{
    /// <summary>
    /// Message box set up through its properties.
    /// </summary>
    public class CustomMessageBox : CustomMessageBoxBase
    {
        /// <summary>
        /// Another name for the form's caption.
        /// </summary>
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public CustomMessageBoxButtons DialogButtons { get; set; }

        protected override void AddButtons()
        {
            if (DialogButtons == CustomMessageBoxButtons.YesNo)
            {
                AddButton("Yes", CustomDialogResult.Yes, DialogResult.Yes);
                AddButton("No", CustomDialogResult.No, DialogResult.No);
            }
            else if (DialogButtons == CustomMessageBoxButtons.RemindMeLater)
            {
                // Restart now closes with DialogResult.OK and Remind me later with Cancel. Being
                // added last, Remind me later is also the result when the box is closed without a
                // button.
                AddButton("Restart now", CustomDialogResult.RestartNow, DialogResult.OK);
                AddButton("Remind me later", CustomDialogResult.RemindMeLater, DialogResult.Cancel);
            }
            else
            {
                // Ok is the enum's default value, so an unset DialogButtons shows this single OK
                // button.
                AddButton("OK", CustomDialogResult.Ok, DialogResult.OK);
            }
        }
    }
}
