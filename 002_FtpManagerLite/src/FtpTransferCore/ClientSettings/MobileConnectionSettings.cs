using System;
using FtpTransferCore.FtpComponentContract;

namespace FtpTransferCore.ClientSettings
{
    /// <summary>
    /// Connection settings of an Android device, which carry the device ID besides the FTP
    /// account it serves.
    /// </summary>
    [Serializable]
    public class MobileConnectionSettings : FtpConnectionSettings
    {
        public MobileConnectionSettings(string host, int port, string userName, string password)
            : base(host, port, userName, password)
        {
        }

        public string ID { get; set; }

        public override bool Equals(object obj)
        {
            return base.Equals(obj) && ID == ((MobileConnectionSettings)obj).ID;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
