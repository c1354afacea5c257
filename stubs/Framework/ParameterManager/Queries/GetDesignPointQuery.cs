// Host stand-in: the parameter-manager query GetDesignPointQuery.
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
    [Query("GetDesignPoint", Exposure = ExposureLevel.Public)]
    public partial class GetDesignPointQuery : IQuery
    {
        [Parameter] public string Name;
        [Parameter(IsReturnValue = true)] public Output<DataReference> Result;

        public void Execute(IQueryContext context)
        {
            var parameters = ParameterEntity.Parameters(context.Project);
            var dp = parameters.GetDataObjectsByType<DesignPointEntity>().FirstOrDefault(e => e.Name == Name);
            Result.Set(dp == null ? null : dp.GetDataReference());
        }

        public static DataReference InvokeAndWait(IQueryContext context, string Name)
        {
            var query = new GetDesignPointQuery { Name = Name };
            context.InvokeAsync(query).Wait();
            return query.Result.Get();
        }
    }
}
