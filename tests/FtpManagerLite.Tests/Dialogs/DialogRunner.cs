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

        internal static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        internal static void Click(Control root, string buttonName)
        {
            Find<Button>(root, buttonName).PerformClick();
        }
    }
}
