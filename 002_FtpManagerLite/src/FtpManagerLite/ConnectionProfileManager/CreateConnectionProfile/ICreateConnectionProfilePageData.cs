/*
 * Data for the profile-creation step: the source and destination folder settings, the profile
 * name, and the CreateConnectionProfileAction value chosen there.
 */
using DSUtilities.Templates.Wizard;
using FtpTransferCore.ClientSettings;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    public interface ICreateConnectionProfilePageData : IPageData
    {
        IClientSettings SourceFolderSettings { get; set; }
        
        IClientSettings DestinationFolderSettings { get; set; }

        string ProfileName { get; set; }

        CreateConnectionProfileAction CreateConnectionProfileAction { get; set; }
    }
}
