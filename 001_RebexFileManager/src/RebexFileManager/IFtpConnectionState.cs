/*
 * Reduces a connection state to one flag: whether it is connected.
 */
namespace RebexFileManager
{
    public interface IFtpConnectionState
    {
        bool Connected { get; }
    }
}
