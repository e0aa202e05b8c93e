using System.Drawing;

namespace FtpManagerLite.Properties
{
    /// <summary>
    /// The program's own strings and pictures. The pictures are blank placeholders of the size
    /// their names give.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Format of the upgrade dialog's label texts; {0} is the text.
        /// </summary>
        internal static string TryAfmForm_Text
        {
            get { return "{0}"; }
        }

        internal static Icon FML { get { return Icon.FromHandle(new Bitmap(32, 32).GetHicon()); } }

        internal static Bitmap FMLSideBar { get { return new Bitmap(160, 320); } }

        internal static Bitmap AFMBoxShot { get { return new Bitmap(128, 160); } }

        internal static Bitmap FTPServerMachine_24x24 { get { return new Bitmap(24, 24); } }

        internal static Bitmap FTPServerMachine_32x32 { get { return new Bitmap(32, 32); } }

        internal static Bitmap FTPServerMachine_80x80 { get { return new Bitmap(80, 80); } }

        internal static Bitmap LocalMachine_24x24 { get { return new Bitmap(24, 24); } }

        internal static Bitmap LocalMachine_32x32 { get { return new Bitmap(32, 32); } }

        internal static Bitmap LocalMachine_80x80 { get { return new Bitmap(80, 80); } }

        internal static Bitmap MobileDevice_24x24 { get { return new Bitmap(24, 24); } }

        internal static Bitmap MobileDevice_27x48 { get { return new Bitmap(27, 48); } }

        internal static Bitmap MobileDevice_32x57 { get { return new Bitmap(32, 57); } }
    }
}
