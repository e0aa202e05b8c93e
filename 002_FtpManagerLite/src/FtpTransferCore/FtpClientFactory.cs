using FtpTransferCore.FtpComponentContract;
using FtpTransferCore.FtpComponentContract.Enums;
using RebexFileManager;
using RebexFtpComponent;
using TransferEngine.FileManager;
using FileManagerSettings = TransferEngine.FileManager.Settings.IFtpConnectionSettings;

namespace FtpTransferCore
{
    /// <summary>
    /// Hands out the file manager of an account: SFTP for an SFTP account, FTP (with TLS for FTPS) otherwise.
    /// </summary>
    public sealed class FtpClientFactory
    {
        private FtpClientFactory()
        {
        }

        public static FtpClientFactory Instance { get; } = new FtpClientFactory();

        /// <summary>
        /// The account's file manager, connected with <paramref name="settings"/>. It keeps them: later operations reconnect
        /// with them. A failed connection is told by its ConnectionStatus, IsErrorOccurred and PreviousErrorMessage.
        /// </summary>
        public IFtpFileManager CreateClient(ComponentFactory componentFactory, IFtpConnectionSettings settings)
        {
            IFtpFileManager client = settings.Protocol == TransferProtocol.Sftp
                ? (IFtpFileManager)new SftpFileManager(componentFactory.CreateSftpComponent())
                : new FtpFileManager(componentFactory.CreateFtpComponent());
            client.OpenConnection((FileManagerSettings)settings);
            return client;
        }
    }
}
