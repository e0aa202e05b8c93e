/*
 * Holds the forward slash used in remote paths, as string and char.
 */
namespace FileSystemUtilities
{
    public static class Constants
    {
        /// <summary>Separator of remote paths.</summary>
        public const string ForwardSlashString = "/";

        public const char ForwardSlash = '/';
    }
}
