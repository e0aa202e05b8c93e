// Stand-in for the Rebex.Net exceptions (a paid component): the statuses, reply codes and TLS codes the file managers test.
using System;

namespace Rebex.Net
{
    public enum FtpExceptionStatus
    {
        ProtocolError,
        Timeout,
        ConnectionClosed,
        IOError,
        CommandNotAccepted,
        OperationAborted
    }

    /// <summary>A server reply: code and text.</summary>
    public class FtpResponse
    {
        public FtpResponse(int code, string description)
        {
            Code = code;
            Description = description;
        }

        public int Code { get; }

        public string Description { get; }
    }

    /// <summary>An FTP failure; <see cref="Response"/> is null when no reply came (refused, lost, aborted).</summary>
    public class FtpException : Exception
    {
        public FtpException(string message, FtpExceptionStatus status, FtpResponse response, Exception inner = null) : base(message, inner)
        {
            Status = status;
            Response = response;
        }

        public FtpExceptionStatus Status { get; }

        public FtpResponse Response { get; }
    }

    public enum SftpExceptionStatus
    {
        ProtocolError,
        ConnectionClosed,
        TransferAborted,
        HostKeyRejected,
        InvalidUsernameOrPassword,
        OperationAborted
    }

    public class SftpException : Exception
    {
        public SftpException(string message, SftpExceptionStatus status, Exception inner = null) : base(message, inner)
        {
            Status = status;
        }

        public SftpExceptionStatus Status { get; }
    }

    /// <summary>A TLS failure; <see cref="ProtocolCode"/> "46" when the certificate was rejected.</summary>
    public class TlsException : Exception
    {
        public TlsException(string message, string protocolCode, Exception inner) : base(message, inner)
        {
            ProtocolCode = protocolCode;
        }

        public string ProtocolCode { get; }
    }

    /// <summary>The proxy server refused or failed the connection.</summary>
    public class ProxySocketException : Exception
    {
        public ProxySocketException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
