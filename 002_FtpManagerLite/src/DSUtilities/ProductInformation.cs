/*
 * A settable description of a product, with no checks. ProductServices reads LongName and
 * CurrentVersion for its about dialog and SupportForumURL for the forum link, and passes the whole
 * object to the updater.
 */
using System;
using System.Drawing;

namespace DSUtilities
{
    /// <summary>
    /// What the product services, the about dialog and the updater show of a product.
    /// </summary>
    public class ProductInformation
    {
        public Image AboutDlgSideBarImage { get; set; }

        public Image Icon { get; set; }

        public int ProductID { get; set; }

        public string SupplementaryInstruction { get; set; }

        public string LongName { get; set; }

        public string ProductShortName { get; set; }

        public string Version { get; set; }

        public string SupportForumURL { get; set; }

        public bool ShowSystemInformationLink { get; set; }

        public bool ShowTechnicalSupportLink { get; set; }

        public bool IsUpgradeDiscounted { get; set; }

        /// <summary>
        /// Holds a System.Version, separate from the free-text Version string.
        /// </summary>
        public Version CurrentVersion { get; set; }

        public bool IsFree { get; set; }
    }
}
