/*
 * Draws a section caption at the left edge with a one-pixel line from its end to the right edge,
 * both centred vertically. The control is repainted on every resize, text change or line colour
 * change.
 */
using System.Drawing;
using System.Windows.Forms;
using DSUtilities.Controls.Themes;

namespace DSUtilities.Controls
{
    /// <summary>
    /// Group caption followed by a horizontal line that separates parts of a dialog.
    /// </summary>
    public class GroupLine : Control
    {
        private Color _lineColor = SystemColors.ControlDark;

        public GroupLine()
        {
            // ResizeRedraw keeps the line spanning the full width. SupportsTransparentBackColor
            // must be set before the next line, because Control rejects a transparent BackColor
            // without it.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            TabStop = false;
        }

        public string CustomXmlPath { get; set; }

        public ControlsTheme SelectedTheme { get; set; }

        public Color LineColor
        {
            get { return _lineColor; }
            set { _lineColor = value; Invalidate(); }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            // The caption width moves the line's start, so new text needs a repaint.
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Without text the line starts at x 0 and spans the whole control.
            int lineStart = 0;
            if (!string.IsNullOrEmpty(Text))
            {
                // The caption is centred vertically: a 20 px high control with a 14 px font draws
                // it at y 3.
                TextRenderer.DrawText(e.Graphics, Text, Font, new Point(0, (Height - Font.Height) / 2), ForeColor);
                // The line begins 2 px after the measured caption; a 60 px caption starts it at x
                // 62.
                lineStart = TextRenderer.MeasureText(e.Graphics, Text, Font).Width + 2;
            }
            using (Pen pen = new Pen(_lineColor))
            {
                e.Graphics.DrawLine(pen, lineStart, Height / 2, Width, Height / 2);
            }
        }
    }
}
