// Host stand-in: the query finding a system by its unique directory name (the stand-in uses the system's name).
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Queries
{
    [Query("GetSystemForUniqueSystemDirectoryName", Exposure = ExposureLevel.Public)]
    public partial class GetSystemForUniqueSystemDirectoryNameQuery : IQuery
    {
        [Parameter] public string UniqueSystemDirectoryName;
        [Parameter(IsReturnValue = true)] public Output<DataReference> System;

        public void Execute(IQueryContext context)
        {
            var schematic = context.Project.GetStaticContainer(Melmedex.ProjectSchematic.Commands.CreateSchematicCommand.StaticID);
            System.Set(context.Project.GetDataReferencesByType(schematic, "System").FirstOrDefault(s => s.Name == UniqueSystemDirectoryName));
        }

        public static DataReference InvokeAndWait(IQueryContext context, string UniqueSystemDirectoryName)
        {
            var query = new GetSystemForUniqueSystemDirectoryNameQuery { UniqueSystemDirectoryName = UniqueSystemDirectoryName };
            context.InvokeAsync(query).Wait();
            return query.System.Get();
        }
    }
}
