using System.Diagnostics;

namespace DSUtilities
{
    /// <summary>
    /// The product's links to the outside: help guide, web pages, and how it was installed.
    /// </summary>
    public sealed class ProductServices : IProductServices
    {
        private static readonly ProductServices _instance = new ProductServices();

        private ProductServices()
        {
        }

        public static ProductServices Instance
        {
            get { return _instance; }
        }

        public void ShowHelpGuide(string helpTopic)
        {
            OpenLink(ProductWebSite.GetHelpGuidePage(helpTopic));
        }

        /// <summary>
        /// Opens the link in the default web browser.
        /// </summary>
        public void OpenLink(string link)
        {
            Process.Start(link);
        }

        public void OpenTalnevelHomePage()
        {
            OpenLink(ProductWebSite.HomePage);
        }

        public bool IsRunningThroughWindowsStore()
        {
            return WindowsStore.IsInstalledFromStore();
        }
    }
}
