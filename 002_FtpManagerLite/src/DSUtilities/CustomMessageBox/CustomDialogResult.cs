namespace DSUtilities.CustomMessageBox
{
    /// <summary>
    /// The button a custom message box was closed with.
    /// </summary>
    public enum CustomDialogResult
    {
        Ok,
        Yes,
        No,
        RestartNow,
        RemindMeLater
    }
}
