// Host stand-in: the state of a component; without an update framework every component counts as up to date.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Queries
{
    public static partial class GetComponentStateQuery
    {
        public static ComponentState InvokeAndWait(IQueryContext context, DataReference component) { return new ComponentState(State.UpToDate); }
    }
}
