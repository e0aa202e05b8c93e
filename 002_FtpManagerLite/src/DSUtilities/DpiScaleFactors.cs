/*
 * Reads the screen resolution once, when the class is first used, and gives it as factors of 96
 * dpi; at 144 dpi both factors are 1.5.
 */
using System;
using System.Drawing;

namespace DSUtilities
{
    /// <summary>
    /// Screen resolution relative to 96 dpi.
    /// </summary>
    public static class DpiScaleFactors
    {
        static DpiScaleFactors()
        {
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                ScaleFactorX = graphics.DpiX / 96.0;
                ScaleFactorY = graphics.DpiY / 96.0;
            }
        }

        public static double ScaleFactorX { get; private set; }

        public static double ScaleFactorY { get; private set; }
    }
}
