/*
 * Abstraction for showing a message box and returning the DialogResult the user picked.
 */
using System.Windows.Forms;

namespace FtpManagerLite.ConnectionProfileManager.EditConnectionProfile
{
    public interface IMessageBox
    {
        DialogResult Show(string message, string title, MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon);
    }
}
