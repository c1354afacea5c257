// Host stand-in: the container a container is coupled to as a server; the stand-in schematic has no couplings.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Queries
{
    public static partial class GetCoupledServerContainerQuery
    {
        public static DataContainerReference InvokeAndWait(IQueryContext context, DataContainerReference container) { return null; }
    }
}
