// Host stand-in: the upstream containers feeding a container, by the data type they provide.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Queries
{
    [Query("GetSourcesForContainer", Exposure = ExposureLevel.Public)]
    public partial class GetSourcesForContainerQuery : IQuery
    {
        [Parameter] public DataContainerReference Container;
        [Parameter(IsReturnValue = true)] public Output<SourceContainerDictionary> Sources;

        public void Execute(IQueryContext context) { Sources.Set(Schematic.Sources(context, Container)); }

        public static SourceContainerDictionary InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetSourcesForContainerQuery { Container = Container, Sources = new Output<SourceContainerDictionary>() };
            context.InvokeAsync(query).Wait();
            return query.Sources.Get();
        }
    }
}
