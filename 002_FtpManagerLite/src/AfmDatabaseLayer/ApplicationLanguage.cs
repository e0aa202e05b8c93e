namespace AfmDatabaseLayer
{
    /// <summary>
    /// Language of the user interface.
    /// </summary>
    public enum ApplicationLanguage
    {
        FollowApplicationDataBase,
        English,
        French,
        German,
        Italian,
        Spanish,
        ChineseSimplified
    }
}
