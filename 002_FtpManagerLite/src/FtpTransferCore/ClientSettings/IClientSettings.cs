namespace FtpTransferCore.ClientSettings
{
    /// <summary>
    /// Settings of one side (source or destination) of a transfer profile.
    /// </summary>
    public interface IClientSettings
    {
    }
}
