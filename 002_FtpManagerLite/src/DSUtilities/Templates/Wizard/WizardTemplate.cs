using System;
using System.Drawing;
using System.Windows.Forms;

namespace DSUtilities.Templates.Wizard
{
    /// <summary>
    /// Wizard dialog with a main instruction on top, the page area and the Back, Next, Finish and
    /// Cancel buttons below. Subclasses apply their own texts and layout over these controls and
    /// override the Next and Back handlers.
    /// </summary>
    public class WizardTemplate : Wizard
    {
        protected Label lblMainInstruction;
        protected Panel pnlBase;
        protected Panel pnlBottomButtons;
        protected Button btnBack;
        protected Button btnNext;
        protected Button btnFinish;
        protected Button btnCancel;

        public WizardTemplate()
        {
            InitializeComponent();
            PageContainer = pnlBase;
        }

        protected virtual void btnNext_Click(object sender, EventArgs e)
        {
            MoveNext();
        }

        protected virtual void btnBack_Click(object sender, EventArgs e)
        {
            MoveBack();
        }

        private void InitializeComponent()
        {
            lblMainInstruction = new Label();
            pnlBase = new Panel();
            pnlBottomButtons = new Panel();
            btnBack = new Button();
            btnNext = new Button();
            btnFinish = new Button();
            btnCancel = new Button();
            pnlBottomButtons.SuspendLayout();
            SuspendLayout();
            // 
            // lblMainInstruction
            // 
            lblMainInstruction.Dock = DockStyle.Top;
            lblMainInstruction.Font = new Font(Font.FontFamily, 12F);
            lblMainInstruction.ForeColor = Color.FromArgb(0, 51, 153);
            lblMainInstruction.Name = "lblMainInstruction";
            lblMainInstruction.Padding = new Padding(10, 10, 10, 0);
            lblMainInstruction.Size = new Size(500, 45);
            // 
            // pnlBase
            // 
            pnlBase.BorderStyle = BorderStyle.FixedSingle;
            pnlBase.Dock = DockStyle.Fill;
            pnlBase.Name = "pnlBase";
            // 
            // pnlBottomButtons
            // 
            pnlBottomButtons.Controls.Add(btnBack);
            pnlBottomButtons.Controls.Add(btnNext);
            pnlBottomButtons.Controls.Add(btnFinish);
            pnlBottomButtons.Controls.Add(btnCancel);
            pnlBottomButtons.Dock = DockStyle.Bottom;
            pnlBottomButtons.Name = "pnlBottomButtons";
            pnlBottomButtons.Size = new Size(500, 44);
            // 
            // btnBack
            // 
            btnBack.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnBack.Location = new Point(251, 10);
            btnBack.Name = "btnBack";
            btnBack.Size = new Size(75, 23);
            btnBack.UseVisualStyleBackColor = true;
            btnBack.Click += btnBack_Click;
            // 
            // btnNext
            // 
            btnNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnNext.Location = new Point(332, 10);
            btnNext.Name = "btnNext";
            btnNext.Size = new Size(75, 23);
            btnNext.UseVisualStyleBackColor = true;
            btnNext.Click += btnNext_Click;
            // 
            // btnFinish
            // 
            btnFinish.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnFinish.Location = new Point(332, 10);
            btnFinish.Name = "btnFinish";
            btnFinish.Size = new Size(75, 23);
            btnFinish.UseVisualStyleBackColor = true;
            btnFinish.Visible = false;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(413, 10);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // WizardTemplate
            // 
            CancelButton = btnCancel;
            ClientSize = new Size(500, 380);
            Controls.Add(pnlBase);
            Controls.Add(pnlBottomButtons);
            Controls.Add(lblMainInstruction);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "WizardTemplate";
            StartPosition = FormStartPosition.CenterParent;
            pnlBottomButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
