// Stand-in for Rebex.Net.Sftp (a paid component): the members the SFTP file manager calls, with the work handed on to
// SSH.NET. SSH.NET exchanges keys and logs in in one step, so Connect runs the key exchange alone (a session that
// offers no credentials) to learn the host key and cipher, and Login opens the session, trusting only that same key.
// Each request raises CommandSent; the server's banner and its error replies raise ResponseRead.
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Renci.SshNet;
using Renci.SshNet.Common;
using Renci.SshNet.Sftp;
using Renci.SshNet.Messages.Transport;
using Rebex.IO;

namespace Rebex.Net
{
    public class Sftp : IDisposable
    {
        private const string AbortedMessage = "The operation was aborted.";

        private SftpClient _client;
        private string _host;
        private int _port;
        private volatile bool _abort;

        public event EventHandler<SftpCommandSentEventArgs> CommandSent;

        public event EventHandler<SftpResponseReadEventArgs> ResponseRead;

        public event EventHandler<SftpTransferProgressChangedEventArgs> TransferProgressChanged;

        public Proxy Proxy { get; set; } = new Proxy();

        public Encoding Encoding { get; set; } = Encoding.UTF8;

        /// <summary>SHA-256 fingerprint of the server's host key, known after Connect.</summary>
        public string Fingerprint { get; private set; }

        public SshSession Session { get; private set; }

        public SftpServerType ServerType { get; private set; }

        public string Connect(string serverName, int serverPort)
        {
            _host = serverName;
            _port = serverPort;
            using (var probe = new SftpClient(CreateConnectionInfo("none", new NoneAuthenticationMethod("none"))))
            {
                probe.HostKeyReceived += (sender, e) => Fingerprint = e.FingerPrintSHA256;
                try
                {
                    Run("connect " + serverName + ":" + serverPort, () => probe.Connect());
                }
                catch (SftpException e) when (e.Status == SftpExceptionStatus.InvalidUsernameOrPassword)
                {
                    // Expected: the key exchange is done, the empty login is refused.
                }
                Session = new SshSession(probe.ConnectionInfo.CurrentServerEncryption);
                ServerType = probe.ConnectionInfo.ServerVersion.IndexOf("windows", StringComparison.OrdinalIgnoreCase) >= 0 ? SftpServerType.Windows : SftpServerType.Unix;
                ResponseRead?.Invoke(this, new SftpResponseReadEventArgs(probe.ConnectionInfo.ServerVersion));
                return probe.ConnectionInfo.ServerVersion;
            }
        }

        public string Login(string userName, string password)
        {
            _client?.Dispose();
            var client = new SftpClient(CreateConnectionInfo(userName, new PasswordAuthenticationMethod(userName, password)));
            client.HostKeyReceived += (sender, e) => e.CanTrust = e.FingerPrintSHA256 == Fingerprint;
            Run("login " + userName, () => client.Connect());
            _client = client;
            return client.ConnectionInfo.ServerVersion;
        }

        public string GetCurrentDirectory() => Run("pwd", () => Client.WorkingDirectory);

        public void ChangeDirectory(string path) => Run("cd " + path, () => Client.ChangeDirectory(Full(path)));

        public void CreateDirectory(string path) => Run("mkdir " + path, () => Client.CreateDirectory(Full(path)));

        public bool DirectoryExists(string path) => Run("stat " + path, () => Client.Exists(Full(path)) && Client.GetAttributes(Full(path)).IsDirectory);

        public bool FileExists(string path) => Run("stat " + path, () => Client.Exists(Full(path)) && Client.GetAttributes(Full(path)).IsRegularFile);

        public void Rename(string fromPath, string toPath) => Run("rename " + fromPath + " " + toPath, () => Client.RenameFile(Full(fromPath), Full(toPath)));

        public void Delete(string path, TraversalMode traversalMode)
        {
            if (traversalMode == TraversalMode.Recursive)
                foreach (ISftpFile item in Run("ls " + path, () => Client.ListDirectory(Full(path)).Where(i => i.Name != "." && i.Name != "..").ToList()))
                {
                    if (item.IsDirectory)
                        Delete(item.FullName, traversalMode);
                    else
                        DeleteFile(item.FullName);
                }
            Run("rmdir " + path, () => Client.DeleteDirectory(Full(path)));
        }

        public void DeleteFile(string path) => Run("rm " + path, () => Client.DeleteFile(Full(path)));

        public long GetFileLength(string path) => Run("stat " + path, () => Client.GetAttributes(Full(path)).Size);

        /// <summary>Modification time in UTC; <see cref="DateTime.MinValue"/> for a path that does not exist.</summary>
        public DateTime GetFileDateTime(string path) => Run("stat " + path, () => Client.Exists(Full(path)) ? Client.GetLastWriteTimeUtc(Full(path)) : DateTime.MinValue);

        public SftpItem[] GetList()
        {
            return Run("ls", () => Client.ListDirectory(Client.WorkingDirectory).Where(i => i.Name != "." && i.Name != "..")
                .Select(i => new SftpItem(i.Name, i.IsDirectory, i.Length, i.LastWriteTimeUtc, i.LastAccessTimeUtc, Mode(i.Attributes))).ToArray());
        }

        public long GetFile(string remotePath, string localPath, long remoteOffset, long localOffset, long length)
        {
            long total = Math.Min(length, GetFileLength(remotePath) - remoteOffset);
            return Transfer("get " + remotePath, () => Open(Client.Open(Full(remotePath), FileMode.Open, FileAccess.Read), remoteOffset),
                () => Open(new FileStream(localPath, FileMode.OpenOrCreate, FileAccess.Write), localOffset), total, localPath, TransferAction.Download);
        }

        public long PutFile(string localPath, string remotePath, long localOffset, long remoteOffset, long length)
        {
            long total = Math.Min(length, new FileInfo(localPath).Length - localOffset);
            return Transfer("put " + remotePath, () => Open(new FileStream(localPath, FileMode.Open, FileAccess.Read), localOffset),
                () => Open(Client.Open(Full(remotePath), remoteOffset > 0 ? FileMode.OpenOrCreate : FileMode.Create, FileAccess.Write), remoteOffset),
                total, remotePath, TransferAction.Upload);
        }

        /// <summary>Stops the running transfer (from any thread): it throws "The operation was aborted.".</summary>
        public void AbortTransfer()
        {
            _abort = true;
        }

        public SftpConnectionState GetConnectionState()
        {
            return new SftpConnectionState(_client != null && _client.IsConnected);
        }

        /// <summary>Closes the session; nothing happens when there is none.</summary>
        public void Disconnect()
        {
            if (_client != null && _client.IsConnected)
                _client.Disconnect();
        }

        public void Dispose()
        {
            _client?.Dispose();
        }

        private SftpClient Client => _client ?? throw new InvalidOperationException("Not connected to the server.");

        /// <summary>The path from the working directory (SSH.NET resolves a relative path from the home folder).</summary>
        private string Full(string path)
        {
            return path.StartsWith("/", StringComparison.Ordinal) ? path : Client.WorkingDirectory.TrimEnd('/') + "/" + path;
        }

        private ConnectionInfo CreateConnectionInfo(string userName, AuthenticationMethod authentication)
        {
            var proxyType = Proxy.ProxyType == ProxyType.HttpConnect ? ProxyTypes.Http
                : Proxy.ProxyType == ProxyType.Socks4 ? ProxyTypes.Socks4
                : Proxy.ProxyType == ProxyType.Socks5 ? ProxyTypes.Socks5 : ProxyTypes.None;
            return new ConnectionInfo(_host, _port, userName, proxyType, Proxy.Host, Proxy.Port,
                Proxy.Credentials?.UserName, Proxy.Credentials?.Password, authentication) { Encoding = Encoding };
        }

        private static int Mode(SftpFileAttributes a)
        {
            return new[] { a.OthersCanExecute, a.OthersCanWrite, a.OthersCanRead, a.GroupCanExecute, a.GroupCanWrite, a.GroupCanRead,
                a.OwnerCanExecute, a.OwnerCanWrite, a.OwnerCanRead }.Select((set, bit) => set ? 1 << bit : 0).Sum();
        }

        private static Stream Open(Stream stream, long offset)
        {
            if (stream.CanWrite)
                stream.SetLength(offset);
            stream.Seek(offset, SeekOrigin.Begin);
            return stream;
        }

        private long Transfer(string command, Func<Stream> openSource, Func<Stream> openTarget, long total, string targetPath, TransferAction action)
        {
            _abort = false;
            long moved = Run(command, () => StreamTransfer.Copy(openSource, openTarget, total, () => _abort,
                (done, speed) => TransferProgressChanged?.Invoke(this, new SftpTransferProgressChangedEventArgs(targetPath, action, total, done, speed))));
            if (moved < 0)
                throw new SftpException(AbortedMessage, SftpExceptionStatus.OperationAborted);
            return moved;
        }

        private void Run(string command, Action action)
        {
            Run(command, () => { action(); return 0; });
        }

        private T Run<T>(string command, Func<T> action)
        {
            CommandSent?.Invoke(this, new SftpCommandSentEventArgs(command));
            try
            {
                return action();
            }
            catch (Exception e) when (e is SshException || e is SocketException || e is IOException)
            {
                ResponseRead?.Invoke(this, new SftpResponseReadEventArgs(e.Message));
                if (e is ProxyException)
                    throw new ProxySocketException(e.Message, e);
                var connection = e as SshConnectionException;
                throw new SftpException(e.Message,
                    e is SshAuthenticationException ? SftpExceptionStatus.InvalidUsernameOrPassword
                    : connection != null && connection.DisconnectReason == DisconnectReason.HostKeyNotVerifiable ? SftpExceptionStatus.HostKeyRejected
                    : connection != null || e is SocketException || e is IOException ? SftpExceptionStatus.ConnectionClosed
                    : SftpExceptionStatus.ProtocolError, e);
            }
        }
    }
}
