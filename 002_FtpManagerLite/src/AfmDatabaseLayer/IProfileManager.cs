/*
 * Declares the profile operations that ProfileManager implements: listing, adding, updating and
 * removing profiles by GUID, checking names case-insensitively and building unique numbered names.
 */
using System.Collections.Generic;
using TransferProfiles;

namespace AfmDatabaseLayer
{
    /// <summary>
    /// The stored connection profiles.
    /// </summary>
    public interface IProfileManager
    {
        IEnumerable<ITransferProfile> TransferProfiles { get; }

        void AddProfile(ITransferProfile profile);

        void UpdateProfile(ITransferProfile profile);

        void RemoveProfile(string profileGuid);

        bool ProfileWithSameNameAlreadyExists(string profileName);

        string GetUniqueProfileName(string profileName);
    }
}
