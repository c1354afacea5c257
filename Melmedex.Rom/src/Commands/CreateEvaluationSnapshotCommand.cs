using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using System;

namespace Melmedex.Rom.Commands
{
    /// <summary>
    /// Given a solver system in Consumption mode, use a ROM project to evaluate all
    /// the fields it contains on all their associated supports and store the results data
    /// into a Snapshot file.
    /// The included results are the one chosen by the user during the setup.
    /// </summary>
    /// <remarks>
    /// The produced snapshot file is a temporary file used for data exchange.
    /// The caller is responsible for removing the produced snapshot file.
    /// </remarks>
    [Command]
    public class CreateEvaluationSnapshotCommand : ICommand
    {
        /// <summary>
        /// The identifier of the solver system.
        /// </summary>
        [Parameter]
        public string SolverSystemId;

        /// <summary>
        /// The design point for which an evaluation snapshot must be generated.
        /// </summary>
        [Parameter]
        public DataReference DesignPoint;

        /// <summary>
        /// Create an evaluation snapshot for the given design point.
        /// This command can safely be called even if the solver system is not in
        /// Consumption mode, or is not registered at all, no snapshot file will be
        /// created and the command will return null.
        /// </summary>
        /// <param name="SolverSystemId">The identifier of the solver system.</param>
        /// <param name="DesignPoint">The design point for which an evaluation snapshot must be generated.</param>
        /// <param name="SnapshotPath">
        /// The location where the snapshot has been created.
        ///  
        /// <remarks>
        /// The caller is responsible for removing the produced snapshot file.
        /// </remarks>
        /// </param>
        /// <returns>
        /// The path to the created snapshot file.
        /// It can be null if the solver system is not in Consumption mode.
        /// </returns>
        [Parameter(IsReturnValue = true)]
        public Output<string> SnapshotPath;

        /// <summary>
        /// The snapshot file created here is temporary, and the caller must delete it; if
        /// evaluation throws after the file is written, no path is returned.
        /// </summary>
        public void Execute(IFullContext context)
        {
            try
            {
                // Starts as null so the unregistered or non-consumption case falls through to the
                // output step without a path.
                string snapshotPath = null;
                // A null handler means the solver system is not registered or not in Consumption
                // mode; that case is not an error, and the command then leaves the output unset.
                var solverSystemHandler = Rom.DataObjects.SolverSystemHandlerDataObject.GetSolverSystemHandler(context, SolverSystemId);
                if (solverSystemHandler != null)
                {
                    snapshotPath = solverSystemHandler.CreateSnapshotBasedOnRomEvaluation(context, DesignPoint);
                }

                // When no snapshot was produced the output is left untouched, so callers see null
                // rather than an empty path.
                Output.SetIfNotNull<string>(SnapshotPath, snapshotPath);
            }
            catch (Exception ex)
            {
                // The error is published before rethrowing so the session records the failure even
                // if an outer handler swallows the exception.
                Session.PublishError(context, "ROMEvaluationFailed", "ROM", Message.Format("Failed to update a design point based on ROM: {0}", ex.Message), ex.Message, null);

                // We re-throw the exception so it is possible for handlers to handle it in other ways
                throw;
            }
        }
    }
}
