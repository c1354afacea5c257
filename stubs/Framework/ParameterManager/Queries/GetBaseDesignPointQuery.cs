// Host stand-in: the parameter-manager query GetBaseDesignPointQuery.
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
    [Query("GetBaseDesignPoint", Exposure = ExposureLevel.Public)]
    public partial class GetBaseDesignPointQuery : IQuery
    {

        [Parameter(IsReturnValue = true)] public Output<DataReference> Result;

        public void Execute(IQueryContext context)
        {
            var parameters = ParameterEntity.Parameters(context.Project);
            var dp = parameters.GetDataObjectsByType<DesignPointEntity>().OrderByDescending(d => d.IsBase).FirstOrDefault() ?? new DesignPointEntity("DP0", parameters);
            Result.Set(dp.GetDataReference());
        }

        public static DataReference InvokeAndWait(IQueryContext context)
        {
            var query = new GetBaseDesignPointQuery {  };
            context.InvokeAsync(query).Wait();
            return query.Result.Get();
        }
    }
}
