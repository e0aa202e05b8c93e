/*
 * Builds a fixed-size dialog, centred on its parent and kept out of the taskbar, with a white
 * control area holding the heading above a grey 45-pixel command strip docked at the bottom.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DSUtilities.Templates
{
    /// <summary>
    /// Dialog with a heading over a control area and a command area below for the buttons.
    /// Subclasses fill both areas and apply their own texts and layout over these controls.
    /// </summary>
    public class ThemedFormTemplate : Form
    {
        protected Label lblHeading;
        protected Panel pnlCommandArea;
        protected Panel pnlControlArea;

        public ThemedFormTemplate()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblHeading = new Label();
            pnlCommandArea = new Panel();
            pnlControlArea = new Panel();
            pnlControlArea.SuspendLayout();
            SuspendLayout();
            // 
            // lblHeading
            // 
            lblHeading.AutoSize = true;
            lblHeading.Font = new Font(Font.FontFamily, 12F);
            lblHeading.ForeColor = Color.FromArgb(0, 51, 153);
            lblHeading.Location = new Point(12, 12);
            lblHeading.Name = "lblHeading";
            // 
            // pnlCommandArea
            // 
            pnlCommandArea.BackColor = SystemColors.Control;
            pnlCommandArea.Dock = DockStyle.Bottom;
            pnlCommandArea.Name = "pnlCommandArea";
            pnlCommandArea.Size = new Size(450, 45);
            // 
            // pnlControlArea
            // 
            pnlControlArea.BackColor = SystemColors.Window;
            pnlControlArea.Controls.Add(lblHeading);
            pnlControlArea.Dock = DockStyle.Fill;
            pnlControlArea.Name = "pnlControlArea";
            // 
            // ThemedFormTemplate
            // 
            ClientSize = new Size(450, 300);
            Controls.Add(pnlControlArea);
            Controls.Add(pnlCommandArea);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ThemedFormTemplate";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            pnlControlArea.ResumeLayout(false);
            pnlControlArea.PerformLayout();
            ResumeLayout(false);
        }
    }
}
