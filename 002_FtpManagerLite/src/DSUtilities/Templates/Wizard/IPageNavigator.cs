namespace DSUtilities.Templates.Wizard
{
    /// <summary>
    /// Decides which page follows or precedes the current one; null means stay.
    /// </summary>
    public interface IPageNavigator
    {
        IPage MoveNext();

        IPage MoveBack();
    }
}
