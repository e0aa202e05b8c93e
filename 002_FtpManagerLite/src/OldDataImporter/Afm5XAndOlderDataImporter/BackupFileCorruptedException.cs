using System;

namespace OldDataImporter.Afm5XAndOlderDataImporter
{
    /// <summary>
    /// The backup file holds no profiles in any format the program reads.
    /// </summary>
    [Serializable]
    public class BackupFileCorruptedException : Exception
    {
    }
}
