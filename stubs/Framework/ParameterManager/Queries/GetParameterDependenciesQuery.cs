// Host stand-in: the parameters a parameter's expression names.
using System.Linq;
using System.Text.RegularExpressions;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    public static partial class GetParameterDependenciesQuery
    {
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataReference parameter)
        {
            string expression = ((ParameterEntity)context.Project.Bind(parameter)).Expression ?? "";
            var names = Regex.Matches(expression, @"\b[A-Za-z_]\w*\b").Cast<Match>().Select(m => m.Value).ToList();
            var all = ParameterEntity.Parameters(context.Project).GetDataObjectsByType<ParameterEntity>();
            return new DataReferenceSet(all.Where(p => p.GetDataReference() != parameter && names.Contains(p.Name)).Select(p => p.GetDataReference()));
        }
    }
}
