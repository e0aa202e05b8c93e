namespace ExportCompletionNavigation
{
    #region Using Directives

    using DSUtilities.Templates.Wizard;

    using Wizard = DSUtilities.Templates.Wizard.Wizard;

    #endregion

    /// <summary>
    /// Provides functionality to navigate between the pages of Export profiles Wizard
    /// </summary>
    /// <seealso cref="PageNavigator" />
    internal sealed class ExportCompletionPageNavigator : PageNavigator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportCompletionPageNavigator" /> class.
        /// </summary>
        /// <param name="wizard">The <see cref="Wizard" /> instance</param>
        internal ExportCompletionPageNavigator(Wizard wizard)
        {
            base.Wizard = wizard;
        }

        /// <summary>
        /// Shows the next page
        /// </summary>
        public override IPage MoveNext()
        {
            // Returning null keeps the wizard on the completion page; there is no later page.
            return null;
        }

        /// <summary>
        /// Move to the previous page
        /// </summary>
        public override IPage MoveBack()
        {
            // Going back skips the progress page and hides it, returning the user to the folder
            // page.
            IPage folderPage = base.Wizard.GetPage(typeof(ProfileExportPages.ExportFolderPage));
            var progressPage = base.Wizard.GetPage(typeof(ExportProgressWizard.ExportProgressPage));
            progressPage.HidePage();

            return folderPage;
        }
    }
}
