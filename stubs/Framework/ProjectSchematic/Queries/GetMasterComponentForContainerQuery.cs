// Host stand-in: the component of the schematic that owns a container.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Queries
{
    public static partial class GetMasterComponentForContainerQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference container) { return GetComponentsForContainerQuery.InvokeAndWait(context, container).FirstOrDefault(); }

        public static DataReference InvokeAndWait(DataContainerReference container) { return InvokeAndWait(CurrentContext.AsQueryContext, container); }
    }
}
