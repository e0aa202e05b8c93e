/*
 * Event data for DirectoryListingArrived. It keeps a reference to the collection it receives, not
 * a copy.
 */
namespace TransferEngine.FileManager
{
    using System;
    using System.Collections.ObjectModel;
    using FileSystemUtilities;

    public class DirectoryListingArrivedEventArgs : EventArgs
    {
        public DirectoryListingArrivedEventArgs(Collection<IFileSystemItem> directoryListing)
        {
            DirectoryListing = directoryListing;
        }

        public Collection<IFileSystemItem> DirectoryListing { get; }
    }
}
