using System;

namespace DSUtilities.Templates.Wizard
{
    /// <summary>
    /// A page hosted by a wizard.
    /// </summary>
    public interface IPage
    {
        IPageNavigator PageNavigator { get; }

        bool ValidatePage();

        IPageData GetPageData();

        bool Focus();

        void HidePage();

        event EventHandler<PageStatusChangedEventArgs> PageStatusChanged;
    }
}
