using DSUtilities.Templates.Wizard;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    public sealed partial class SelectConnectionTypePageNavigator
    {
        /// <summary>
        /// The connection-type page is the first page: there is nothing to go back to.
        /// </summary>
        public IPage MoveBack()
        {
            return null;
        }
    }
}
