using System;

namespace Example
{
    /// <summary>
    /// The start: does the WPF main window's part for its Windows Forms dialogs.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            Console.WriteLine("usage: Example <verb>");
            return 1;
        }
    }
}
