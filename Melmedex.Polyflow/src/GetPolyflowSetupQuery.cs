using Melmedex.Core.ProgressMonitoring;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Query that returns the PolyflowSetup object (as a data reference) stored in the Polyflow Setup container
    /// </summary>
    [Query("GetPolyflowSetup", Namespace = "Polyflow", Exposure = ExposureLevel.Intermediate)]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "GetPolyflowSetup")]
    public class GetPolyflowSetupQuery : IQuery
    {
        /// <summary>
        /// The owning container (a Polyflow Setup container)
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Returns the data reference of the PolyflowSetup object stored in the Polyflow Setup container
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Entity;

        /// <summary>
        /// Executes the query 
        /// </summary>
        /// <param name="context">A query context that is used to create transactions.</param>
        public void Execute(IQueryContext context)
        {
            // The cast is a direct cast, so if the helper returns an object of another type this
            // throws InvalidCastException instead of yielding null. A null result passes through
            // the cast unchanged.
            var polyflowSetup = (PolyflowSetup)Utilities.GetPolyflowDatObject(Container, context);
            // When no PolyflowSetup object is found, Entity is never set, so the caller receives
            // whatever default the Output holds rather than an error.
            if (polyflowSetup != null)
            {
                Entity.Set(polyflowSetup.GetDataReference());
            }
        }
    }
}
