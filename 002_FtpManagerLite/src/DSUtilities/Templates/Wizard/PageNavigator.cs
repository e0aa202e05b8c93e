namespace DSUtilities.Templates.Wizard
{
    /// <summary>
    /// Navigator that reaches the pages through the wizard it belongs to.
    /// </summary>
    public abstract class PageNavigator : IPageNavigator
    {
        public Wizard Wizard { get; set; }

        public abstract IPage MoveNext();

        public abstract IPage MoveBack();
    }
}
