/*
 * Exposes user32's SendMessage, which sends a window message to a handle and returns the
 * receiver's result.
 */
using System;
using System.Runtime.InteropServices;

namespace ExportProgressWizard
{
    internal static class NativeMethods
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }
}
