// Host stand-in: the parameter-manager query GetParameterQuery.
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
    [Query("GetParameter", Exposure = ExposureLevel.Public)]
    public partial class GetParameterQuery : IQuery
    {
        [Parameter] public string Name;
        [Parameter(IsReturnValue = true)] public Output<DataReference> Result;

        public void Execute(IQueryContext context)
        {
            var parameters = ParameterEntity.Parameters(context.Project);
            var p = parameters.GetDataObjectsByType<ParameterEntity>().FirstOrDefault(e => e.Name == Name || e.NameInScope == Name || e.DisplayText == Name);
            Result.Set(p == null ? null : p.GetDataReference());
        }

        public static DataReference InvokeAndWait(IQueryContext context, string Name)
        {
            var query = new GetParameterQuery { Name = Name };
            context.InvokeAsync(query).Wait();
            return query.Result.Get();
        }
    }
}
