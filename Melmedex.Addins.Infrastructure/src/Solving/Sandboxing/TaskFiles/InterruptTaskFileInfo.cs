namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
    #region Using Directives

    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.JobManager;

    #endregion Using Directives

    /// <summary>
    /// A file the solver looks for to stop at the next convenient point; sent to the running job.
    /// It carries no tag, so it is stored and restored as a plain task file.
    /// </summary>
    public class InterruptTaskFileInfo : TaskFileInfo
    {
        internal InterruptTaskFileInfo(IOwnWorkingDirectory workingDirectory, string fileName, FileType fileType)
            : base(workingDirectory, workingDirectory.WorkingDirectory, fileName, fileType, null)
        {
        }

        internal override TaskFileInfo CloneTaskFile(IOwnWorkingDirectory newWorkingDirectory, string fileName)
        {
            return new InterruptTaskFileInfo(newWorkingDirectory, fileName, FileType);
        }
    }
}
