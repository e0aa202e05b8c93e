using System.Collections.Generic;
using System.Linq;
using DSUtilities.Templates.Wizard;

namespace FtpManagerLite.ConnectionProfileManager.ImportProfiles.ProfileRetriever
{
    /// <summary>
    /// Reads the saved profiles from one backup file; the result tells whether reading worked.
    /// </summary>
    public interface IProfilesRetriever
    {
        /// <summary>
        /// Retrives the profiles from a backup file 
        /// </summary>
        /// <param name="backupFileFullName">File name of the backup file</param>
        /// <returns>List of profiles inside the backup files</returns>
        ProfilesRetrieveResult Retrieve(string backupFileFullName);
    }
}
