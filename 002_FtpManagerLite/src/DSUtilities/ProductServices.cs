using System;
using System.Windows.Forms;
using DSUtilities.CustomMessageBox;

namespace DSUtilities
{
    /// <summary>
    /// The product's links to the outside: help guide, web pages, and how it was installed.
    /// </summary>
    public sealed class ProductServices : IProductServices
    {
        private static readonly ProductServices _instance = new ProductServices();

        private ProductInformation _productInformation = new ProductInformation();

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
            DefaultWebBrowser.Open(link);
        }

        public void OpenTalnevelHomePage()
        {
            OpenLink(ProductWebSite.HomePage);
        }

        /// <summary>
        /// Sets the product the links and the about dialog are for.
        /// </summary>
        public void Initialize(ProductInformation productInformation)
        {
            _productInformation = productInformation;
        }

        public void OpenSupportForumPage()
        {
            OpenLink(_productInformation.SupportForumURL);
        }

        public void OpenTechnicalSupportWebPage()
        {
            OpenLink(ProductWebSite.TechnicalSupportPage);
        }

        public void OpenTalneVelNewsLetterWebPage()
        {
            OpenLink(ProductWebSite.NewsletterPage);
        }

        public void CheckForUpdates()
        {
            new Updater.AutoUpdater(_productInformation, new Updater.UpdateHelper(_productInformation).NotificationFormLinks).Start();
        }

        /// <summary>
        /// Shows the product's name and version with the given description.
        /// </summary>
        public void ShowAboutDialog(string productDescription, bool showLicenseInformation)
        {
            string message = string.Format("{0} {1}{2}{2}{3}", _productInformation.LongName, _productInformation.CurrentVersion, Environment.NewLine, productDescription);
            using (var aboutDialog = new OkMsgBox(message, _productInformation.LongName, MessageBoxIcon.Information))
            {
                aboutDialog.ShowDialog();
            }
        }

        public bool IsRunningThroughWindowsStore()
        {
            return WindowsStore.IsInstalledFromStore();
        }
    }
}
