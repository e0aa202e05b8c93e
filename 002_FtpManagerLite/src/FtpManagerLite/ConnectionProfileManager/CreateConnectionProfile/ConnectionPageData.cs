/*
 * A mutable holder passes the source and destination client settings out of the connection wizard
 * page. ConnectionPageNavigator reads both properties to seed the next page.
 */
using DSUtilities.Templates.Wizard;
using FtpTransferCore.ClientSettings;

namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
	/// <summary>
	/// Both settings start as null until a page sets them. The setters store the reference as
	/// given.
	/// </summary>
	public sealed class ConnectionPageData : IConnectionPageData, IPageData
	{
		IClientSettings m_SourceFolderSettings;
		public IClientSettings SourceFolderSettings
		{
			get
			{
				return this.m_SourceFolderSettings;
			}
			set
			{
				this.m_SourceFolderSettings = value;
			}
		}
		IClientSettings m_DestinationFolderSettings;
		public IClientSettings DestinationFolderSettings
		{
			get
			{
				return this.m_DestinationFolderSettings;
			}
			set
			{
				this.m_DestinationFolderSettings = value;
			}
		}
	}
}
