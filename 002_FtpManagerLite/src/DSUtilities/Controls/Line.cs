/*
 * A separator whose orientation follows its shape: it fills its area with BorderColor, then draws
 * a one-pixel line of Color through the middle of the longer side. Changing either colour repaints
 * it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DSUtilities.Controls
{
    /// <summary>
    /// Separator: a line of Color drawn over a band of BorderColor.
    /// </summary>
    public class Line : Control
    {
        private Color _color = SystemColors.ControlDark;
        private Color _borderColor = SystemColors.Control;

        public Line()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            TabStop = false;
        }

        public Color Color
        {
            get { return _color; }
            set { _color = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Clearing with BorderColor paints the whole surface, so the control draws its own
            // background.
            e.Graphics.Clear(_borderColor);
            using (Pen pen = new Pen(_color))
            {
                // A control at least as wide as it is tall gets a horizontal line, so a square one
                // does too. A 100 x 2 control draws at y 1, and a 2 x 100 one draws a vertical
                // line at x 1.
                if (Width >= Height)
                {
                    e.Graphics.DrawLine(pen, 0, Height / 2, Width, Height / 2);
                }
                else
                {
                    e.Graphics.DrawLine(pen, Width / 2, 0, Width / 2, Height);
                }
            }
        }
    }
}
