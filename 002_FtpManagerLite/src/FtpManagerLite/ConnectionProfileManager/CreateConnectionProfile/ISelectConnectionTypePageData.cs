/*
 * Page data holding the single ConnectionType selected for the profile being created.
 */
using FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile;
using DSUtilities.Templates.Wizard;
using FtpTransferCore.FtpComponentContract.Enums;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    public interface ISelectConnectionTypePageData : IPageData
    {
        ConnectionType ConnectionType { get; set; }
    }
}
