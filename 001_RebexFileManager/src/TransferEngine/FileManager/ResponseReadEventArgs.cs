/*
 * Event data for ResponseRead: one response text, fixed at construction.
 */
namespace TransferEngine.FileManager
{
    using System;

    public class ResponseReadEventArgs : EventArgs
    {
        public ResponseReadEventArgs(string response)
        {
            Response = response;
        }

        public string Response { get; }
    }
}
