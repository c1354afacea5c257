using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Linq;
using Melmedex.Utilities;

namespace Melmedex.TurboSystem.TSBase.Queries
{
    /// <summary>
    /// Assists client classes in requesting properties of a Performance Map.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS PerformanceMap", "GetPerformanceMapProperties")]
    [Query("GetPerformanceMapProperties", Namespace = "Turbo", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class GetPerformanceMapPropertiesQuery : IQuery
    {
        /// <summary>
        /// Reference to a valid TSBase PerformanceMap container reference, cannot be null.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Reference to the requested Data Entity holding the properties of the Performance Map.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> PropertiesEntity;

        /// <summary>
        /// Retrieves the Performance Map properties entity and places it into 'PropertiesEntity' output parameter.
        /// </summary>
        /// <param name="context">Query context.</param>
        public void Execute(IQueryContext context)
        {
            // The read lock covers the lookup and the setting of the output, so the container's
            // entities are read as one consistent set while other work may change the project.
            using (context.ContainerReadLock(Container))
            {
                // ListOperations.First is applied to every data reference of type
                // "PerformanceMapProperties" in the container, so the first one found becomes the
                // output. If the container holds more than one such entity, only that first one is
                // returned.
                PropertiesEntity.Set(ListOperations.First(context.Project.GetDataReferencesByType(Container, "PerformanceMapProperties")));
            }
        }
    }
}
