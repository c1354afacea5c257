// Host stand-in: the parameter-manager query IsParameterUpToDateQuery.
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
    [Query("IsParameterUpToDate", Exposure = ExposureLevel.Public)]
    public partial class IsParameterUpToDateQuery : IQuery
    {
        [Parameter] public DataReference Parameter;
        [Parameter] public DataReference DesignPoint;
        [Parameter(IsReturnValue = true)] public Output<bool> Result;

        public void Execute(IQueryContext context)
        {
            var parameters = ParameterEntity.Parameters(context.Project);
            Result.Set(context.Project.Bind<DesignPointEntity>(DesignPoint).Values.ContainsKey(Parameter.Name));
        }

        public static bool InvokeAndWait(IQueryContext context, DataReference Parameter, DataReference DesignPoint)
        {
            var query = new IsParameterUpToDateQuery { Parameter = Parameter, DesignPoint = DesignPoint };
            context.InvokeAsync(query).Wait();
            return query.Result.Get();
        }
    }
}
