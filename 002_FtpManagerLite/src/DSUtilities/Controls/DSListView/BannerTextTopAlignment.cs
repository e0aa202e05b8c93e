namespace DSUtilities.Controls.DSListView
{
    /// <summary>
    /// Where the banner of an empty DSListView sits.
    /// </summary>
    public enum BannerTextTopAlignment
    {
        /// <summary>Where the first item would be, below the header.</summary>
        FirstTopItemAlignment,
        Center,
        Top
    }
}
