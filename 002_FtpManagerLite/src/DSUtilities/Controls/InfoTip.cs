using System.Drawing;
using System.Windows.Forms;

namespace DSUtilities.Controls
{
    /// <summary>
    /// Small information icon placed beside a control.
    /// </summary>
    public class InfoTip : PictureBox
    {
        public InfoTip()
        {
            Image = SystemIcons.Information.ToBitmap();
            SizeMode = PictureBoxSizeMode.Zoom;
        }
    }
}
