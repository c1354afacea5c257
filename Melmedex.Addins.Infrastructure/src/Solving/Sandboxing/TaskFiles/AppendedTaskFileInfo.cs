/*
 * An appended task file is rooted at its owner's working directory and holds one copier, which it
 * hands on to every re-rooted, renamed or cloned copy. Every copy or move it performs runs in the
 * custom-copier mode, whatever mode the caller asked for.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
    #region Using Directives

    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Sandboxing.Copiers;
    using Melmedex.JobManager;

    #endregion Using Directives

    /// <summary>
    /// A file that grows at its end while the solver runs (a log, a transcript): every copy or move
    /// goes through its copier, which adds to the destination what it does not hold yet.
    /// </summary>
    public class AppendedTaskFileInfo : TaskFileInfo
    {
        /// <summary>
        /// This is shared by every instance derived through the three factory methods, so a copier
        /// given at construction follows the file into each new directory.
        /// </summary>
        private readonly ICustomTaskFileInfoCopier copier;

        /// <summary>
        /// By default the copier writes only the bytes past the destination's current length.
        /// </summary>
        internal AppendedTaskFileInfo(IOwnWorkingDirectory workingDirectory, string fileName, FileType fileType, InquireFileInfo inquireFileInfo)
            : this(workingDirectory, fileName, fileType, inquireFileInfo, new AppendedTaskFileInfoCopier())
        {
        }

        /// <summary>
        /// The working directory is read before the body runs, so workingDirectory must not be
        /// null; the file name is taken relative to that root.
        /// </summary>
        internal AppendedTaskFileInfo(IOwnWorkingDirectory workingDirectory, string fileName, FileType fileType, InquireFileInfo inquireFileInfo, ICustomTaskFileInfoCopier copier)
            : base(workingDirectory, workingDirectory.WorkingDirectory, fileName, fileType, inquireFileInfo)
        {
            this.copier = copier;
        }

        internal override TaskFileInfo NewReRootedTaskFile(IOwnWorkingDirectory workingDirectory)
        {
            // Re-rooting keeps DestinationFileName, so a file copied under another name is known
            // by that name in the new directory.
            return new AppendedTaskFileInfo(workingDirectory, DestinationFileName, FileType, InquireFileInfo, copier);
        }

        internal override TaskFileInfo NewTaskFileInfo(IOwnWorkingDirectory workingDirectory, string fileName)
        {
            return new AppendedTaskFileInfo(workingDirectory, fileName, FileType, InquireFileInfo, copier);
        }

        internal override TaskFileInfo CloneTaskFile(IOwnWorkingDirectory newWorkingDirectory, string fileName)
        {
            return new AppendedTaskFileInfo(newWorkingDirectory, fileName, FileType, InquireFileInfo, copier);
        }

        protected override void PerformOperation(IOwnWorkingDirectory destinationDirectory, CopyFileMode fileMode, ICustomTaskFileInfoCopier customCopier, bool removeReadOnlyFromDestination)
        {
            // The requested mode is always replaced by CustomCopier. A copier passed by the caller
            // takes precedence over the stored one.
            base.PerformOperation(destinationDirectory, CopyFileMode.CustomCopier, customCopier ?? copier, removeReadOnlyFromDestination);
        }
    }
}
