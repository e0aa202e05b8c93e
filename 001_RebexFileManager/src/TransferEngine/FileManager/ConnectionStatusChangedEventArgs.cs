/*
 * Event data for ConnectionStatusChanged; aliased names share values, so either name compares
 * equal.
 */
namespace TransferEngine.FileManager
{
    using System;

    public class ConnectionStatusChangedEventArgs : EventArgs
    {
        public ConnectionStatusChangedEventArgs(ConnectionStatus connectionStatus)
        {
            ConnectionStatus = connectionStatus;
        }

        public ConnectionStatus ConnectionStatus { get; }
    }
}
