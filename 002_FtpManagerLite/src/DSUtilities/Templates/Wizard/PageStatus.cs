namespace DSUtilities.Templates.Wizard
{
    /// <summary>
    /// State a page reports to its wizard. The pages and the wizards name some states differently;
    /// the names of one state share its value.
    /// </summary>
    public enum PageStatus
    {
        /// <summary>Next and Back allowed.</summary>
        Valid = 0,
        AllowGoForwardWithBackEnabled = Valid,

        /// <summary>The wizard must not advance; the user may only go back.</summary>
        Invalid = 1,
        Filled = Invalid,
        AllowGoBack = Invalid,

        /// <summary>The page is loading; neither Next nor Back.</summary>
        Busy = 2,
        DoNotAllowGoForward = Busy,

        /// <summary>The page's work is running.</summary>
        Processing = 3,
        PageBlocked = Processing,

        /// <summary>The page's work has finished.</summary>
        Successful = 4,
        PageCompleted = Successful,

        /// <summary>The page's work has failed.</summary>
        Failed = 5,
        PageNotComplete = Failed
    }
}
