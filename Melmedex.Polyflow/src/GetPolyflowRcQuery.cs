using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Query that returns the PolyflowRc object (as a data reference) stored in the Polyflow Solution container
    /// </summary>
    [Query("GetPolyflowPreference", Namespace = "Polyflow", Exposure = ExposureLevel.Internal, DeprecatedAlias = "GetPolyflowRc")]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "GetPolyflowPreference")]
    public class GetPolyflowRcQuery : IQuery
    {
        /// <summary>
        /// Registered as GetPolyflowPreference, while the deprecated GetPolyflowRc alias still
        /// routes to this same query for callers using the older name.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            PolyflowRc entity = (PolyflowRc)Utilities.GetPolyflowRcObject(Container, context);
            // A missing PolyflowRc leaves Entity unset and raises nothing, so callers must handle
            // an empty result.
            if (entity != null)
            {
                Entity.Set(entity.GetDataReference());
            }
        }

        /// <summary>
        /// The owning container (a Polyflow Solution container)
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Returns the data reference of the PolyflowRc object stored in the Polyflow Solution container
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Entity;
    }
}
