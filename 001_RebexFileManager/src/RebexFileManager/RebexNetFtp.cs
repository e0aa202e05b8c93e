using System;
using Rebex.Net;
using Rebex;
using Rebex.IO;
using System.IO;

namespace RebexFileManager
{
	public class RebexNetFtp : Rebex.Net.Ftp, IRebexNetFtp
	{
		/// <summary>
		/// User-defined certificate validation handler. Triggered when a TLS/SSL
		/// connection needs a server certificate to be validated.
		/// </summary>
		public new virtual event EventHandler<SslCertificateValidationEventArgs> ValidatingCertificate;
		
		/// <summary>
		/// User-defined transfer progress handler. Triggers when upload, download or
		/// append transfer progresses.
		/// </summary>
		public new virtual event FtpTransferProgressEventHandler TransferProgress;
		
		/// <summary>
		/// User-defined command sent handler. Triggers when client sends command to
		/// server.
		/// </summary>
		public new virtual event FtpCommandSentEventHandler CommandSent;
		
		/// <summary>
		/// User-defined response read handler. Triggers when client reads response from
		/// server.
		/// </summary>
		public new virtual event FtpResponseReadEventHandler ResponseRead;
		
		/// <summary>
		/// This event occurs when a data transfer progress state has changed.
		/// </summary>
		public new virtual event EventHandler<FtpTransferProgressChangedEventArgs>
		TransferProgressChanged;
		
		// constructor of RebexNetFtp
		public RebexNetFtp() : base() {
			
			// binding "CommandSent" event with RebexNetFtp_CommandSent event handler
			base.CommandSent += new FtpCommandSentEventHandler
				(RebexNetFtp_CommandSent);
			// binding "ResponseRead" event with RebexNetFtp_ResponseRead event handler
			base.ResponseRead += new FtpResponseReadEventHandler
				(RebexNetFtp_ResponseRead);
			// binding "ValidatingCertificate" event with RebexNetFtp_ValidatingCertificate
			// event handler
			base.ValidatingCertificate += 
				new EventHandler<SslCertificateValidationEventArgs>
					(RebexNetFtp_ValidatingCertificate);
			// binding "TransferProgressChanged" event with 
			// RebexNetFtp_TransferProgressChanged event handler
			base.TransferProgressChanged += 
				new EventHandler<FtpTransferProgressChangedEventArgs>
					(RebexNetFtp_TransferProgressChanged);
		}
		
		/// <summary>
		/// Detaches the four forwarders attached in the constructor. A newly created delegate still
		/// matches the registered one, because delegate equality compares target and method.
		/// </summary>
		~RebexNetFtp() {
			base.CommandSent -= new FtpCommandSentEventHandler
				(RebexNetFtp_CommandSent);
			base.ResponseRead -= new FtpResponseReadEventHandler
				(RebexNetFtp_ResponseRead);
			base.ValidatingCertificate -= 
				new EventHandler<SslCertificateValidationEventArgs>
					(RebexNetFtp_ValidatingCertificate);
			base.TransferProgressChanged -= 
				new EventHandler<FtpTransferProgressChangedEventArgs>
					(RebexNetFtp_TransferProgressChanged);
		}
		
		/// <summary>
		/// This and the three handlers below re-raise a library event through this class's own
		/// event of the same name; this one raises TransferProgress too. The sender becomes this
		/// wrapper instead of the library's sender. The null check skips the call when nobody has
		/// subscribed.
		/// </summary>
		private void RebexNetFtp_TransferProgressChanged(object sender, 
		                                                 FtpTransferProgressChangedEventArgs e) {
			if (TransferProgressChanged != null)
				TransferProgressChanged.Invoke(this, e);
			if (TransferProgress != null)
				TransferProgress.Invoke(this, e);
		}
		
		/// <summary>
		/// Handlers receive the same event args object, so a decision a subscriber records on it is
		/// what the library sees after the event returns.
		/// </summary>
		private void RebexNetFtp_ValidatingCertificate(object sender, 
		                                               SslCertificateValidationEventArgs e) {
			if (ValidatingCertificate != null)
                ValidatingCertificate.Invoke(this, e);
		}
		
		private void RebexNetFtp_ResponseRead(object sender, 
		                                      FtpResponseReadEventArgs e) {
			if (ResponseRead != null)
				ResponseRead.Invoke(this, e);
		}
		
		private void RebexNetFtp_CommandSent(object sender, FtpCommandSentEventArgs e) {
			if (CommandSent != null)
				CommandSent.Invoke(this, e);
		}

		/// <summary>
		/// Specifies the Proxy server that should be used.
		/// </summary>
		public new virtual FtpProxy Proxy
		{
			get { return base.Proxy; }
			set { base.Proxy = value; }
		}
		
		/// <summary>
		/// Enables or disables the usage of PASV command. PASV command
		/// is generally used for overcoming the limitations of common firewall
		/// configurations that are strict with external unsolicited connections
		/// and relaxed with internal initiated data communication.
		/// </summary>
		public new virtual bool Passive
		{
			get { return base.Passive; }
			set { base.Passive = value; }
		}
		
		/// <summary>
		/// Configures several aspects of the class's default behavior. This property is not
		/// mandatory - all of these options can be changed with other properties (e.g.
		/// <see cref="Ftp.CommandTimeout"/>, <see cref="Ftp.Passive"/>...).
		/// </summary>
		public new virtual FtpSettings Settings
		{
			get { return base.Settings; }
			set { base.Settings = value; }
		}

		/// <summary>
		/// Creates a connection with the specified FTP server.
		/// </summary>
		/// <param name="server">The DNS name or IP address of the FTP server to connect to.</param>
		/// <param name="port">The remote port number to which you are connecting. The
		/// default port for all FTP is typically 21.</param>
		/// <exception cref="ArgumentOutOfRangeException">The port number is not valid.</exception>
		public new virtual string Connect(string server, int port)
		{
			// Like the other members here, this hides the library member with "new virtual" so a
			// subclass or test double can override it. Code holding a plain Ftp reference still
			// calls the library version directly.
			return base.Connect(server, port);
		}

		/// <summary>
		/// Connects to the server using given SSL mode (plain/explicit/implicit).
		/// </summary>
		/// <param name="server">The server URL.</param>
		/// <param name="port">The port number.</param>
		/// <param name="sslMode">SSL mode to use.</param>
		/// <returns>Login message obtained from the server.</returns>
		public new virtual string Connect(string server, int port, SslMode sslMode)
		{
			return base.Connect(server, port, sslMode);
		}
		
		/// <summary>
		/// Login to the server with the user name and password provided.
		/// </summary>
		/// <param name="userName">The name of the user requesting authentication to the
		/// server.</param>
		/// <param name="password">The password of the user requesting authentication to the
		/// server.</param>
		/// <returns>Login message from server.</returns>
		public new virtual string Login(string userName, string password)
		{
			return base.Login(userName, password);
		}
		
		/// <summary>
		/// Changes the current directory to the remote path.
		/// </summary>
		/// <param name="remotePath">New remote path to the directory.</param>
		public new virtual void ChangeDirectory(string remotePath)
		{
			base.ChangeDirectory(remotePath);
		}
		
		/// <summary>
		/// Checks if the path is a valid path to an existing directory on the server.
		/// </summary>
		public new virtual bool DirectoryExists(string remotePath)
		{
			return base.DirectoryExists(remotePath);
		}
		
		/// <summary>
		/// Checks if the path is a valid path to an existing file on the server.
		/// </summary>
		public new virtual bool FileExists(string remotePath)
		{
			return base.FileExists(remotePath);
		}
		
		/// <summary>
		/// Returns the FTP server working directory listing.
		/// </summary>
		/// <returns>FTP server working directory listing.</returns>
		public new virtual FtpItemCollection GetList()
		{
			return base.GetList();
		}
		
		/// <summary>
		/// Returns a detailed directory listing.
		/// </summary>
		/// <param name="arguments">Additional arguments to the LIST command (e.g. "-la").</param>
		public new virtual FtpItemCollection GetList(string arguments)
		{
			return base.GetList(arguments);
		}
		
		/// <summary>
		/// Returns the length of a remote file named remotePath.
		/// </summary>
		/// <param name="remotePath">Path to the remote file.</param>
		public new virtual long GetFileLength(string remotePath)
		{
			return base.GetFileLength(remotePath);
		}
		
		/// <summary>
		/// Returns the date of last file modification in GMT time.
		/// </summary>
		public new virtual DateTime GetFileDateTime(string remotePath)
		{
			return base.GetFileDateTime(remotePath);
		}
		
		/// <summary>
		/// Creates a new directory on a remote machine.
		/// </summary>
		/// <param name="remotePath">Path to the new directory.</param>
		/// <returns>Returns path of the newly created directory. Path is relative
		/// to current directory.</returns>
		public new virtual string CreateDirectory(string remotePath)
		{
			return base.CreateDirectory(remotePath);
		}
		
		/// <summary>
		/// Returns the name of the remote operating system, using the SYST command.
		/// <returns>The name of the remote operating system.</returns>
      	/// </summary>
		public new virtual string GetSystemName()
		{
			return base.GetSystemName();
		}
		
		/// <summary>
		/// Renames a file from current name (specified in fromPath) to a new name
		/// specified in toPath.
		/// </summary>
		/// <param name="fromPath">Path to the file to be renamed.</param>
		/// <param name="toPath">New path to the file.</param>
		public new virtual void Rename(string fromPath, string toPath)
		{
			base.Rename(fromPath, toPath);
		}
		
		/// <summary>
		/// Deletes a remote file or directory.
		/// </summary>
		/// <param name="remotePath">Path to the directory or file to be deleted.</param>
		/// <exception cref="FtpException">Deleting with TraversalMode.NonRecursive
        /// when directory is not empty.</exception>
		/// <param name="traversalMode">Indicates how to traverse the specified directory.</param>
		public new virtual void Delete(string remotePath, TraversalMode traversalMode)
		{
			// With NonRecursive the library's exception is rethrown as is. With any other mode a
			// failed delete falls back to removing the folder item by item below. If that fallback
			// fails too, the caller gets the first FtpException, not the fallback's error.
			try
			{
				base.Delete(remotePath, traversalMode);
			}
			catch (FtpException e)
			{
				if (traversalMode == TraversalMode.NonRecursive)
				{
					throw;
				}
				try
				{
					// Items already removed by the fallback stay removed when it fails partway, so
					// the remote tree may be left partly deleted.
					DeleteDirectory(remotePath);
				}
				catch (Exception)
				{
					throw e;
				}
			}
		}
		
		// Deletes a remote directory by removing its files and subdirectories one by one
		private void DeleteDirectory(string remotePath)
		{
			// This changes the session's working directory. If any step throws, the working
			// directory stays wherever the failure happened, not where the caller started.
			string startDirectory = GetCurrentDirectory();
			ChangeDirectory(remotePath);
			// The listing is taken once, before anything is deleted, so both loops below walk the
			// same snapshot. Items are addressed by bare name, relative to the directory just
			// entered.
			FtpItemCollection list = GetList();
			// Files go first and subfolders after, so each folder is empty by the time
			// RemoveDirectory runs on it.
			foreach (FtpItem item in list)
			{
				if (item.IsFile)
					DeleteFile(item.Name);
			}
			// Each recursive call enters the child by its bare name and steps back to where it
			// started, so the working directory is this folder again when the next child is handled.
			foreach (FtpItem item in list)
			{
				if (item.IsDirectory)
					DeleteDirectory(item.Name);
			}
			// The folder has to be left before it can be removed. Going back to the directory this
			// call started in makes the path given to RemoveDirectory resolve as the caller meant.
			ChangeDirectory(startDirectory);
			// The removal goes straight to the library, while ChangeDirectory, GetList and
			// DeleteFile above go through this class's overridable members.
			base.RemoveDirectory(remotePath);
		}
		
		/// <summary>
		/// Deletes the file found at the fileName, on the remote server.
		/// </summary>
		/// <param name="fileName">Name of the file to be deleted.</param>
		public new virtual void DeleteFile(string fileName)
		{
			base.DeleteFile(fileName);
		}
		
		/// <summary>
		/// Disconnect from the FTP server.
		/// </summary>
		/// <returns>Server response.</returns>
		public new virtual string Disconnect()
		{
			return base.Disconnect();
		}
		
		/// <summary>
		/// Transfers a remote file from the local machine to the server.
		/// </summary>
		/// <param name="localPath">File to be uploaded.</param>
		/// <param name="remotePath">Path for the uploaded file on remote machine.</param>
		/// <param name="localOffset">From where in the file should start uploading 
		/// on local file (by default 0).</param>
		/// <param name="remoteOffset">From where should start writing uploaded file
		/// on remote file (by default 0).</param>
		/// <param name="length">How many bytes should be uploaded to remote file
		/// (by default length of the file minus localOffset).</param>
		public new virtual long PutFile(string localPath,
		                        string remotePath,
		                        long localOffset,
		                        long remoteOffset,
		                        long length)
		{
			return base.PutFile(localPath, remotePath, localOffset, remoteOffset, length);
		}

        // download file
		public new virtual long GetFile(string remotePath, string localPath, long remoteOffset,
		                        long localOffset)
		{
			// Parameter order differs from PutFile: the remote path and offset come first here.
			return base.GetFile(remotePath, localPath, remoteOffset, localOffset);
		}
		
        // Cancel tranfser
		public new virtual void Abort()
		{
			base.Abort();
		}
		
        // Send command to keep active connection with server
		public new virtual void KeepAlive()
		{
			base.KeepAlive();
		}
		
        // Copy file to another FTP server
		public new virtual void CopyToAnotherServer(Ftp destinationFileManager, string sourceFile, 
		                                    string destinationFile)
		{
			base.CopyToAnotherServer(destinationFileManager, sourceFile, destinationFile);
		}
		
        // Get connection state class that provides information about SSL/TLS protocol
        // used for connection. Returns {FtpConnectionState} connection state.
		public new virtual IFtpConnectionState GetConnectionState()
		{
			// The library's state object is wrapped, so callers get the IFtpConnectionState view
			// rather than the library type.
			return new FtpConnectionState(base.GetConnectionState());
		}
		
        // Modify date and time of a file on remote server
		public new virtual void SetFileDateTime(string remotePath, DateTime newDateTime)
		{
			base.SetFileDateTime(remotePath, newDateTime);
		}
		
		/// <summary>
		/// Gets the current directory.
		/// </summary>
		public new virtual string GetCurrentDirectory()
		{
			return base.GetCurrentDirectory();
		}
	}
}
