/*
 * Adds or removes a named value under the current user's Run key. Windows runs each value's
 * command when that user logs on.
 */
using Microsoft.Win32;

namespace DSUtilities.SystemInformation
{
    /// <summary>
    /// Starts programs with Windows through the current user's Run key.
    /// </summary>
    public static class SystemUtilities
    {
        private const string RunKeyPath = @"Software\Microsoft\Windows\CurrentVersion\Run";

        public static void EnableLaunchAppOnWindowsStartup(LaunchParameter launchParameter)
        {
            // CreateSubKey opens the key, or creates it if it is missing. An existing value with
            // the same name is replaced.
            using (RegistryKey runKey = Registry.CurrentUser.CreateSubKey(RunKeyPath))
            {
                // The quotes keep a path with spaces together as one command.
                runKey.SetValue(launchParameter.ApplicationName, "\"" + launchParameter.ApplicationPath + "\"");
            }
        }

        public static void DisableLaunchAppOnWindowsStartup(string applicationName)
        {
            using (RegistryKey runKey = Registry.CurrentUser.CreateSubKey(RunKeyPath))
            {
                // With false, a missing value is ignored instead of raising an exception.
                runKey.DeleteValue(applicationName, false);
            }
        }
    }
}
