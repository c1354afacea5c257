// Host stand-in: the parameter-manager query GetParameterDependenciesRecursivelyQuery.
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
    [Query("GetParameterDependenciesRecursively", Exposure = ExposureLevel.Public)]
    public partial class GetParameterDependenciesRecursivelyQuery : IQuery
    {
        [Parameter] public List<DataReference> Parameters;
        [Parameter(IsReturnValue = true)] public Output<List<DataReference>> Result;

        public void Execute(IQueryContext context)
        {
            var parameters = ParameterEntity.Parameters(context.Project);
            var all = parameters.GetDataObjectsByType<ParameterEntity>().ToList();
            var found = new List<DataReference>();
            var pending = new Queue<ParameterEntity>(Parameters.Select(p => context.Project.Bind<ParameterEntity>(p)));
            while (pending.Count > 0)
            {
                var expression = pending.Dequeue().Expression ?? "";
                foreach (var used in all.Where(p => System.Text.RegularExpressions.Regex.IsMatch(expression, @"\b" + p.NameInScope + @"\b") && !found.Contains(p.GetDataReference())))
                {
                    found.Add(used.GetDataReference());
                    pending.Enqueue(used);
                }
            }
            Result.Set(found);
        }

        public static List<DataReference> InvokeAndWait(IQueryContext context, List<DataReference> Parameters)
        {
            var query = new GetParameterDependenciesRecursivelyQuery { Parameters = Parameters };
            context.InvokeAsync(query).Wait();
            return query.Result.Get();
        }
    }
}
