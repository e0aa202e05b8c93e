using System;
using FtpTransferCore.ClientSettings;

namespace TransferProfiles
{
    /// <summary>
    /// A quick-connect profile whose destination is an Android device.
    /// </summary>
    [Serializable]
    public class MobileQuickConnectProfile : QuickConnectProfile
    {
        public MobileQuickConnectProfile(string name, IClientSettings source, IClientSettings destination)
            : base(name, source, destination)
        {
        }
    }
}
