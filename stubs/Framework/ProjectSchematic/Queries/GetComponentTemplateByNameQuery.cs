// Host stand-in: the registered component template of that name.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Queries
{
    public static partial class GetComponentTemplateByNameQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, string name) { return null; }
    }
}
