// Host stand-in: the directory name of the system a container belongs to: its system's name, else the container's.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    public static partial class GetUniqueSystemDirectoryNameForContainerQuery
    {
        public static string InvokeAndWait(IQueryContext context, DataContainerReference container)
        {
            DataReference system = GetSystemForComponentQuery.InvokeAndWait(context, GetMasterComponentForContainerQuery.InvokeAndWait(context, container));
            return system != null ? system.Name : container.Name;
        }
    }
}
