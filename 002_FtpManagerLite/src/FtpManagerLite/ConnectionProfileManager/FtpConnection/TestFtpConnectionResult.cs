/*
 * Pairs a connection-success flag with a set of FTP connection settings, both plain settable
 * properties.
 */
namespace FtpManagerLite.ConnectionProfileManager.FtpConnection
{
	public sealed class TestFtpConnectionResult
	{
		public bool IsConnectionSucessful
		{
			get;
			set;
		}


		public FtpTransferCore.FtpComponentContract.IFtpConnectionSettings NewFtpConnectionSettings
		{
			get;
			set;
		}
	}
}
