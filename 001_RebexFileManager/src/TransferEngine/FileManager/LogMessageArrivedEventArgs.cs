/*
 * Event data for LogMessageArrived. Only the message is required; omitted arguments default to
 * Information, ActionType.None and ErrorType.None. All four values are read-only after
 * construction.
 */
namespace TransferEngine.FileManager
{
    using System;

    public class LogMessageArrivedEventArgs : EventArgs
    {
        public LogMessageArrivedEventArgs(string message, LogMessageType messageType = LogMessageType.Information,
                                          ActionType actionType = ActionType.None, ErrorType errorType = ErrorType.None)
        {
            Message = message;
            MessageType = messageType;
            ActionType = actionType;
            ErrorType = errorType;
        }

        public string Message { get; }

        public LogMessageType MessageType { get; }

        public ActionType ActionType { get; }

        public ErrorType ErrorType { get; }
    }
}
