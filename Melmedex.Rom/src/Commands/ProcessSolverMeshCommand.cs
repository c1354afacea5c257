namespace Melmedex.Rom.Commands
{
    using System;
    using Melmedex.Core.Commands;
    using Melmedex.Core.Locale;
    using Melmedex.Rom.DataObjects;
    
    /// <summary>
    /// Apply necessary post-processing to the mesh files created by the solvers.
    /// This post-processing includes indexing of its data and creating of the exterior mesh for display purpose.
    /// This command can be called multiple time, but only the first time will trigger the actual post-processing.
    /// The user can force the post-processing to be launched with the <see cref="Force"/> parameter.
    /// </summary>
    [Command]
    public partial class ProcessSolverMeshCommand
    {
        /// <summary>
        /// The identifier of the solver system.
        /// </summary>
        [Parameter]
        public string SolverSystemId;
        /// <summary>
        /// Force the mesh to be processed, even if it was already done.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public Boolean Force;
        #region Run
        /// <summary>
        /// Looks up the handler for SolverSystemId on each call. This command keeps no state
        /// between calls, so whether the mesh was already processed is left to the handler.
        /// </summary>
        public void Execute(IFullContext context)
        {
            var runner = SolverSystemHandlerDataObject.GetSolverSystemHandler(context, SolverSystemId);
            // Force is passed through unchanged; true asks the handler to process again even after
            // an earlier run.
            runner.ProcessSolverMesh(context, Force);
        }
        #endregion
    }
}
