// Host stand-in: the parameter-manager query GetAllParametersForContainerQuery.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    [Query("GetAllParametersForContainer", Exposure = ExposureLevel.Public)]
    public partial class GetAllParametersForContainerQuery : IQuery
    {
        [Parameter] public DataContainerReference Container;
        [Parameter(IsReturnValue = true)] public Output<List<DataReference>> Result;

        public void Execute(IQueryContext context)
        {
            var parameters = ParameterEntity.Parameters(context.Project);
            Result.Set(parameters.GetDataObjectsByType<ParameterEntity>().Where(p => p.OwnerContainer == Container).Select(p => p.GetDataReference()).ToList());
        }

        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetAllParametersForContainerQuery { Container = Container };
            context.InvokeAsync(query).Wait();
            return new DataReferenceSet(query.Result.Get());
        }
    }
}
