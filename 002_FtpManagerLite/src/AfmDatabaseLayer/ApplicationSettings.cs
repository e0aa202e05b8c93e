/*
 * Holds all the program's settings in one serializable object. The constructor gives each nested
 * settings object and the quick-connect list a default instance. Clone makes a deep copy through a
 * binary serialize and deserialize round trip. Equals compares every value, so a copy can be
 * checked against the original.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DSUtilities.Controls.Themes;
using DSUtilities.Database;
using DSUtilities.Serializer;
using SettingsContract;

namespace AfmDatabaseLayer
{
    /// <inheritdoc />
    [Serializable]
    public class ApplicationSettings : IApplicationSettings
    {
        /// <summary>
        /// Every reference member starts non-null because Equals calls SequenceEqual on the
        /// quick-connect list, which throws on a null list.
        /// </summary>
        public ApplicationSettings()
        {
            ProxySettings = new ProxySettings();
            GeneralConnectionSettings = new GeneralConnectionSettings();
            QuickConnectProfileSequence = new List<string>();
            ApplicationState = new ApplicationState();
            ProfileExplorerControlState = new ProfileExplorerControlState();
        }

        public ApplicationLanguage Language { get; set; }

        public IProxySettings ProxySettings { get; set; }

        public GeneralConnectionSettings GeneralConnectionSettings { get; set; }

        public bool LaunchOnWindowsStart { get; set; }

        public bool OnCloseMinimizeAppInSysTray { get; set; }

        public bool OnLaunchMinimizeAppInSysTray { get; set; }

        public bool ShowPassword { get; set; }

        public ControlsTheme ApplicationTheme { get; set; }

        public string BackupFolderLocation { get; set; }

        public List<string> QuickConnectProfileSequence { get; set; }

        public string SelectedProfileGuid { get; set; }

        /// <summary>
        /// The setter is private, so callers change the window values inside this object rather
        /// than replacing it.
        /// </summary>
        public IApplicationState ApplicationState { get; private set; }

        public ProfileExplorerControlState ProfileExplorerControlState { get; private set; }

        public string GetTempWorkingFolderPath()
        {
            // The result is the system temp folder joined with the relative path the data store
            // reports.
            return Path.Combine(Path.GetTempPath(), DatabaseLayer.Instance.GetPathAfterLocalAppData());
        }

        public object Clone()
        {
            // Serializing and then deserializing gives new nested objects and a new list, none
            // shared with the original.
            BinarySerializer<ApplicationSettings> serializer = SerializerFactory<ApplicationSettings>.Instance.CreateBinarySerializer();
            return serializer.Deserialize(serializer.Serialize(this), null);
        }

        public override bool Equals(object obj)
        {
            var other = obj as ApplicationSettings;
            // The static object.Equals treats two nulls as equal and otherwise uses each nested
            // type's own Equals override.
            return other != null && Language == other.Language && Equals(ProxySettings, other.ProxySettings)
                && Equals(GeneralConnectionSettings, other.GeneralConnectionSettings)
                && LaunchOnWindowsStart == other.LaunchOnWindowsStart
                && OnCloseMinimizeAppInSysTray == other.OnCloseMinimizeAppInSysTray
                && OnLaunchMinimizeAppInSysTray == other.OnLaunchMinimizeAppInSysTray
                && ShowPassword == other.ShowPassword && ApplicationTheme == other.ApplicationTheme
                && BackupFolderLocation == other.BackupFolderLocation
                && QuickConnectProfileSequence.SequenceEqual(other.QuickConnectProfileSequence)
                && SelectedProfileGuid == other.SelectedProfileGuid && Equals(ApplicationState, other.ApplicationState)
                && Equals(ProfileExplorerControlState, other.ProfileExplorerControlState);
        }

        public override int GetHashCode()
        {
            // Only the two enums are hashed, so objects that Equals calls equal always share a
            // hash; for example, French (2) with a theme whose value is 0 gives 2.
            return (int)Language ^ (int)ApplicationTheme;
        }
    }
}
