using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;

namespace Melmedex.TurboSystem.TSBase.Queries
{
  /// <summary>
  /// Gets the geometry properties.
  /// </summary>
  [Query("GetGeometryProperties", Namespace = "Turbo", Exposure = ExposureLevel.PublicDocumented)]
  public class GetGeometryPropertiesQuery : IQuery
  {
    #region Parameters

    /// <summary>
    /// Geometry container.
    /// </summary>
    [Parameter] // IN
    public DataContainerReference Container;

    /// <summary>
    /// Properties entity.
    /// </summary>
    [Parameter] // OUT
    public Output<DataReference> PropertiesEntity;

    #endregion Parameters

    #region Execution

    /// <summary>
    /// Executes the query.
    /// </summary>
    /// <param name="context">The query context.</param>
    public void Execute(IQueryContext context)
    {
      // The read lock spans the lookup and the Set call, so the entity is found while the
      // container is held for reading.
      using (context.ContainerReadLock(Container))
      {
        // Takes the first entity of type "TurboGeometryProperties" in the container. If the
        // container holds none, First() throws and the output is never set.
        PropertiesEntity.Set(context.Project.GetDataReferencesByType(Container, "TurboGeometryProperties").First());
      }
    }

    #endregion Execution
  }
}
