using System.Collections.Generic;
using TransferProfiles;

namespace FtpManagerLite.ConnectionProfileManager.ImportProfiles
{
    /// <summary>
    /// Static class holding the data, common for various Import wizard's parts.
    /// </summary>
    public static class ImportWizardData
    {
        #region Public Properties

        /// <summary>
        /// Static fields are shared by every wizard instance in the process, so values left by one
        /// import remain visible to the next until overwritten.
        /// </summary>
        private static string _backupFileFullName;
        private static bool _shouldRemovePreviousProfiles;
        /// <summary>
        /// Starts as null; readers must handle the case where no page has assigned a list yet.
        /// </summary>
        private static List<ITransferProfile> _profilesToImport;

        /// <summary>
        /// Contains full path to backup 
        /// </summary>
        public static string BackupFileFullName
        {
            get { return _backupFileFullName; }
            set { _backupFileFullName = value; }
        }

        /// <summary>
        /// Flag indicating whether to remove previous profiles
        /// </summary>
        public static bool ShouldRemovePreviousProfiles
        {
            get { return _shouldRemovePreviousProfiles; }
            set { _shouldRemovePreviousProfiles = value; }
        }

        /// <summary>
        /// List of profiles to be imported
        /// </summary>
        public static List<ITransferProfile> ProfilesToImport
        {
            get { return _profilesToImport; }
            set { _profilesToImport = value; }
        }

        #endregion
    }
}
