// Stand-in: the program's native-methods class sends Win32 window messages (user32 SendMessage),
// which Mono cannot serve: its own user32 stand-in only prints the call. The message is not sent;
// the call does nothing.
using System;

namespace ExportProgressWizard
{
    internal static class NativeMethods
    {
        /// <summary>
        /// Stands for SendMessage(hWnd, msg, wParam, lParam); sends nothing and returns zero.
        /// </summary>
        internal static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            return IntPtr.Zero;
        }
    }
}
