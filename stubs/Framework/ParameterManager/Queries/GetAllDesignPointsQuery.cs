// Host stand-in: the parameter-manager query GetAllDesignPointsQuery.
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
    [Query("GetAllDesignPoints", Exposure = ExposureLevel.Public)]
    public partial class GetAllDesignPointsQuery : IQuery
    {

        [Parameter(IsReturnValue = true)] public Output<List<DataReference>> Result;

        public void Execute(IQueryContext context)
        {
            var parameters = ParameterEntity.Parameters(context.Project);
            Result.Set(parameters.GetDataObjectsByType<DesignPointEntity>().Select(p => p.GetDataReference()).ToList());
        }

        public static DataReferenceSet InvokeAndWait(IQueryContext context)
        {
            var query = new GetAllDesignPointsQuery {  };
            context.InvokeAsync(query).Wait();
            return new DataReferenceSet(query.Result.Get());
        }
    }
}
