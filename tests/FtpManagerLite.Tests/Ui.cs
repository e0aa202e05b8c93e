using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace FtpManagerLite.Tests
{
    /// <summary>
    /// Drives Windows Forms the way a user would: reads the designer's fields, clicks buttons,
    /// pumps messages, and handles the modal dialogs the code under test opens.
    /// </summary>
    internal static class Ui
    {
        internal static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// The one control of that name under <paramref name="root"/>.
        /// </summary>
        internal static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        internal static void Click(object owner, string buttonField)
        {
            Field<Button>(owner, buttonField).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Pumps messages until the condition holds (or 20 s pass).
        /// </summary>
        internal static void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(20))
                {
                    throw new TimeoutException();
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs the action on the next modal dialog of type T that the code under test shows,
        /// from inside its message loop; the action must close it.
        /// </summary>
        internal static void OnDialog<T>(Action<T> action) where T : Form
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Modal);
                if (dialog == null)
                {
                    return;
                }
                Application.Idle -= idle;
                action(dialog);
            };
            Application.Idle += idle;
        }
    }
}
