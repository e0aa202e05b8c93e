/*
 * Holds the backup file name, folder and chosen profiles from the export options page; the options
 * navigator's MoveNext copies all three onto the progress page's data.
 */
namespace ExportOptionsModels
{
    #region Using Directives

    using System.Collections.Generic;

    using BackupRestore;

    using TransferProfiles;

    #endregion

    internal sealed class ExportOptionsPageData : IBackupRestorePageData, DSUtilities.Templates.Wizard.IPageData
    {
        public string BackupFileName
        {
            get;
            set;
        }

        public string BackupLocation
        {
            get;
            set;
        }

        public List<ITransferProfile> SelectedProfiles
        {
            get;
            set;
        }
    }
}
