using RebexFileManager;

namespace RebexFtpComponent
{
    /// <summary>
    /// Makes the protocol components the file managers work on.
    /// </summary>
    public sealed class ComponentFactory
    {
        private ComponentFactory()
        {
        }

        public static ComponentFactory Instance { get; } = new ComponentFactory();

        public RebexNetFtp CreateFtpComponent()
        {
            return new RebexNetFtp();
        }

        public IRebexNetSftp CreateSftpComponent()
        {
            return new RebexNetSftp();
        }
    }
}
