// Stand-in for Rebex.Net.Ftp (a paid component): the members the file managers call, with the work handed on to
// FluentFTP. FluentFTP connects and logs in in one step, so Connect records where to go and Login opens the session.
// Its log feeds CommandSent and ResponseRead; its failures come out as the FtpException/TlsException the callers test.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using FluentFTP;
using FluentFTP.Exceptions;
using FluentFTP.Proxy.SyncProxy;
using Rebex.IO;

namespace Rebex.Net
{
    public class Ftp : IDisposable
    {
        /// <summary>Message of a refused connection (the file managers compare it with their own text).</summary>
        public const string ConnectionRefusedMessage = "No connection could be made because the target machine actively refused it.";

        private const string AbortedMessage = "The operation was aborted.";

        private FtpClient _client;
        private string _server;
        private int _port;
        private SslMode _sslMode;
        private bool _certificateRejected;
        private volatile bool _abort;

        public event FtpCommandSentEventHandler CommandSent;

        public event FtpResponseReadEventHandler ResponseRead;

        public event EventHandler<SslCertificateValidationEventArgs> ValidatingCertificate;

        public event EventHandler<FtpTransferProgressChangedEventArgs> TransferProgressChanged;

        public FtpProxy Proxy { get; set; } = new FtpProxy();

        public bool Passive { get; set; } = true;

        public FtpSettings Settings { get; set; } = new FtpSettings();

        public string Connect(string server, int port)
        {
            return Connect(server, port, SslMode.None);
        }

        /// <summary>
        /// Returns an empty string, whereas Rebex's Connect returns the server's greeting; here the
        /// reply text comes from Login, which returns the last reply once FluentFTP has connected
        /// and logged in.
        /// </summary>
        public string Connect(string server, int port, SslMode sslMode)
        {
            _server = server;
            _port = port;
            _sslMode = sslMode;
            return string.Empty;
        }

        public string Login(string userName, string password)
        {
            var credentials = new NetworkCredential(userName, password);
            var profile = new FtpProxyProfile { ProxyHost = Proxy.Host, ProxyPort = Proxy.Port, ProxyCredentials = Proxy.Credentials, FtpHost = _server, FtpPort = _port, FtpCredentials = credentials };
            _client?.Dispose();
            _client = Proxy.ProxyType == FtpProxyType.Socks5 ? new FtpClientSocks5Proxy(profile)
                : Proxy.ProxyType == FtpProxyType.Socks4 ? new FtpClientSocks4Proxy(profile)
                : new FtpClient(_server, credentials, _port);
            _client.Config.EncryptionMode = _sslMode == SslMode.Explicit ? FtpEncryptionMode.Explicit
                : _sslMode == SslMode.Implicit ? FtpEncryptionMode.Implicit : FtpEncryptionMode.None;
            _client.Config.DataConnectionType = Passive ? FtpDataConnectionType.AutoPassive : FtpDataConnectionType.AutoActive;
            _client.LegacyLogger = OnLog;
            _client.ValidateCertificate += (control, e) => e.Accept = OnValidatingCertificate(new X509Certificate2(e.Certificate), e.PolicyErrors);
            _certificateRejected = false;
            return Run(() => { _client.Connect(); return _client.LastReply.Message; });
        }

        public void ChangeDirectory(string remotePath) => Run(() => _client.SetWorkingDirectory(remotePath));

        public string GetCurrentDirectory() => Run(() => _client.GetWorkingDirectory());

        public bool DirectoryExists(string remotePath) => Run(() => _client.DirectoryExists(remotePath));

        public bool FileExists(string remotePath) => Run(() => _client.FileExists(remotePath));

        public FtpItemCollection GetList() => GetList(null);

        /// <summary>Lists <paramref name="arguments"/> (a path; the working directory when null).</summary>
        public FtpItemCollection GetList(string arguments)
        {
            // The argument is used only as a path for FluentFTP's listing, unlike Rebex, which
            // sends it with the LIST command as given.
            return Run(() => new FtpItemCollection(_client.GetListing(arguments ?? _client.GetWorkingDirectory(), Settings.ForceListHiddenFiles ? FtpListOption.AllFiles : FtpListOption.Auto)
                .Where(i => i.Name != "." && i.Name != "..")
                .Select(i => new FtpItem(i.Name, i.Type == FtpObjectType.Directory, i.Size, i.Modified,
                    i.Created == DateTime.MinValue ? i.Modified : i.Created, i.Chmod / 100 * 64 + i.Chmod / 10 % 10 * 8 + i.Chmod % 10))));
        }

        public long GetFileLength(string remotePath)
        {
            long length = Run(() => _client.GetFileSize(remotePath, -1));
            if (length < 0)
                throw new FtpException(_client.LastReply.ErrorMessage, FtpExceptionStatus.ProtocolError, Response(_client.LastReply));
            return length;
        }

        public DateTime GetFileDateTime(string remotePath) => Run(() => _client.GetModifiedTime(remotePath));

        public void SetFileDateTime(string remotePath, DateTime newDateTime) => Run(() => _client.SetModifiedTime(remotePath, newDateTime));

        public string CreateDirectory(string remotePath) => Command("MKD " + remotePath);

        public string GetSystemName() => Run(() => _client.SystemType ?? string.Empty);

        public void Rename(string fromPath, string toPath) => Run(() => _client.Rename(fromPath, toPath));

        public void Delete(string remotePath, TraversalMode traversalMode)
        {
            if (traversalMode == TraversalMode.NonRecursive)
                Command("RMD " + remotePath);
            else
                Run(() => _client.DeleteDirectory(remotePath));
        }

        public void RemoveDirectory(string remotePath) => Command("RMD " + remotePath);

        public void DeleteFile(string remotePath) => Run(() => _client.DeleteFile(remotePath));

        public string Disconnect()
        {
            if (_client != null && _client.IsConnected)
                Run(() => _client.Disconnect());
            return string.Empty;
        }

        /// <summary>Sends <paramref name="localPath"/> from <paramref name="localOffset"/> to <paramref name="remotePath"/>
        /// at <paramref name="remoteOffset"/> (appended to the part already there); at most <paramref name="length"/> bytes.</summary>
        public long PutFile(string localPath, string remotePath, long localOffset, long remoteOffset, long length)
        {
            long total = Math.Min(length, new FileInfo(localPath).Length - localOffset);
            return Transfer(() => Open(localPath, FileMode.Open, FileAccess.Read, localOffset),
                () => remoteOffset > 0 ? _client.OpenAppend(remotePath, FtpDataType.Binary, false) : _client.OpenWrite(remotePath, FtpDataType.Binary, false),
                total, remotePath, TransferAction.Upload);
        }

        /// <summary>Writes <paramref name="remotePath"/> from <paramref name="remoteOffset"/> into <paramref name="localPath"/>
        /// at <paramref name="localOffset"/>, keeping the local bytes before it.</summary>
        public long GetFile(string remotePath, string localPath, long remoteOffset, long localOffset)
        {
            long total = GetFileLength(remotePath) - remoteOffset;
            return Transfer(() => _client.OpenRead(remotePath, FtpDataType.Binary, remoteOffset, false),
                () => Open(localPath, FileMode.OpenOrCreate, FileAccess.Write, localOffset), total, localPath, TransferAction.Download);
        }

        /// <summary>Stops the running transfer (from any thread): it throws "The operation was aborted.".</summary>
        public void Abort()
        {
            // The flag is read only by the copy loop between blocks, and Transfer clears it when a
            // transfer starts, so listings, commands and connecting are not interrupted and a call
            // made while no transfer runs has no effect; Rebex's Abort stops whatever operation is
            // in progress.
            _abort = true;
        }

        public void KeepAlive() => Command("NOOP");

        /// <summary>Server-to-server copy (FXP).</summary>
        public void CopyToAnotherServer(Ftp destination, string sourcePath, string destinationPath)
        {
            if (Run(() => _client.TransferFile(sourcePath, destination._client, destinationPath, false, FtpRemoteExists.Overwrite)) == FtpStatus.Failed)
                throw new FtpException(_client.LastReply.ErrorMessage, FtpExceptionStatus.ProtocolError, Response(_client.LastReply));
        }

        public FtpConnectionState GetConnectionState()
        {
            return new FtpConnectionState(_client != null && _client.IsConnected);
        }

        public void Dispose()
        {
            _client?.Dispose();
        }

        private long Transfer(Func<Stream> openSource, Func<Stream> openTarget, long total, string targetPath, TransferAction action)
        {
            _abort = false;
            long moved = Run(() => StreamTransfer.Copy(openSource, openTarget, total, () => _abort,
                (done, speed) => TransferProgressChanged?.Invoke(this, new FtpTransferProgressChangedEventArgs(targetPath, action, total, done, speed))));
            if (moved < 0)
                throw new FtpException(AbortedMessage, FtpExceptionStatus.OperationAborted, null);
            return moved;
        }

        private static Stream Open(string path, FileMode mode, FileAccess access, long offset)
        {
            var stream = new FileStream(path, mode, access);
            if (access == FileAccess.Write)
                stream.SetLength(offset);
            stream.Seek(offset, SeekOrigin.Begin);
            return stream;
        }

        private string Command(string command)
        {
            FtpReply reply = Run(() => _client.Execute(command));
            if (!reply.Success)
                throw new FtpException(reply.ErrorMessage, FtpExceptionStatus.ProtocolError, Response(reply));
            return reply.Message;
        }

        private void Run(Action action)
        {
            Run(() => { action(); return 0; });
        }

        private T Run<T>(Func<T> action)
        {
            if (_client == null)
                throw new InvalidOperationException("Not connected to the server.");
            try
            {
                return action();
            }
            catch (Exception e)
            {
                Exception mapped = Map(e);
                if (mapped == e)
                    throw;
                throw mapped;
            }
        }

        private Exception Map(Exception e)
        {
            switch (e)
            {
                case FtpCommandException command:
                    int code;
                    int.TryParse(command.CompletionCode, out code);
                    return new FtpException(command.Message, FtpExceptionStatus.ProtocolError, new FtpResponse(code, command.Message), e);
                case AuthenticationException _:
                    return new TlsException(e.Message, _certificateRejected ? "46" : null, e);
                case SocketException socket:
                    return new FtpException(socket.SocketErrorCode == SocketError.ConnectionRefused ? ConnectionRefusedMessage : e.Message,
                        socket.SocketErrorCode == SocketError.TimedOut ? FtpExceptionStatus.Timeout
                        : socket.SocketErrorCode == SocketError.HostNotFound || socket.SocketErrorCode == SocketError.NoData ? FtpExceptionStatus.CommandNotAccepted
                        : FtpExceptionStatus.ConnectionClosed, null, e);
                case TimeoutException _:
                    return new FtpException(e.Message, FtpExceptionStatus.Timeout, null, e);
                case FtpProxyException _:
                    return new ProxySocketException(e.Message, e);
                case AggregateException _:
                case IOException _ when e.InnerException != null:
                case FluentFTP.Exceptions.FtpException _ when e.InnerException != null:
                    return Map(e.InnerException);
                case IOException _:
                    return new FtpException(e.Message, FtpExceptionStatus.IOError, null, e);
            }
            return e;
        }

        private static FtpResponse Response(FtpReply reply)
        {
            int code;
            int.TryParse(reply.Code, out code);
            return new FtpResponse(code, reply.ErrorMessage);
        }

        private bool OnValidatingCertificate(X509Certificate2 certificate, SslPolicyErrors errors)
        {
            var args = new SslCertificateValidationEventArgs(certificate, errors);
            ValidatingCertificate?.Invoke(this, args);
            bool accepted = args.Accepted ?? errors == SslPolicyErrors.None;
            _certificateRejected = !accepted;
            return accepted;
        }

        private void OnLog(FtpTraceLevel level, string message)
        {
            // FluentFTP logs "Command:  X" and "Response: NNN text [12ms]".
            if (message.StartsWith("Command:  ", StringComparison.Ordinal))
                CommandSent?.Invoke(this, new FtpCommandSentEventArgs(message.Substring(10)));
            else if (message.StartsWith("Response: ", StringComparison.Ordinal))
                ResponseRead?.Invoke(this, new FtpResponseReadEventArgs(Regex.Replace(message.Substring(10), @" \[[\d.]+\w*\]$", string.Empty)));
        }
    }
}
