/*
 * Represents an external directory by its full path, with its parent directory as root, so the
 * entry's name is an absolute path rather than one relative to the working directory. IsExternal
 * lets GetExternalOnly select it, so AssertNoWildExternals rejects it if it is a wildcard.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
    #region Using Directives

    using System.IO;
    using Melmedex.Addins.Infrastructure.Interfaces;

    #endregion Using Directives

    /// <summary>
    /// A directory outside the working directory, given by its full path; it is copied with all it
    /// holds into the top of a sandbox.
    /// </summary>
    public class ExternalTaskDirectoryInfo : TaskDirectoryInfo
    {
        /// <summary>
        /// Trailing separators are trimmed first. For D:\data\mesh\ the root becomes D:\data and
        /// the name D:\data\mesh. Without trimming, GetDirectoryName would return the directory
        /// itself.
        /// </summary>
        internal ExternalTaskDirectoryInfo(IOwnWorkingDirectory workingDirectory, string directoryName, InquireFileInfo inquireFileInfo)
            : base(workingDirectory, Path.GetDirectoryName(directoryName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)), directoryName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), inquireFileInfo)
        {
        }

        public override bool IsExternal
        {
            get { return true; }
        }

        internal override TaskFileInfo NewTaskFileInfo(IOwnWorkingDirectory workingDirectory, string fileName)
        {
            return new ExternalTaskDirectoryInfo(workingDirectory, Path.Combine(RootDirectory, fileName), InquireFileInfo);
        }

        internal override TaskFileInfo CloneTaskFile(IOwnWorkingDirectory newWorkingDirectory, string fileName)
        {
            return new ExternalTaskDirectoryInfo(newWorkingDirectory, Path.Combine(RootDirectory, fileName), InquireFileInfo);
        }
    }
}
