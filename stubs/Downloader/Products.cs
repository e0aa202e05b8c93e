// Stand-in, part of the product downloader (see DownloadHelper.cs): the products it can fetch.
namespace DSUtilities.Downloader
{
    public enum Products
    {
        Afm
    }
}
