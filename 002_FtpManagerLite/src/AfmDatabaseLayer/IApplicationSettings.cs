using System;
using System.Collections.Generic;
using DSUtilities.Controls.Themes;
using SettingsContract;

namespace AfmDatabaseLayer
{
    /// <summary>
    /// The program's settings. <see cref="ICloneable.Clone"/> gives a deep copy, and two settings
    /// objects are equal when all their values are.
    /// </summary>
    public interface IApplicationSettings : ICloneable
    {
        ApplicationLanguage Language { get; set; }

        IProxySettings ProxySettings { get; set; }

        GeneralConnectionSettings GeneralConnectionSettings { get; set; }

        bool LaunchOnWindowsStart { get; set; }

        bool OnCloseMinimizeAppInSysTray { get; set; }

        bool OnLaunchMinimizeAppInSysTray { get; set; }

        bool ShowPassword { get; set; }

        ControlsTheme ApplicationTheme { get; set; }

        string BackupFolderLocation { get; set; }

        /// <summary>
        /// GUIDs of the quick-connect profiles in the order the profile explorer shows them.
        /// </summary>
        List<string> QuickConnectProfileSequence { get; set; }

        string SelectedProfileGuid { get; set; }

        IApplicationState ApplicationState { get; }

        ProfileExplorerControlState ProfileExplorerControlState { get; }

        /// <summary>
        /// The folder for the program's temporary files, deleted when it closes.
        /// </summary>
        string GetTempWorkingFolderPath();
    }
}
