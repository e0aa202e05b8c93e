using System;

namespace AfmDatabaseLayer
{
    /// <summary>
    /// Names the profile that was added or deleted.
    /// </summary>
    public class ProfileEventArgs : EventArgs
    {
        public ProfileEventArgs(string profileGuid)
        {
            ProfileGuid = profileGuid;
        }

        public string ProfileGuid { get; private set; }
    }
}
