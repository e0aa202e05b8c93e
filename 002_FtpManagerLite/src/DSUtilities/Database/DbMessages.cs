using System.Windows.Forms;
using DSUtilities.CustomMessageBox;
using FtpManagerLite.StringResources;

namespace DSUtilities.Database
{
    /// <summary>
    /// Messages about the data store that the user must see before the program stops.
    /// </summary>
    public static class DbMessages
    {
        public static void ShowDbFileAccessDeniedMsg()
        {
            string message = string.Format("{0} {1}", Strings.YouDoNotHaveEnoughPermissionsTo, Strings.ApplicationDatabaseFile);
            using (var messageBox = new OkMsgBox(message, Strings.ChangeAccessPermission, MessageBoxIcon.Warning))
            {
                messageBox.ShowDialog();
            }
        }
    }
}
