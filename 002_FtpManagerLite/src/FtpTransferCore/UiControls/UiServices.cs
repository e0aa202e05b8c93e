using System.Linq;
using System.Windows.Forms;

namespace FtpTransferCore.UiControls
{
    /// <summary>
    /// What the program's windows are doing.
    /// </summary>
    public static class UiServices
    {
        public static bool IsAnyDialogOpen()
        {
            return Application.OpenForms.Cast<Form>().Any(form => form.Modal);
        }

        public static bool IsAnyWindowOpen()
        {
            return Application.OpenForms.Cast<Form>().Any(form => !form.Modal && form.Visible);
        }

        /// <summary>
        /// Shows the wait cursor until the program is idle again.
        /// </summary>
        public static void SetBusyState()
        {
            Cursor.Current = Cursors.WaitCursor;
        }
    }
}
