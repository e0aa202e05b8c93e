/*
 * Peels the text from the outside in: first the scheme up to "://", then everything from the first
 * '/', then credentials up to the last '@', then a port after the last ':'. Whatever is left is
 * the host. Each step cuts only the remaining text, so later searches never see parts already
 * removed.
 */
using System;

namespace FtpManagerLite.ConnectionProfileManager.FtpConnection
{
    /// <summary>
    /// Splits [protocol://][user[:password]@]host[:port][/path]. The protocol is one of ftp, ftps
    /// and sftp; user and password may be percent-encoded. Text with nothing around the host
    /// (a plain host name or IP address) is not a URL and makes Split throw.
    /// </summary>
    public sealed class FtpUrlSplitter : IFtpUrlSplitter
    {
        public FtpUrlSplitResult Split(string url)
        {
            if (url == null)
            {
                throw new InvalidFtpUrlException(url);
            }

            string rest = url.Trim();
            string protocol = null;
            int schemeEnd = rest.IndexOf("://", StringComparison.Ordinal);
            if (schemeEnd >= 0)
            {
                protocol = rest.Substring(0, schemeEnd);
                if (!IsFtpProtocol(protocol))
                {
                    throw new InvalidFtpUrlException(url);
                }
                rest = rest.Substring(schemeEnd + 3);
            }

            int pathStart = rest.IndexOf('/');
            bool hasPath = pathStart >= 0;
            if (hasPath)
            {
                rest = rest.Substring(0, pathStart);
            }

            string username = null;
            string password = null;
            int credentialsEnd = rest.LastIndexOf('@');
            if (credentialsEnd >= 0)
            {
                string credentials = rest.Substring(0, credentialsEnd);
                rest = rest.Substring(credentialsEnd + 1);
                int passwordStart = credentials.IndexOf(':');
                username = Uri.UnescapeDataString(passwordStart >= 0 ? credentials.Substring(0, passwordStart) : credentials);
                password = passwordStart >= 0 ? Uri.UnescapeDataString(credentials.Substring(passwordStart + 1)) : null;
            }

            string port = null;
            // The port is kept as unchecked text, so "host:" yields an empty, not a null, port.
            int portStart = rest.LastIndexOf(':');
            if (portStart >= 0)
            {
                port = rest.Substring(portStart + 1);
                rest = rest.Substring(0, portStart);
            }

            // A bare "example.com" has none of the four marks and is rejected, while
            // "example.com/" passes because the slash counts as a path.
            bool nothingToSplit = protocol == null && credentialsEnd < 0 && port == null && !hasPath;
            if (rest.Length == 0 || nothingToSplit)
            {
                throw new InvalidFtpUrlException(url);
            }

            return new FtpUrlSplitResult(rest, protocol, port, username, password);
        }

        private static bool IsFtpProtocol(string protocol)
        {
            switch (protocol.ToLowerInvariant())
            {
                case "ftp":
                case "ftps":
                case "sftp":
                    return true;
                default:
                    return false;
            }
        }
    }
}
