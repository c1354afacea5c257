/*
 * An exclusion entry always has the Normal file type, an inquire info tagged "exclude" and
 * IsExclusion returning true. All three factory methods build another exclusion, so entries
 * derived from it stay exclusions.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
    #region Using Directives

    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.JobManager;

    #endregion Using Directives

    /// <summary>
    /// A file (or wildcard) that is left out of a list of inputs or outputs.
    /// </summary>
    public class ExclusionTaskFileInfo : TaskFileInfo
    {
        internal const string Tag = "exclude";

        /// <summary>
        /// The constructor takes no file type or inquire info, so every exclusion has the same type
        /// and tag.
        /// </summary>
        internal ExclusionTaskFileInfo(IOwnWorkingDirectory workingDirectory, string fileName)
            : base(workingDirectory, workingDirectory.WorkingDirectory, fileName, FileType.Normal, new InquireFileInfo(Tag))
        {
        }

        internal override bool IsExclusion
        {
            get { return true; }
        }

        internal override TaskFileInfo NewTaskFileInfo(IOwnWorkingDirectory workingDirectory, string fileName)
        {
            return new ExclusionTaskFileInfo(workingDirectory, fileName);
        }

        /// <summary>
        /// Re-rooting keeps FileName, not a destination name, so the excluded name or pattern stays
        /// unchanged in the new directory.
        /// </summary>
        internal override TaskFileInfo NewReRootedTaskFile(IOwnWorkingDirectory workingDirectory)
        {
            return new ExclusionTaskFileInfo(workingDirectory, FileName);
        }

        internal override TaskFileInfo CloneTaskFile(IOwnWorkingDirectory newWorkingDirectory, string fileName)
        {
            return new ExclusionTaskFileInfo(newWorkingDirectory, fileName);
        }
    }
}
