#region Using directives
using Melmedex.Addins.Infrastructure.Solving.Queries.Helpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Queries;
#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Queries
{
    /// <summary>
    /// Gets the status of a background task
    /// </summary>
    public abstract class SolverTaskGetStatusQuery : IQuery
    {
        #region Fields

        /// <summary>
        /// Exposed as an optional parameter; Execute does not read it.
        /// </summary>
        private DataReference task;

        private string addinTaskInfoKey;

        private Output<bool> outputIsComplete;

        #endregion Fields

        #region IQuery Implementation

        /// <summary>
        /// Execute the query.
        /// </summary>
        /// <param name="context">The query context</param>
        public void Execute(IQueryContext context)
        {
            // Get the task id from the addin task information, then determine if the task has completed.
            // If there is an error in the addin this call may throw a key not found exception or another exception.
            string taskId = GetAddinTaskInformationQuery.InvokeAndWait(context, this.AddinTaskInfoKey)["TaskId"];
            // IsComplete must be assigned by the caller before Execute runs, otherwise Set is
            // called on null.
            IsComplete.Set(IsTaskComplete(taskId));
        }

        /// <summary>
        /// Determine if taskId is complete.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <returns>true if the task is complete, false if not.</returns>
        protected abstract bool IsTaskComplete(string taskId);
        #endregion

        #region Command Parameters

        /// <summary>
        /// (Optional) The reference to the data store holding the address to query.  This data store will contain
        /// non-migratable data as a JobManager will need to be instantiated.
        /// </summary>
        [Parameter]
        public DataReference Task
        {
            get { return this.task; }
            set { this.task = value; }
        }


        /// <summary>
        /// The key of the addin task information that holds the task id.
        /// </summary>
        [Parameter]
        public string AddinTaskInfoKey
        {
            get { return this.addinTaskInfoKey; }
            set { this.addinTaskInfoKey = value; }
        }

        /// <summary>
        /// True if task is complete
        /// </summary>
        [Parameter]
        public Output<bool> IsComplete
        {
            get { return this.outputIsComplete; }
            set { this.outputIsComplete = value; }
        }
        #endregion
    }
}
