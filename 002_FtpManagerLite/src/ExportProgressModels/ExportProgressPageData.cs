/*
 * Holds what the options navigator copies in; the progress page joins folder and name into the
 * backup file path.
 */
namespace ExportProgressModels
{
    #region Using Directives

    using System.Collections.Generic;

    using BackupImportData;

    using TransferProfiles;

    #endregion

    internal sealed class ExportProgressPageData : IBackupImportPageData, DSUtilities.Templates.Wizard.IPageData
    {
        public string BackupFileName
        {
            get; set;
        }

        public string BackupLocation
        {
            get; set;
        }

        /// <summary>
        /// Passed to the profile exporter; its Count is the total the page shows.
        /// </summary>
        public List<ITransferProfile> SelectedProfiles
        {
            get;set;
        }
    }
}
