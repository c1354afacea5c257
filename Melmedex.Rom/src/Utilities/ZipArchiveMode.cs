namespace Melmedex.Rom.Utilities
{
    /// <summary>
    /// Specifies the action to take when opening an archive.
    /// </summary>
    public enum ZipArchiveMode
    {
        /// <summary>
        /// Only reading is supported.
        /// </summary>
        Read = 0,
        /// <summary>
        /// Only creating new entries is supported.
        /// </summary>
        Create = 1,
        /// <summary>
        /// Reading, creating, and deleting entries is supported.
        /// </summary>
        Update = 2
    }
}
