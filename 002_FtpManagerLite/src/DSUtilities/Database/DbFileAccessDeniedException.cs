using System;

namespace DSUtilities.Database
{
    /// <summary>
    /// The data file cannot be read: access is denied.
    /// </summary>
    [Serializable]
    public class DbFileAccessDeniedException : Exception
    {
        public DbFileAccessDeniedException(string databaseFilePath, Exception innerException)
            : base(databaseFilePath, innerException)
        {
        }
    }
}
