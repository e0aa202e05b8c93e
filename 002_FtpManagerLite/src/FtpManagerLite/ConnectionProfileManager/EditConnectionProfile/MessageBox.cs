/*
 * Shows a message through the platform MessageBox for every button set except Yes/No, which goes
 * to a CustomMessageBox instead. On that path the caller's icon is ignored, and the custom result
 * is reduced to DialogResult.Yes or DialogResult.No.
 */
using System.Windows.Forms;
using DSUtilities.CustomMessageBox;

namespace FtpManagerLite.ConnectionProfileManager.EditConnectionProfile
{
    /// <summary>
    /// Класс MessageBox
    /// </summary>
    public sealed class MessageBox : IMessageBox
    {
        /// <summary>
        /// Показ сообщения; для кнопок Да/Нет используется собственное окно сообщения
        /// </summary>
        /// <param name="message">Текст сообщения</param>
        /// <param name="title">Заголовок</param>
        /// <param name="messageBoxButtons">Кнопки</param>
        /// <param name="messageBoxIcon">Иконка</param>
        /// <returns>Результат диалога</returns>
        public DialogResult Show(string message, string title, MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon)
        {
            // Non-Yes/No calls return the standard dialog's result unchanged.
            if (messageBoxButtons != MessageBoxButtons.YesNo)
            {
                return System.Windows.Forms.MessageBox.Show(message, title, messageBoxButtons, messageBoxIcon);
            }

            // Question is fixed here, whatever icon was passed in.
            var customMessageBox = new CustomMessageBox
            {
                Title = title,
                Message = message,
                MessageBoxIcon = MessageBoxIcon.Question,
                DialogButtons = CustomMessageBoxButtons.YesNo
            };

            // Any custom result other than Yes, including closing the window, is reported as No.
            if (customMessageBox.ShowDialog() != CustomDialogResult.Yes)
            {
                return DialogResult.No;
            }
            return DialogResult.Yes;
        }
    }
}
