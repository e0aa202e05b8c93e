/*
 * Stores the main window's location and size, starting at 1024 by 700, and compares both values in
 * Equals.
 */
using System;
using System.Drawing;

namespace AfmDatabaseLayer
{
    /// <inheritdoc />
    [Serializable]
    public class ApplicationState : IApplicationState
    {
        public ApplicationState()
        {
            MainWindowSize = new Size(1024, 700);
        }

        public Point MainWindowLocation { get; set; }

        public Size MainWindowSize { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as ApplicationState;
            return other != null && MainWindowLocation == other.MainWindowLocation && MainWindowSize == other.MainWindowSize;
        }

        public override int GetHashCode()
        {
            // XOR of both hashes, using the same two values as Equals, so equal states always hash
            // alike.
            return MainWindowLocation.GetHashCode() ^ MainWindowSize.GetHashCode();
        }
    }
}
