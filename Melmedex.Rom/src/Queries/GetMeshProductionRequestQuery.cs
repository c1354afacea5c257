using System;
using Melmedex.Core.Commands;
using Melmedex.Rom.Communication;
using Melmedex.Rom.DataObjects;

namespace Melmedex.Rom.Queries
{
    /// <summary>
    /// Requests a mesh production request.
    /// </summary>
    [Query]
    public class GetMeshProductionRequestQuery : IQuery
    {
        /// <summary>
        /// Gets or sets the identifier of the solver system.
        /// </summary>
        [Parameter]
        public string? SolverSystemId;

        /// <summary>
        /// Gets or sets the mesh request. It can be null, in this case no mesh
        /// should be generated.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<MeshRequest?>? Request;

        /// <inheritdoc cref="IQuery"/>
        public void Execute(IQueryContext context)
        {
            // Blank or whitespace-only identifiers are rejected as well as null, since no solver
            // system can be looked up by them.
            if (String.IsNullOrWhiteSpace(SolverSystemId))
            {
                throw new ArgumentNullException(nameof(SolverSystemId));
            }

            MeshRequest? request = null;

            // An unknown identifier yields null here rather than throwing, so the request stays
            // null.
            SolverSystemHandlerDataObject solverSystemHandler =
                SolverSystemHandlerDataObject.GetSolverSystemHandler(context, SolverSystemId!);
            if (solverSystemHandler != null)
            {
                request = solverSystemHandler.GetMeshProductionRequest(context);
            }
            // The result is written only when the caller supplied an output slot; a null request
            // means no mesh should be generated.
            Output.SetIfNotNull(Request, request);
        }
    }
}
