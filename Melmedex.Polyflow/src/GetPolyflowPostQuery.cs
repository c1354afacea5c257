using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Query that returns the PolyflowPost object (as a data reference) stored in the Polyflow Solution container
    /// </summary>
    [Query("GetPolyflowPost", Namespace = "Polyflow", Exposure = ExposureLevel.Internal)]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "GetPolyflowPost")]
    public class GetPolyflowPostQuery : IQuery
    {
        /// <summary>
        /// Looks up the post-processing object through the container passed in as a parameter and
        /// publishes its data reference as the query result.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            PolyflowPost entity = (PolyflowPost)Utilities.GetPolyflowPostObject(Container, context);
            // When the container holds no PolyflowPost, Entity is never set, so callers receive no
            // reference rather than an error.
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
        /// Returns the data reference of the PolyflowPost object stored in the Polyflow Solution container
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Entity;
    }
}
