// Stand-in: the program's native-methods class (its names are obfuscated) sends Win32 window
// messages, which Mono cannot serve. The message is not sent; the call does nothing.
using System;

namespace v2CJwxTjIOa2rCV6KL
{
    internal static class xDO3ORF8b9XR3RMBbf
    {
        /// <summary>
        /// Stands for SendMessage(hWnd, msg, wParam, lParam); sends nothing and returns zero.
        /// </summary>
        internal static IntPtr c7h82RC0Pq(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            return IntPtr.Zero;
        }
    }
}
