namespace DSUtilities.Templates.Wizard
{
    /// <summary>
    /// Data a wizard page hands to the navigator that moves away from it.
    /// </summary>
    public interface IPageData
    {
    }
}
