namespace DSUtilities.Controls.Themes
{
    /// <summary>
    /// Colour theme of the program's controls.
    /// </summary>
    public enum ControlsTheme
    {
        Standard,
        AeroLite,
        Office2007Blue,
        Office2010Silver
    }
}
