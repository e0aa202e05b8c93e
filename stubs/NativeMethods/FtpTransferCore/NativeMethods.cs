// Stand-in: the Windows shell call PathIsNetworkPath (shlwapi), which Mono cannot serve. It
// answers from the path's form: a UNC path (\\server\share) is a network path; mapped network
// drive letters are not recognised.
namespace FtpTransferCore
{
    internal static class NativeMethods
    {
        internal static bool PathIsNetworkPath(string path)
        {
            return path != null && path.StartsWith(@"\\", System.StringComparison.Ordinal);
        }
    }
}
