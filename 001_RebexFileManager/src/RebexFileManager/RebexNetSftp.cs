namespace RebexFileManager
{
    /// <summary>
    /// The SFTP component the SFTP file manager is given: the library's members serve <see cref="IRebexNetSftp"/>.
    /// </summary>
    public class RebexNetSftp : Rebex.Net.Sftp, IRebexNetSftp
    {
    }
}
