using System;

namespace AfmDatabaseLayer
{
    /// <summary>
    /// Whether the profile explorer was expanded, and how wide (0 when never set).
    /// </summary>
    [Serializable]
    public class ProfileExplorerControlState
    {
        public ProfileExplorerControlState()
        {
            IsExpanded = true;
        }

        public bool IsExpanded { get; set; }

        public double Width { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as ProfileExplorerControlState;
            return other != null && IsExpanded == other.IsExpanded && Width.Equals(other.Width);
        }

        public override int GetHashCode()
        {
            return Width.GetHashCode();
        }
    }
}
