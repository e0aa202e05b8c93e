/*
 * Holds what reading a backup yields: the quick-connect profiles that can be imported, and whether
 * the file also held automated or recorded transfer profiles, which are left out.
 */
using System.Collections.Generic;
using TransferProfiles;

namespace FtpManagerLite.ConnectionProfileManager.ImportProfiles.ProfileRetriever
{
    public sealed class ProfilesRetrieveResult
    {
        public IList<QuickConnectProfile> ImportedProfiles { get; private set; }
        public bool IsAnyUnsupportedProfileFound { get; private set; }

        public ProfilesRetrieveResult(IList<QuickConnectProfile> importedProfiles, bool isAnyUnsupportedProfileFound)
        {
            IsAnyUnsupportedProfileFound = isAnyUnsupportedProfileFound;
            ImportedProfiles = importedProfiles;
        }
    }
}
