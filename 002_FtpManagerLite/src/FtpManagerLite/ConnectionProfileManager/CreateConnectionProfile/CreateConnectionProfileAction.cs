namespace FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile
{
    /// <summary>
    /// What the wizard does after a profile is created, chosen by the user on the final page.
    /// </summary>
    public enum CreateConnectionProfileAction
    {
        /// <summary>
        /// Shows the properties of the created profile when neither other option applies.
        /// </summary>
        DisplayProfileProperties,

        /// <summary>
        /// User clicked on "Open connection" button on Create Connection Profile form.
        /// In this case we will open a FTP Connection of the created profile.
        /// </summary>
        OpenConnection,

        /// <summary>
        /// User clicked on "Create Another Profile" button on Create Connection Profile form.
        /// In this case we will open Create connection Profile form again.
        /// </summary>
        CreateAnotherProfile,
    }
}
