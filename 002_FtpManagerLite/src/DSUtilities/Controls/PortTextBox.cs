using System.Windows.Forms;

namespace DSUtilities.Controls
{
    /// <summary>
    /// Text box for a port number: digits only, at most five.
    /// </summary>
    public class PortTextBox : TextBox
    {
        public PortTextBox()
        {
            MaxLength = 5;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }
}
