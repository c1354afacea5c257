namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    /// <summary>
    ///     Interface providing method for copying special types of user files.
    /// </summary>
    public interface ICustomTaskFileInfoCopier
    {
        /// <summary>
        ///     Copies file or directory to destination directory.
        /// </summary>
        /// <param name="sourcePath">Path to file that should be copied</param>
        /// <param name="destinationPath">Destination directory into which file should be copied</param>
        /// <param name="overwrite">Yes if destination file already exists and should be overwritten</param>
        /// <param name="removeReadOnlyFromDestination">Yes if read-only attribute should be removed from destination file</param>
        void CopyTo(string sourcePath, string destinationPath, bool overwrite, bool removeReadOnlyFromDestination);
    }
}
