/*
 * A network state query and a way to show the system's connection settings.
 */
namespace DSUtilities.Net
{
    public interface INetworkUtilities
    {
        bool IsNetworkAvailable { get; }

        void OpenNetworkConnectionsWindow();
    }
}
