/*
 * Defines the task file for a failed solve. It always sits at the root of its owner's working
 * directory and carries the "failure" tag with no polling interval, so it is never polled. Cloning
 * keeps the file type but takes the new owner and name.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
    #region Using Directives

    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.JobManager;

    #endregion Using Directives

    /// <summary>
    /// A file whose presence in the output tells that the solve failed.
    /// </summary>
    public class FailureTaskFileInfo : TaskFileInfo
    {
        /// <summary>
        /// The tag that goes into the InquireFileInfo built by the constructor.
        /// </summary>
        internal const string Tag = "failure";

        internal FailureTaskFileInfo(IOwnWorkingDirectory workingDirectory, string fileName, FileType fileType)
            : base(workingDirectory, workingDirectory.WorkingDirectory, fileName, fileType, new InquireFileInfo(Tag))
        {
        }

        internal override TaskFileInfo CloneTaskFile(IOwnWorkingDirectory newWorkingDirectory, string fileName)
        {
            return new FailureTaskFileInfo(newWorkingDirectory, fileName, FileType);
        }
    }
}
