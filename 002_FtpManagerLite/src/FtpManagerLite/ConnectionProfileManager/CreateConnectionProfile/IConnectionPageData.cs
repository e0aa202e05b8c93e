/*
 * Wizard page data carrying the client settings for a connection's source folder and its
 * destination folder.
 */
using DSUtilities.Templates.Wizard;
using FtpTransferCore.ClientSettings;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    public interface IConnectionPageData : IPageData
    {
        IClientSettings SourceFolderSettings { get; set; }
        IClientSettings DestinationFolderSettings { get; set; }
    }
}
