/*
 * Builds the default name by putting the source's name, the word for "To" and the destination's
 * name into the TwoStringsWithSpaceBetween format.
 */
using FtpManagerLite.StringResources;
using FtpTransferCore.ClientSettings;

namespace FtpManagerLite.ConnectionProfileManager
{
    /// <summary>
    /// Names a profile after its two sides, e.g. "PC To ftp.example.com". Settings taken from
    /// controls that are not filled in yet are named too.
    /// </summary>
    public class ProfileNameCreator : IProfileNameCreator
    {
        public string CreateDefaultProfileName(IClientSettings sourceFolderSettings, IClientSettings destinationFolderSettings)
        {
            return string.Format(Strings.TwoStringsWithSpaceBetween, GetName(sourceFolderSettings), Strings.To, GetName(destinationFolderSettings));
        }

        private static string GetName(IClientSettings clientSettings)
        {
            // Checked first because MobileClientSettings derives from FtpClientSettings and would
            // otherwise be named after its host.
            var mobileSettings = clientSettings as MobileClientSettings;
            if (mobileSettings != null)
            {
                var connectionSettings = mobileSettings.FtpConnectionSettings as MobileConnectionSettings;
                // A missing or non-mobile connection gives a null ID, which string.Format writes
                // as empty.
                return string.Format(Strings.MobileClientSettingsVisibleName, Strings.Mobile, connectionSettings == null ? null : connectionSettings.ID);
            }

            var ftpSettings = clientSettings as IFtpClientSettings;
            if (ftpSettings != null && ftpSettings.FtpConnectionSettings != null && !string.IsNullOrEmpty(ftpSettings.FtpConnectionSettings.Host))
            {
                return ftpSettings.FtpConnectionSettings.Host;
            }

            // Anything that is not FTP, such as LocalClientSettings or null, is named PC. An FTP
            // side with no host is named FTP.
            return ftpSettings != null ? Strings.FTP : Strings.PC;
        }
    }
}
