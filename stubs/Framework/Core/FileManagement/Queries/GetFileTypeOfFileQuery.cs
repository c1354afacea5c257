// Host stand-in: the file type of a registered file, by path.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement.Queries
{
    [Query("GetFileTypeOfFile", Exposure = ExposureLevel.Public)]
    public partial class GetFileTypeOfFileQuery : IQuery
    {
        [Parameter] public string FilePath;
        [Parameter(IsReturnValue = true)] public Output<DataReference> FileType;

        public void Execute(IQueryContext context)
        {
            var file = FileRegistry.Find(context.Project, FilePath);
            FileType.Set(file == null ? null : file.FileType);
        }

        public static DataReference InvokeAndWait(IQueryContext context, string FilePath)
        {
            var query = new GetFileTypeOfFileQuery { FilePath = FilePath, FileType = new Output<DataReference>() };
            context.InvokeAsync(query).Wait();
            return query.FileType.Get();
        }
    }
}
