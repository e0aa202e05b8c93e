/*
 * Event data for CommandSent: one command text, fixed at construction.
 */
namespace TransferEngine.FileManager
{
    using System;

    public class CommandSentEventArgs : EventArgs
    {
        public CommandSentEventArgs(string command)
        {
            Command = command;
        }

        public string Command { get; }
    }
}
