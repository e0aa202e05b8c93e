using System;
using System.Windows.Forms;

namespace FtpManagerLite.Tests.Dialogs
{
    /// <summary>
    /// Shows a real dialog modally and acts on it once it is on screen, as a user would.
    /// </summary>
    internal static class DialogRunner
    {
        internal static DialogResult ShowDialog(Form form, Action userActions)
        {
            form.Shown += (sender, e) => userActions();
            return form.ShowDialog();
        }

        internal static void Click(Control root, string buttonName)
        {
            Ui.Find<Button>(root, buttonName).PerformClick();
        }
    }
}
