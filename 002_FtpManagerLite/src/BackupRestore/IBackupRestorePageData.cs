/*
 * Wizard page data for a backup restore: the backup file's name and location and the chosen
 * transfer profiles.
 */
using System.Collections.Generic;
using DSUtilities.Templates.Wizard;
using TransferProfiles;

namespace BackupRestore
{
    interface IBackupRestorePageData : IPageData
    {
        string BackupFileName { get; set; }
        string BackupLocation { get; set; }
        List<ITransferProfile> SelectedProfiles { get; set; }
    }
}
