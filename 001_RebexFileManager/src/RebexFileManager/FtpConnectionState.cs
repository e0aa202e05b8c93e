namespace RebexFileManager
{
    /// <summary>
    /// The component's connection state as <see cref="IFtpConnectionState"/>.
    /// </summary>
    public class FtpConnectionState : IFtpConnectionState
    {
        private readonly Rebex.Net.FtpConnectionState _state;

        public FtpConnectionState(Rebex.Net.FtpConnectionState state)
        {
            _state = state;
        }

        public bool Connected
        {
            get { return _state.Connected; }
        }
    }
}
