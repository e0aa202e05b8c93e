using System.Windows.Forms;

namespace DSUtilities.Controls
{
    /// <summary>
    /// Text box whose tool tip is shown as a balloon.
    /// </summary>
    public class BalloonToolTipTextBox : TextBox
    {
    }
}
