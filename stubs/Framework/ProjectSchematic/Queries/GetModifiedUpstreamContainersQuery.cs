// Host stand-in: the upstream containers changed or updated after the container's own last update.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Queries
{
    [Query("GetModifiedUpstreamContainers", Exposure = ExposureLevel.Public)]
    public partial class GetModifiedUpstreamContainersQuery : IQuery
    {
        [Parameter] public DataContainerReference Container;
        [Parameter(IsReturnValue = true)] public Output<SourceContainerDictionary> ModifiedContainers;

        public void Execute(IQueryContext context)
        {
            long own = context.Project.GetLastUpdateTime(Container);
            var modified = new Dictionary<string, List<DataContainerReference>>();
            foreach (var pair in Schematic.Sources(context, Container))
            {
                var changed = pair.Value.Where(c => context.Project.IsModified(c) || context.Project.GetLastUpdateTime(c) > own).ToList();
                if (changed.Count > 0) modified[pair.Key] = changed;
            }
            ModifiedContainers.Set(new SourceContainerDictionary(modified));
        }

        public static SourceContainerDictionary InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<SourceContainerDictionary> ModifiedContainers)
        {
            var query = new GetModifiedUpstreamContainersQuery { Container = Container, ModifiedContainers = ModifiedContainers ?? new Output<SourceContainerDictionary>() };
            context.InvokeAsync(query).Wait();
            return query.ModifiedContainers.Get();
        }
    }
}
