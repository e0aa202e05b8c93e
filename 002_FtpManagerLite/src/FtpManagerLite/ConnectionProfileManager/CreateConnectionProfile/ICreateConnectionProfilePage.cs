/*
 * Wizard page where the user names the new profile. The page reports which of two follow-up
 * options is selected, and it can show or clear a validation error.
 */
using DSUtilities.Templates.Wizard;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    public interface ICreateConnectionProfilePage : IPage
    {        
        string ProfileName { get; set; }

        bool IsOpenConnectionSelected { get; }
               
        bool IsCreateAnotherProfileSelected { get; }

        /// <summary>
        /// Clears the error provider on this page
        /// </summary>
        void ClearErrorProvider();

        void SetErrorProvider(string message);
    }
}
