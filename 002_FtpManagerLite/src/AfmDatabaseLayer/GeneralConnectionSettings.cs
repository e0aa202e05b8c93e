using System;

namespace AfmDatabaseLayer
{
    /// <summary>
    /// Connection options that apply to every profile.
    /// </summary>
    [Serializable]
    public class GeneralConnectionSettings
    {
        public GeneralConnectionSettings()
        {
            ServerResponseTimeout = 30;
        }

        /// <summary>
        /// Seconds to wait for a server's reply.
        /// </summary>
        public int ServerResponseTimeout { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as GeneralConnectionSettings;
            return other != null && ServerResponseTimeout == other.ServerResponseTimeout;
        }

        public override int GetHashCode()
        {
            return ServerResponseTimeout;
        }
    }
}
