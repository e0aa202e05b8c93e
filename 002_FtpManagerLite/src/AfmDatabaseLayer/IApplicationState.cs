using System.Drawing;

namespace AfmDatabaseLayer
{
    /// <summary>
    /// Where and how large the main window was when the program closed.
    /// </summary>
    public interface IApplicationState
    {
        Point MainWindowLocation { get; set; }

        Size MainWindowSize { get; set; }
    }
}
