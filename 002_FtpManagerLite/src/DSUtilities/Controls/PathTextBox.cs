using System.Windows.Forms;

namespace DSUtilities.Controls
{
    /// <summary>
    /// Text box for a folder path or a name, completing folder paths from the file system.
    /// </summary>
    public class PathTextBox : TextBox
    {
        public PathTextBox()
        {
            AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
        }

        public bool ShowCueBanner { get; set; }

        public ValidationType ValidationType { get; set; }
    }
}
