namespace DSUtilities.Controls
{
    /// <summary>
    /// What a PathTextBox holds.
    /// </summary>
    public enum ValidationType
    {
        Folder,
        ValidateDirectoryExist
    }
}
