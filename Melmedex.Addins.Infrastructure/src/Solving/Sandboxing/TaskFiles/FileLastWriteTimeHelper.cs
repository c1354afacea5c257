namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
    #region Using Directives

    using System;

    #endregion Using Directives

    /// <summary>
    /// Compares file times across file systems that store them with different precision.
    /// </summary>
    internal static class FileLastWriteTimeHelper
    {
        /// <summary>
        /// Times within one second of each other count as the same.
        /// </summary>
        internal static bool SameLastWriteTime(DateTime first, DateTime second)
        {
            return Math.Abs((first.ToUniversalTime() - second.ToUniversalTime()).TotalSeconds) < 1.0;
        }
    }
}
