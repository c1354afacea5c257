// Host stand-in: the containers coupled to a container as clients; the stand-in schematic has no couplings.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Queries
{
    public static partial class GetCoupledClientContainersQuery
    {
        public static List<DataContainerReference> InvokeAndWait(IQueryContext context, DataContainerReference container) { return new List<DataContainerReference>(); }
    }
}
