namespace DSUtilities.CustomMessageBox
{
    /// <summary>
    /// The buttons a CustomMessageBox offers.
    /// </summary>
    public enum CustomMessageBoxButtons
    {
        Ok,
        YesNo,
        RemindMeLater
    }
}
