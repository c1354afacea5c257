// Host stand-in: the upstream containers changed since a container last read them; the stand-in schematic has no links.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Queries
{
    public static partial class GetModifiedUpstreamContainersQuery
    {
        public static void InvokeAndWait(IQueryContext context, DataContainerReference container, Output<SourceContainerDictionary> modifiedContainers) { modifiedContainers.Set(new SourceContainerDictionary()); }
    }
}
