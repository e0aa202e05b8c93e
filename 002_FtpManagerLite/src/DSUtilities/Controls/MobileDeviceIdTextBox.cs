using System.Windows.Forms;

namespace DSUtilities.Controls
{
    /// <summary>
    /// Text box for a mobile device ID: letters and digits only.
    /// </summary>
    public class MobileDeviceIdTextBox : TextBox
    {
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsLetterOrDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }
}
