namespace DSUtilities.Controls.DSListView
{
    /// <summary>
    /// Which columns of a DSListView sort on a header click.
    /// </summary>
    public enum ColumnsSortType
    {
        SortAllColumns,
        /// <summary>No header sorting; the list keeps its Sorting.</summary>
        DefaultSorting,
        /// <summary>Only the SortableColumns.</summary>
        Selective
    }
}
