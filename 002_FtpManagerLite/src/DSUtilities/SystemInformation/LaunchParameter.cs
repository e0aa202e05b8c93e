namespace DSUtilities.SystemInformation
{
    /// <summary>
    /// The entry that starts a program when the user logs on.
    /// </summary>
    public class LaunchParameter
    {
        public string ApplicationName { get; set; }

        public string ApplicationPath { get; set; }
    }
}
