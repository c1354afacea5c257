namespace Melmedex.Addins.Infrastructure.Preferences
{
    /// <summary>
    /// Names of preferences.
    /// </summary>
    public static class PreferenceConstants
    {
        /// <summary>
        /// Preference key; it must match the stored preference name exactly.
        /// </summary>
        public const string ShowAdvancedSolverOptions = "ShowAdvancedSolverOptions";
    }
}
