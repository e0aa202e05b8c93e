using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using DSUtilities.Database;
using TransferProfiles;

namespace AfmDatabaseLayer
{
    /// <summary>
    /// Keeps the connection profiles in the data store. Safe to call from worker threads; its
    /// events are raised on the calling thread.
    /// </summary>
    public sealed class ProfileManager : IProfileManager
    {
        /// <summary>
        /// The data store's table of the profiles.
        /// </summary>
        internal const string ProfilesTable = "TransferProfiles";
        private const string SequenceSeparator = " - ";

        private static readonly ProfileManager _instance = new ProfileManager();
        private static readonly Regex SequenceNumberPattern = new Regex(@"^(.*) - \d+$");

        private readonly object _lock = new object();
        private DatabaseLayer _databaseLayer;
        private List<ITransferProfile> _profiles = new List<ITransferProfile>();

        private ProfileManager()
        {
        }

        public event EventHandler<ProfileEventArgs> ProfileAdded;

        public event EventHandler<ProfileEventArgs> ProfileDeleted;

        public static ProfileManager Instance
        {
            get { return _instance; }
        }

        public IEnumerable<ITransferProfile> TransferProfiles
        {
            get
            {
                lock (_lock)
                {
                    return _profiles.ToList();
                }
            }
        }

        /// <summary>
        /// The profile chosen in the profile explorer.
        /// </summary>
        public string SelectedProfileGuid { get; set; }

        /// <summary>
        /// Loads the profiles from the data store, which must have been initialised.
        /// </summary>
        public void Initialize(DatabaseLayer databaseLayer)
        {
            lock (_lock)
            {
                _databaseLayer = databaseLayer;
                _profiles = (List<ITransferProfile>)databaseLayer.Read(ProfilesTable) ?? new List<ITransferProfile>();
            }
        }

        /// <summary>
        /// The stored profile with this GUID, or null.
        /// </summary>
        public ITransferProfile GetProfile(string profileGuid)
        {
            lock (_lock)
            {
                return _profiles.FirstOrDefault(p => p.ProfileGuid == profileGuid);
            }
        }

        /// <summary>
        /// The chosen profile, or null when none is chosen or it no longer exists.
        /// </summary>
        public ITransferProfile GetSelectedProfile()
        {
            return GetProfile(SelectedProfileGuid);
        }

        public void AddProfile(ITransferProfile profile)
        {
            lock (_lock)
            {
                _profiles.Add(profile);
                Save();
            }
            Raise(ProfileAdded, profile.ProfileGuid);
        }

        /// <summary>
        /// Saves the changes made to a stored profile.
        /// </summary>
        public void UpdateProfile(ITransferProfile profile)
        {
            lock (_lock)
            {
                int index = _profiles.FindIndex(p => p.ProfileGuid == profile.ProfileGuid);
                _profiles[index] = profile;
                Save();
            }
        }

        public void RemoveProfile(string profileGuid)
        {
            lock (_lock)
            {
                _profiles.RemoveAll(p => p.ProfileGuid == profileGuid);
                Save();
            }
            Raise(ProfileDeleted, profileGuid);
        }

        public bool ProfileWithSameNameAlreadyExists(string profileName)
        {
            lock (_lock)
            {
                return _profiles.Any(p => string.Equals(p.Name, profileName, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// A name no profile uses: <paramref name="profileName"/> itself, or its base name followed
        /// by the first free sequence number, e.g. "Institute - 1".
        /// </summary>
        public string GetUniqueProfileName(string profileName)
        {
            if (!ProfileWithSameNameAlreadyExists(profileName))
            {
                return profileName;
            }

            string baseName = TrimSequenceNumber(profileName);
            for (int sequenceNumber = 1; ; sequenceNumber++)
            {
                string name = baseName + SequenceSeparator + sequenceNumber.ToString(CultureInfo.InvariantCulture);
                if (!ProfileWithSameNameAlreadyExists(name))
                {
                    return name;
                }
            }
        }

        /// <summary>
        /// The name without the sequence number that <see cref="GetUniqueProfileName"/> adds.
        /// </summary>
        public string TrimSequenceNumber(string profileName)
        {
            Match match = SequenceNumberPattern.Match(profileName ?? string.Empty);
            return match.Success ? match.Groups[1].Value : profileName;
        }

        private void Save()
        {
            _databaseLayer.Write(ProfilesTable, _profiles);
        }

        private void Raise(EventHandler<ProfileEventArgs> handler, string profileGuid)
        {
            if (handler != null)
            {
                handler(this, new ProfileEventArgs(profileGuid));
            }
        }
    }
}
