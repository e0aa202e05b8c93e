/*
 * Holds one proxy configuration as plain settable properties. Clone gives an independent copy, and
 * Equals compares every property.
 */
using System;

namespace SettingsContract
{
    /// <inheritdoc />
    [Serializable]
    public class ProxySettings : IProxySettings
    {
        public ProxyConnectionType ConnectionType { get; set; }

        public string Host { get; set; }

        public int Port { get; set; }

        public bool AuthenticationRequired { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public IProxySettings Clone()
        {
            // MemberwiseClone copies each field; all of them are value types or immutable strings,
            // so the copy shares nothing that can change.
            return (IProxySettings)MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            var other = obj as ProxySettings;
            return other != null && ConnectionType == other.ConnectionType && Host == other.Host && Port == other.Port
                && AuthenticationRequired == other.AuthenticationRequired && UserName == other.UserName && Password == other.Password;
        }

        public override int GetHashCode()
        {
            // Uses only fields that Equals compares, so equal settings always hash alike.
            return (int)ConnectionType ^ Port;
        }
    }
}
