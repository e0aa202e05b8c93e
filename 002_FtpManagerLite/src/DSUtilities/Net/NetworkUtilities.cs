/*
 * Reports whether any network connection is available and opens the Windows network connections
 * window.
 */
using System.Diagnostics;
using System.Net.NetworkInformation;

namespace DSUtilities.Net
{
    public class NetworkUtilities : INetworkUtilities
    {
        public bool IsNetworkAvailable
        {
            get { return NetworkInterface.GetIsNetworkAvailable(); }
        }

        /// <summary>
        /// Opens the Windows network connections window.
        /// </summary>
        public void OpenNetworkConnectionsWindow()
        {
            // Starting this control panel file through the shell opens that window.
            Process.Start("ncpa.cpl");
        }
    }
}
