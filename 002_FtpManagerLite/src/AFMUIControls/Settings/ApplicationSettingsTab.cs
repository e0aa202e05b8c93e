namespace AFMUIControls.Settings
{
    /// <summary>
    /// The settings page an ApplicationSettingsForm opens on.
    /// </summary>
    public enum ApplicationSettingsTab
    {
        /// <summary>The general page.</summary>
        Application,
        /// <summary>The connection (proxy) page.</summary>
        Connection,
        /// <summary>The proxy page.</summary>
        ProxySettings
    }
}
