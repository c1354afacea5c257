// Host stand-in: the query giving the project's user_files folder.
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement.Queries
{
    [Query("GetUserFilesDirectory", Exposure = ExposureLevel.Public)]
    public partial class GetUserFilesDirectoryQuery : IQuery
    {
        [Parameter(IsReturnValue = true)] public Output<string> Directory;

        public void Execute(IQueryContext context)
        {
            Directory.Set(System.IO.Directory.CreateDirectory(Path.Combine(context.Project.FileManager.ProjectDirectory, "user_files")).FullName);
        }

        public static string InvokeAndWait(IQueryContext context)
        {
            var query = new GetUserFilesDirectoryQuery();
            context.InvokeAsync(query).Wait();
            return query.Directory.Get();
        }
    }
}
