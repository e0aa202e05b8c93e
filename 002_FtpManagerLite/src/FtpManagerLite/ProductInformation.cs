using System;

namespace FtpManagerLite
{
    /// <summary>
    /// The version of this program.
    /// </summary>
    internal static class ProductInformation
    {
        public static Version ProductVersion
        {
            get { return typeof(ProductInformation).Assembly.GetName().Version; }
        }

        /// <summary>
        /// The version as the product's web links name it: major and minor.
        /// </summary>
        public static string VersionForTalneVelLinks
        {
            get { return ProductVersion.ToString(2); }
        }
    }
}
