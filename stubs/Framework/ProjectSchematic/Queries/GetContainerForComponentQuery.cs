// Host stand-in: the query giving the container of a schematic component.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    [Query("GetContainerForComponent", Exposure = ExposureLevel.Public)]
    public partial class GetContainerForComponentQuery : IQuery
    {
        [Parameter] public DataReference Component;
        [Parameter(IsReturnValue = true)] public Output<DataContainerReference> Container;

        public void Execute(IQueryContext context) { Container.Set(context.Project.Bind<ComponentEntity>(Component).Container); }

        public static DataContainerReference InvokeAndWait(IQueryContext context, DataReference Component)
        {
            var query = new GetContainerForComponentQuery { Component = Component };
            context.InvokeAsync(query).Wait();
            return query.Container.Get();
        }
    }
}
