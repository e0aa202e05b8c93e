using System;

namespace DSUtilities.Templates.Wizard
{
    /// <summary>
    /// The page host; navigation itself comes from IPageNavigator, which the wizard interfaces add.
    /// </summary>
    public interface IWizard
    {
        IPage CurrentPage { get; }

        void AddPage(IPage page);

        void ShowPage(IPage page);

        /// <summary>
        /// Returns the added page of the given type, or null.
        /// </summary>
        IPage GetPage(Type pageType);
    }
}
