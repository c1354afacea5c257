// Host stand-in: the upstream containers of a container by transfer type; the stand-in schematic has no links.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Queries
{
    public static partial class GetSourcesForContainerQuery
    {
        public static SourceContainerDictionary InvokeAndWait(IQueryContext context, DataContainerReference container) { return new SourceContainerDictionary(); }
    }
}
