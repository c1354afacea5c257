// Host stand-in: the component that owns a container.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Queries
{
    [Query("GetMasterComponentForContainer", Exposure = ExposureLevel.Public)]
    public partial class GetMasterComponentForContainerQuery : IQuery
    {
        [Parameter] public DataContainerReference Container;
        [Parameter(IsReturnValue = true)] public Output<DataReference> Component;

        public void Execute(IQueryContext context)
        {
            var component = Schematic.ComponentOf(context, Container);
            Component.Set(component == null ? null : component.GetDataReference());
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetMasterComponentForContainerQuery { Container = Container, Component = new Output<DataReference>() };
            context.InvokeAsync(query).Wait();
            return query.Component.Get();
        }

        public static DataReference InvokeAndWait(DataContainerReference Container) { return InvokeAndWait(CurrentContext.AsQueryContext, Container); }
    }
}
