using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace DSUtilities.Database
{
    /// <summary>
    /// The program's data store: one file under the user's local application-data folder that
    /// holds named tables (the profiles, the application settings), written with the framework's
    /// binary serializer.
    /// </summary>
    public sealed class DatabaseLayer
    {
        private static readonly DatabaseLayer _instance = new DatabaseLayer();

        private readonly object _lock = new object();
        private string _productName = string.Empty;
        private int _majorVersion;
        private string _databaseFilePath;
        private Hashtable _tables;

        private DatabaseLayer()
        {
        }

        public static DatabaseLayer Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Opens (or creates) the data file of the given product version.
        /// </summary>
        /// <exception cref="UnauthorizedAccessException">The folder cannot be written.</exception>
        /// <exception cref="DbFileAccessDeniedException">The data file cannot be read.</exception>
        /// <exception cref="DbFileInUseException">Another process holds the data file.</exception>
        public void Init(string productName, int majorVersion, string databaseName)
        {
            lock (_lock)
            {
                _productName = productName;
                _majorVersion = majorVersion;
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), GetPathAfterLocalAppData());
                Directory.CreateDirectory(folder);
                _databaseFilePath = Path.Combine(folder, databaseName + ".db");
                _tables = File.Exists(_databaseFilePath) ? ReadFile() : new Hashtable();
            }
        }

        /// <summary>
        /// The data folder relative to the local application-data folder; known even when
        /// <see cref="Init"/> failed.
        /// </summary>
        public string GetPathAfterLocalAppData()
        {
            return Path.Combine(_productName, _majorVersion.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        internal object Read(string tableName)
        {
            lock (_lock)
            {
                return GetTables()[tableName];
            }
        }

        internal void Write(string tableName, object value)
        {
            lock (_lock)
            {
                GetTables()[tableName] = value;
                try
                {
                    using (var stream = new FileStream(_databaseFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        new BinaryFormatter().Serialize(stream, _tables);
                    }
                }
                catch (IOException e)
                {
                    throw new DbFileInUseException(_databaseFilePath, e);
                }
            }
        }

        private Hashtable GetTables()
        {
            if (_tables == null)
            {
                throw new InvalidOperationException("DatabaseLayer.Init has not been called.");
            }
            return _tables;
        }

        private Hashtable ReadFile()
        {
            try
            {
                using (var stream = new FileStream(_databaseFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    return (Hashtable)new BinaryFormatter().Deserialize(stream);
                }
            }
            catch (UnauthorizedAccessException e)
            {
                throw new DbFileAccessDeniedException(_databaseFilePath, e);
            }
            catch (IOException e)
            {
                throw new DbFileInUseException(_databaseFilePath, e);
            }
        }
    }
}
