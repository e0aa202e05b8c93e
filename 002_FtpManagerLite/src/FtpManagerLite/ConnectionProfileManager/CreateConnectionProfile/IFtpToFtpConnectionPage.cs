using DSUtilities.Templates.Wizard;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    /// <summary>
    /// Page for server-to-server links.
    /// </summary>
    public interface IFtpToFtpConnectionPage : IPage
    {
    }
}
