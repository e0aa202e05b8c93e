using System;
using AfmDatabaseLayer;
using DSUtilities.Database;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FtpManagerLite.Tests
{
    /// <summary>
    /// Points the program's data store at a new, empty file of its own, as the main window's
    /// constructor initialises it.
    /// </summary>
    internal static class TestStore
    {
        internal const string ProductName = "FtpManagerLite.Tests";

        internal static string Fresh()
        {
            string databaseName = Guid.NewGuid().ToString("N");
            Restart(databaseName);
            return databaseName;
        }

        internal static void Restart(string databaseName)
        {
            DatabaseLayer.Instance.Init(ProductName, 1, databaseName);
            ProfileManager.Instance.Initialize(DatabaseLayer.Instance);
        }
    }
}
