namespace Melmedex.Addins.Infrastructure.Solving.Commands
{
    /// <summary>
    /// Resumes a SolverRsmTask
    /// </summary>
    [Melmedex.Core.Commands.Command(Namespace = "Infrastructure", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Advanced)]
    public class SolverRsmTaskResumeCommand : Melmedex.Core.Commands.ICommand
    {
        /// <param name="AddinTaskInfoKey">key (as a string) of the solver task.</param>
        [Melmedex.Core.Commands.Parameter]
        public System.String AddinTaskInfoKey { get; set; }

        /// <param name="UpdateOptions">The update option that was used</param>
        [Melmedex.Core.Commands.Parameter]
        public Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions { get; set; }

        /// <summary>
        /// Resumes a SolverRsmTask
        /// </summary>
        /// <param name="context">The command context.</param>
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            // The task info for the given key is expected to carry a "TaskId" entry; that id, not
            // the key itself, is what the resumed-id record is keyed by.
            string subTaskId = Melmedex.ProjectSchematic.Queries.GetAddinTaskInformationQuery.InvokeAndWait(context, AddinTaskInfoKey)["TaskId"];
            // The check keeps a task id from being recorded twice, so running this command again
            // for the same task leaves the record unchanged.
            if (!Addins.Infrastructure.Solving.Queries.Helpers.RsmStatusQueryHelper.WasTaskIdResumed(subTaskId))
            {
                Addins.Infrastructure.Solving.Queries.Helpers.RsmStatusQueryHelper.AddResumedTaskId(subTaskId);
            }
        }
    }
}
