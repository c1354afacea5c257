// Host stand-in: the query giving the containers a container takes data from, by transfer type (the stand-in schematic has no connections).
using System.Collections.Generic;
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

        public void Execute(IQueryContext context) { Sources.Set(new SourceContainerDictionary()); }

        public static SourceContainerDictionary InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetSourcesForContainerQuery { Container = Container };
            context.InvokeAsync(query).Wait();
            return query.Sources.Get();
        }

        public static SourceContainerDictionary InvokeAndWait(DataContainerReference Container) { return InvokeAndWait(CurrentContext.AsQueryContext, Container); }
    }
}
