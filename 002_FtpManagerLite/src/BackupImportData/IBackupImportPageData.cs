/*
 * Wizard page data for a backup import: the backup file's name and location and the chosen
 * transfer profiles.
 */
using System.Collections.Generic;
using DSUtilities.Templates.Wizard;
using TransferProfiles;

namespace BackupImportData
{
    interface IBackupImportPageData : IPageData
    {
        string BackupFileName { get; set; }
        string BackupLocation { get; set; }
        List<ITransferProfile> SelectedProfiles { get; set; }
    }
}
