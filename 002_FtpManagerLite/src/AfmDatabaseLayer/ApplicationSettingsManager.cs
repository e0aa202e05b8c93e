using System;
using DSUtilities.Database;

namespace AfmDatabaseLayer
{
    /// <summary>
    /// Keeps the one live settings object of the program in the data store.
    /// </summary>
    public sealed class ApplicationSettingsManager
    {
        private const string SettingsTable = "ApplicationSettings";

        private static readonly ApplicationSettingsManager _instance = new ApplicationSettingsManager();

        private ApplicationSettingsManager()
        {
        }

        public event EventHandler ApplicationSettingsUpdated;

        public static ApplicationSettingsManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The live settings: every read gives the same object until settings are updated. Values
        /// set on it directly are saved with the next write to the store.
        /// </summary>
        public IApplicationSettings ApplicationSettings
        {
            get
            {
                var settings = (IApplicationSettings)DatabaseLayer.Instance.Read(SettingsTable);
                if (settings == null)
                {
                    settings = new ApplicationSettings();
                    DatabaseLayer.Instance.Write(SettingsTable, settings);
                }
                return settings;
            }
        }

        /// <summary>
        /// Makes <paramref name="settings"/> the live settings, saves them and tells the listeners.
        /// </summary>
        public void UpdateApplicationSettings(IApplicationSettings settings)
        {
            DatabaseLayer.Instance.Write(SettingsTable, settings);
            var handler = ApplicationSettingsUpdated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Saves the settings as the program closes, without telling the listeners.
        /// </summary>
        public void UpdateApplicationSettingsOnApplicationClosed(IApplicationSettings settings)
        {
            DatabaseLayer.Instance.Write(SettingsTable, settings);
        }
    }
}
