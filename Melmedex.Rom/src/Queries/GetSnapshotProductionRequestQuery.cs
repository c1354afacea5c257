using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Rom.Communication;
using Melmedex.Rom.DataObjects;

namespace Melmedex.Rom.Queries
{
    /// <summary>
    /// Get a snapshot production request for a given snapshot.
    /// If no snapshot are required, it will return null.
    /// It is expected that the solver addin call this query during a design point update
    /// at a moment where it is ready to use its solver in order to generate a new snapshot.
    /// </summary>
    [Query]
    public class GetSnapshotProductionRequestQuery : IQuery
    {
        /// <param name="Request">The snapshot request. It can be null, in this case no snapshot
        /// should be generated.</param>
        public void Execute(IQueryContext context)
        {
            // Whitespace-only ids are rejected like null ones, so the solver system lookup below
            // never runs with a blank key.
            if (String.IsNullOrWhiteSpace(SolverSystemId)) { throw new ArgumentNullException("SolverSystemId"); }

            // Called by solver addin, no data ownership to be verified.
            SnapshotRequest request = null;
            // DesignPoint is passed through unchecked; only the handler decides whether it may be
            // null.
            var solverHandler = SolverSystemHandlerDataObject.GetSolverSystemHandler(context, SolverSystemId);
            // An unknown solver system is not an error; request stays null and the caller reads
            // that as "no snapshot needed".
            if (solverHandler != null) { request = solverHandler.GetSnapshotProductionRequest(context, DesignPoint); }
            
            // When request is null the output is left unset, which is how the query returns
            // nothing.
            Output.SetIfNotNull(Request, request);
        }

        /// <param name="SolverSystemId">The identifier of the solver system.</param>
        // Argument description
        [Parameter]
        public string SolverSystemId;

        /// <param name="DesignPoint">The design point for which a snapshot can be generated.</param>
        // Argument description
        [Parameter]
        public Core.DataModel.DataReference DesignPoint;

        // Argument description
        [Parameter(IsReturnValue = true)]
        public Output<SnapshotRequest> Request;
    }
}
