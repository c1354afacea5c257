using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Polyflow
{
  [Query("GetParameters", Namespace  = "Polyflow", Exposure = ExposureLevel.Stable)]
  public partial class GetParametersQuery : IQuery
  {
    /// <summary>
    ///  This Query returns a Dictionary listing of all the parameters
    ///  currently defined in the given container. 
    ///  Key = Polyflow Parameter Id
    ///  </summary>
    public void Execute(IQueryContext context)
    {
      Dictionary<string, DataReference> ret = new Dictionary<string, DataReference>();
      // The read lock keeps the container steady while its adapters are listed.
      using (context.ContainerReadLock(this.Container))
      {
        foreach (DataReference parameter in context.Project.GetDataReferencesByType(Container, "ParameterAdapter"))
        {
          // ToString throws if a ParameterId property comes back null.
          string parameterId = context.Project.GetProperty(parameter, "ParameterId").ToString();
          // Dictionary.Add throws on a repeated key, so two adapters with the same ParameterId
          // fail the whole query and nothing is returned.
          ret.Add(parameterId, parameter);
        }
      }
      // Set runs after the lock is released; an empty container yields an empty dictionary.
      Parameters.Set(ret);
    }
    /// <summary>
    /// Command argument giving the Polyflow Setup container
    /// </summary>
    [Parameter]
    public DataContainerReference Container;
    /// <summary>
    /// Returns the list of existing input parameters of a Polyflow Setup container
    /// </summary>
    [Parameter(IsReturnValue = true)]
    public Output<Dictionary<string, DataReference>> Parameters;
  }
}
