using Melmedex.Core.ProgressMonitoring;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Returns the PolyflowSolution object stored in the Polyflow Solution component.
    /// </summary>
    [Query("GetPolyflowSolution", Namespace = "Polyflow", Exposure = ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "GetPolyflowSolution")]
    public class GetPolyflowSolutionQuery : IQuery
    {
        /// <summary>
        /// Data Container for a Polyflow Solution component.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// The PolyflowSolution object stored in the Polyflow Solution component.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Entity;

        /// <summary>
        /// Executes the query 
        /// </summary>
        /// <param name="context">A query context that is used to create transactions.</param>
        public void Execute(IQueryContext context)
        {
            // A direct cast throws InvalidCastException if the helper returns a
            // non-PolyflowSolution object; only a null result passes through unchanged to the
            // check below.
            var polyflowResults = (PolyflowSolution)Utilities.GetPolyflowResObject(Container, context);
            // If the Solution container holds no result object, the query completes without
            // setting Entity, so scripts must handle an unset return value instead of an
            // exception.
            if (polyflowResults != null)
            {
                Entity.Set(polyflowResults.GetDataReference());
            }
        }
    }
}
