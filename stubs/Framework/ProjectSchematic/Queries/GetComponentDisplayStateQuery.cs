// Host stand-in: the state a component shows on the schematic (its template's status query).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Queries
{
    public static partial class GetComponentDisplayStateQuery
    {
        public static ComponentState InvokeAndWait(IQueryContext context, DataReference component)
        {
            return GetComponentStateQuery.InvokeAndWait(context, component);
        }
    }
}
