using System;

namespace DSUtilities.Database
{
    /// <summary>
    /// The data file is in use by another process.
    /// </summary>
    [Serializable]
    public class DbFileInUseException : Exception
    {
        public DbFileInUseException(string databaseFilePath, Exception innerException)
            : base(databaseFilePath, innerException)
        {
        }
    }
}
