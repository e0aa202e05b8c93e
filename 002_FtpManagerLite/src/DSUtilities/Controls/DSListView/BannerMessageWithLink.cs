/*
 * Immutable description of an empty-list banner for DSListView: the message, the link text shown
 * on the line below it, how the link is underlined and the colour of the whole text.
 * DSListView.UpdateBanner reads all four values.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DSUtilities.Controls.DSListView
{
    /// <summary>
    /// Banner text with a link line below it.
    /// </summary>
    public class BannerMessageWithLink
    {
        /// <summary>
        /// The short form uses the system's default link underlining and grey text, the same colour
        /// DSListView uses for a plain banner.
        /// </summary>
        public BannerMessageWithLink(string message, string link) : this(message, link, LinkBehavior.SystemDefault, SystemColors.GrayText)
        {
        }

        public BannerMessageWithLink(string message, string link, LinkBehavior linkBehavior, Color messageColor)
        {
            Message = message;
            Link = link;
            LinkBehavior = linkBehavior;
            MessageColor = messageColor;
        }

        public string Message { get; private set; }

        public string Link { get; private set; }

        public LinkBehavior LinkBehavior { get; private set; }

        public Color MessageColor { get; private set; }
    }
}
