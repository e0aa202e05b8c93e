/*
 * The base of the program's modal message boxes. The constructor lays out an icon box, a message
 * label and a bottom button strip that flows right to left. Subclasses supply their buttons
 * through AddButtons, which OnLoad calls before it chooses the icon and sizes the form around the
 * label and the buttons. Each AddButton call makes the first button the Enter button and the
 * latest button the Escape button. It also stores a result that the button's click overwrites, and
 * ShowDialog reads that result after the modal loop ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DSUtilities.CustomMessageBox
{
    /// <summary>
    /// Modal message box: an icon, the message and a row of buttons. Closing it without a button
    /// gives the result of the last button added.
    /// </summary>
    public abstract class CustomMessageBoxBase : Form
    {
        private readonly PictureBox _iconPictureBox = new PictureBox();
        private readonly Label _messageLabel = new Label();
        private readonly FlowLayoutPanel _buttonsPanel = new FlowLayoutPanel();
        private MessageBoxIcon _messageBoxIcon;
        /// <summary>
        /// Holds the result of the last button added until a click replaces it.
        /// </summary>
        private CustomDialogResult _result;

        protected CustomMessageBoxBase()
        {
            _iconPictureBox.Location = new Point(12, 12);
            _iconPictureBox.Size = new Size(32, 32);
            _messageLabel.Location = new Point(56, 12);
            _buttonsPanel.Dock = DockStyle.Bottom;
            _buttonsPanel.FlowDirection = FlowDirection.RightToLeft;
            _buttonsPanel.Height = 40;
            _buttonsPanel.Padding = new Padding(6);
            Controls.Add(_iconPictureBox);
            Controls.Add(_messageLabel);
            Controls.Add(_buttonsPanel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Runs the layout constructor first, so the label exists before the message is stored in
        /// it.
        /// </summary>
        protected CustomMessageBoxBase(string text, string caption, MessageBoxIcon icon) : this()
        {
            Message = text;
            Text = caption;
            MessageBoxIcon = icon;
        }

        public string Message
        {
            get { return _messageLabel.Text; }
            set { _messageLabel.Text = value; }
        }

        public MessageBoxIcon MessageBoxIcon
        {
            get { return _messageBoxIcon; }
            set { _messageBoxIcon = value; }
        }

        /// <summary>
        /// Shows the box modally and returns the button it was closed with.
        /// </summary>
        public new CustomDialogResult ShowDialog()
        {
            // Each button's DialogResult closes the form on click, and its Click handler has
            // already set _result by then. Calls to ShowDialog(owner) reach Form's own method and
            // return a framework DialogResult instead.
            base.ShowDialog();
            return _result;
        }

        protected abstract void AddButtons();

        protected void AddButton(string text, CustomDialogResult result, DialogResult dialogResult)
        {
            Button button = new Button { Text = text, DialogResult = dialogResult, UseVisualStyleBackColor = true };
            button.Click += (sender, e) => _result = result;
            if (_buttonsPanel.Controls.Count == 0)
            {
                // Only the first button added becomes the Enter button.
                AcceptButton = button;
            }
            // Added right to left: the first button ends up rightmost, so keep the reading order.
            _buttonsPanel.Controls.Add(button);
            // Index 0 is the rightmost slot in a right-to-left flow, so buttons added as Yes then
            // No appear as "Yes No", with No on the right.
            _buttonsPanel.Controls.SetChildIndex(button, 0);
            // Each call replaces the Escape button, so the last button added ends up as it.
            CancelButton = button;
            // Sets the result that a close without any button returns; the last call wins.
            _result = result;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Buttons are added at load time, after the subclass constructors have set every
            // property AddButtons reads.
            AddButtons();
            _iconPictureBox.Image = GetIcon(_messageBoxIcon);
            _iconPictureBox.Visible = _iconPictureBox.Image != null;
            // Without an icon the message moves left to the icon's spot.
            _messageLabel.Left = _iconPictureBox.Visible ? 56 : 12;
            _messageLabel.Size = _messageLabel.GetPreferredSize(new Size(400, 0));
            // Each button is counted as 87 px, plus 12 px: two buttons need 186 px.
            int buttonsWidth = _buttonsPanel.Controls.Count * 87 + 12;
            // The width fits the wider of the message (plus a 12 px margin) and the buttons. The
            // height is the taller of the label and the 44 px icon bottom, plus 12 and the 40 px
            // button strip.
            ClientSize = new Size(Math.Max(_messageLabel.Right + 12, buttonsWidth),
                Math.Max(_messageLabel.Bottom, _iconPictureBox.Bottom) + 12 + _buttonsPanel.Height);
            base.OnLoad(e);
        }

        private static Image GetIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Information:
                    return SystemIcons.Information.ToBitmap();
                case MessageBoxIcon.Question:
                    return SystemIcons.Question.ToBitmap();
                case MessageBoxIcon.Warning:
                    return SystemIcons.Warning.ToBitmap();
                case MessageBoxIcon.Error:
                    return SystemIcons.Error.ToBitmap();
                default:
                    // None and any other icon value show no picture.
                    return null;
            }
        }
    }
}
