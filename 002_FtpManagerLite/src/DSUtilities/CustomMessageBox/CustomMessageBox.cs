using System.Windows.Forms;

namespace DSUtilities.CustomMessageBox
{
    /// <summary>
    /// Message box set up through its properties.
    /// </summary>
    public class CustomMessageBox : CustomMessageBoxBase
    {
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
            else
            {
                AddButton("OK", CustomDialogResult.Ok, DialogResult.OK);
            }
        }
    }
}
