/*
 * Defines the solver transcript task file. It is rooted at the owner's working directory and
 * tagged "transcript" with no polling interval, so it is never polled while the job runs. A clone
 * keeps the file type and takes a new owner and name.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
    #region Using Directives

    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.JobManager;

    #endregion Using Directives

    /// <summary>
    /// The solver transcript; always of type Transcript.
    /// </summary>
    public class SolverTranscriptTaskFileInfo : TaskFileInfo
    {
        /// <summary>
        /// The special tag for this file, passed to the InquireFileInfo in the constructor.
        /// </summary>
        internal const string Tag = "transcript";

        internal SolverTranscriptTaskFileInfo(IOwnWorkingDirectory workingDirectory, string fileName, FileType fileType)
            : base(workingDirectory, workingDirectory.WorkingDirectory, fileName, fileType, new InquireFileInfo(Tag))
        {
        }

        internal override TaskFileInfo CloneTaskFile(IOwnWorkingDirectory newWorkingDirectory, string fileName)
        {
            return new SolverTranscriptTaskFileInfo(newWorkingDirectory, fileName, FileType);
        }
    }
}
