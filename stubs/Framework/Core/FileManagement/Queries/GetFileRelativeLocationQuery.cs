// Host stand-in: the location of a registered file relative to the project folder.
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement.Queries
{
    [Query("GetFileRelativeLocation", Exposure = ExposureLevel.Public)]
    public partial class GetFileRelativeLocationQuery : IQuery
    {
        [Parameter] public DataReference File;
        [Parameter(IsOptional = true)] public DataContainerReference Container;
        [Parameter(IsReturnValue = true)] public Output<string> RelativeLocation;

        public void Execute(IQueryContext context)
        {
            string location = (string)context.Project.GetProperty(File, "Location");
            string root = context.Project.FileManager.GetProjectDirectoryPath().TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            RelativeLocation.Set(location != null && location.StartsWith(root) ? location.Substring(root.Length) : location);
        }

        public static string InvokeAndWait(IQueryContext context, DataReference File, DataContainerReference Container = null)
        {
            var query = new GetFileRelativeLocationQuery { File = File, Container = Container, RelativeLocation = new Output<string>() };
            context.InvokeAsync(query).Wait();
            return query.RelativeLocation.Get();
        }
    }
}
