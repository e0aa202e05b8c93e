/*
 * Page contract exposing settable check states for the PC-to-PC, PC-to-FTP and FTP-to-FTP choices.
 */
using DSUtilities.Templates.Wizard;
using FtpTransferCore.FtpComponentContract.Enums;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    public interface ISelectConnectionTypePage : IPage
    {
        bool IsPcToPcChecked { get; set; }

        bool IsPcToFtpChecked { get; set; }
        
        bool IsFtpToFtpChecked { get; set; }
    }
}
