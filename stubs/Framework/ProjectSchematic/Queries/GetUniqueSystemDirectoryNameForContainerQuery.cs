// Host stand-in: the folder name of the system owning a container.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    [Query("GetUniqueSystemDirectoryNameForContainer", Exposure = ExposureLevel.Public)]
    public partial class GetUniqueSystemDirectoryNameForContainerQuery : IQuery
    {
        [Parameter] public DataContainerReference Container;
        [Parameter(IsReturnValue = true)] public Output<string> DirectoryName;

        public void Execute(IQueryContext context)
        {
            var component = Schematic.ComponentOf(context, Container);
            DirectoryName.Set(component == null ? null : context.Project.Bind<SystemEntity>(component.System).UniqueSystemDirectoryName);
        }

        public static string InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetUniqueSystemDirectoryNameForContainerQuery { Container = Container, DirectoryName = new Output<string>() };
            context.InvokeAsync(query).Wait();
            return query.DirectoryName.Get();
        }
    }
}
