// Host stand-in: the query giving the containers a container takes data from, by transfer type: in its system, the earlier components whose template outputs a type the container's template requires.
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

        public static SourceContainerDictionary InvokeAndWait(DataContainerReference Container) { return InvokeAndWait(CurrentContext.AsQueryContext, Container); }
    }
}
