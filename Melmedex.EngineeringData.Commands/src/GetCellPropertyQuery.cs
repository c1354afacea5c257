using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Utilities.Locking;

using Melmedex.Utilities;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// GetEngineeringDataCellPropertyQuery will query the material to get the state
    /// so that project cell can update its state
    /// </summary>
    [Query(QueryName = "GetEngineeringDataCellPropertyQuery", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.UserAccessibleQuiet)]
    public class GetCellPropertyQuery : IQuery
    {
        /// <summary>
        /// Material/Composites container reference
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The properties entity
        /// </summary>
        [Parameter]
        public Output<DataReference> PropertiesEntity;

        /// <summary>
        /// Executes command given its context.
        /// </summary>
        /// <param name="context">The context.</param>
        public void Execute(IQueryContext context)
        {
            // The read lock is held for the whole lookup, so the container cannot change between
            // finding and reading its references.
            using (var locker = LockHelper.ContainerReadLock(context, Container))
            {
                // Only the first property reference is returned, so a container is expected to
                // hold one entity of this type.
                PropertiesEntity.Set(ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(Container, "EngineeringDataContainerProperty")));
            }
        }
    }
}
