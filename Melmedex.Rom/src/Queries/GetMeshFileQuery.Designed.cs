using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Rom.DataObjects;

namespace Melmedex.Rom.Queries
{
    /// <summary>
    /// Return the mesh file associated to a solver system. Before being able to retrieve the mesh file, the command ProcessSolverMesh must have been called for this system.
    /// </summary>
    [Query]
    public partial class GetMeshFileQuery
    {
        /// <summary>
        /// The identifier of the solver system.
        /// </summary>
        [Parameter]
        public string SolverSystemId = default;

        /// <summary>
        /// The mesh file.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> MeshFileOutput = default;

        public void Execute(IQueryContext context)
        {
            // A null handler means the identifier was never registered as a ROM solver system.
            SolverSystemHandlerDataObject solverSystemHandler = SolverSystemHandlerDataObject.GetSolverSystemHandler(context, SolverSystemId);
            if (solverSystemHandler == null)
            {
                throw new ArgumentException("The solver system is not registered as a ROM solver system.", nameof(SolverSystemId));
            }
            // The output stays unset until ProcessSolverMesh has produced a mesh file for this
            // system.
            MeshFileOutput.SetIfNotNull(solverSystemHandler.ProcessedMeshFile);
        }
    }
}
