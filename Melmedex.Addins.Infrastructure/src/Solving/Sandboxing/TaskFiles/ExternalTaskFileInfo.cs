/*
 * An external task file is given by a full path, and the directory holding it is passed to the
 * base as the root. An optional alternate destination name is set only through
 * CloneTaskFileWithAlternateDestinationName; when it is non-empty, it replaces the file's own name
 * at the destination. CloneTaskFile keeps that name, while NewTaskFileInfo drops it.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
    #region Using Directives

    using System.IO;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.JobManager;

    #endregion Using Directives

    /// <summary>
    /// A file outside the working directory, given by its full path. Its root is the directory
    /// holding it, so it is copied into the top of a sandbox, under an alternate name if one is set.
    /// </summary>
    public class ExternalTaskFileInfo : TaskFileInfo
    {
        /// <summary>
        /// This is null unless it was set by cloning. An empty string counts as unset, as
        /// UseAlternateDestinationName shows.
        /// </summary>
        private readonly string alternateDestinationName;

        internal ExternalTaskFileInfo(IOwnWorkingDirectory workingDirectory, string fileName, FileType fileType, InquireFileInfo inquireFileInfo)
            : this(workingDirectory, fileName, fileType, inquireFileInfo, null)
        {
        }

        /// <summary>
        /// Here fileName is a full path, and its directory becomes the root. For example,
        /// C:\data\mesh.cas gets C:\data as its root.
        /// </summary>
        private ExternalTaskFileInfo(IOwnWorkingDirectory workingDirectory, string fileName, FileType fileType, InquireFileInfo inquireFileInfo, string alternateDestinationName)
            : base(workingDirectory, Path.GetDirectoryName(fileName), fileName, fileType, inquireFileInfo)
        {
            this.alternateDestinationName = alternateDestinationName;
        }

        public override bool IsExternal
        {
            get { return true; }
        }

        protected internal override string AlternateDestinationName
        {
            get { return alternateDestinationName; }
        }

        protected override bool UseAlternateDestinationName
        {
            get { return !string.IsNullOrEmpty(alternateDestinationName); }
        }

        internal override TaskFileInfo NewTaskFileInfo(IOwnWorkingDirectory workingDirectory, string fileName)
        {
            // The given name is relative to the root, so combining the two rebuilds a full path in
            // the same source directory. The alternate name is not carried over.
            return new ExternalTaskFileInfo(workingDirectory, Path.Combine(RootDirectory, fileName), FileType, InquireFileInfo);
        }

        internal override TaskFileInfo CloneTaskFile(IOwnWorkingDirectory newWorkingDirectory, string fileName)
        {
            // Unlike NewTaskFileInfo, this keeps the alternate destination name.
            return new ExternalTaskFileInfo(newWorkingDirectory, Path.Combine(RootDirectory, fileName), FileType, InquireFileInfo, alternateDestinationName);
        }

        internal override TaskFileInfo CloneTaskFileWithAlternateDestinationName(string alternateDestinationName)
        {
            // The owner, full source path, type and inquire info are kept; only the name used at
            // the destination changes.
            return new ExternalTaskFileInfo(Owner, FullSourcePath, FileType, InquireFileInfo, alternateDestinationName);
        }
    }
}
