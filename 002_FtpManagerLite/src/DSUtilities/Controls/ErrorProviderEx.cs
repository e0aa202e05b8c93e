using System.ComponentModel;
using System.Windows.Forms;

namespace DSUtilities.Controls
{
    /// <summary>
    /// Error provider that can also take the error off a single control.
    /// </summary>
    public class ErrorProviderEx : ErrorProvider
    {
        public ErrorProviderEx(IContainer container) : base(container)
        {
        }

        public void RemoveError(Control control)
        {
            SetError(control, string.Empty);
        }
    }
}
