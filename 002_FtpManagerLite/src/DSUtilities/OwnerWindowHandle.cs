using System;
using System.Windows.Forms;

namespace DSUtilities
{
    /// <summary>
    /// A window handle that Windows Forms dialogs can take as their owner.
    /// </summary>
    public class OwnerWindowHandle : IWin32Window
    {
        public OwnerWindowHandle(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }
    }
}
