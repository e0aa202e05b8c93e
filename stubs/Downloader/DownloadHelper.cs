// Stand-in: the product download is an outside service that is not rebuilt. A request is
// recorded and printed; nothing is downloaded or started.
using System;
using System.Collections.Generic;

namespace DSUtilities.Downloader
{
    public static class DownloadHelper
    {
        private static readonly List<Products> _requestedProducts = new List<Products>();

        /// <summary>
        /// The products whose download was requested in this process, in order.
        /// </summary>
        public static IList<Products> RequestedProducts
        {
            get { return _requestedProducts; }
        }

        public static void StartProductDownloader(Products product)
        {
            _requestedProducts.Add(product);
            Console.WriteLine("Product download requested: {0} (stand-in: nothing is downloaded)", product);
        }
    }
}
