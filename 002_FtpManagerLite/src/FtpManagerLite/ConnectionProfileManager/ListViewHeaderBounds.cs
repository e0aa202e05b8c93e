/*
 * Serializable value type with four readonly edge coordinates; Top and Bottom are visible within
 * the assembly, while Left and Right are private.
 */
using System;


namespace FtpManagerLite.ConnectionProfileManager
{
    [Serializable]
    public struct ListViewHeaderBounds
    {
        #region --------------------------- Fields -----------------------------------------

        readonly private int Left;

        readonly internal int Top;

        readonly private int Right;

        readonly internal int Bottom;

        #endregion --------------------- End of Fields -----------------------
    }
}
