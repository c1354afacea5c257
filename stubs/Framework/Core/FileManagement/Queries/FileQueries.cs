// Host stand-in: the host's file queries.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The reference of a registered file type, by name.</summary>
    [Query("GetFileType", Exposure = ExposureLevel.Public)]
    public partial class GetFileTypeQuery : IQuery
    {
        [Parameter] public string FileTypeName;
        [Parameter(IsReturnValue = true)] public Output<DataReference> FileType;

        public void Execute(IQueryContext context)
        {
            FileType.Set(FileRegistry.GetFileType(context.Project, Melmedex.Framework.HostApplication.Current == null ? null : Melmedex.Framework.HostApplication.Current.FileTypeRepository, FileTypeName));
        }

        public static DataReference InvokeAndWait(IQueryContext context, string FileTypeName)
        {
            var query = new GetFileTypeQuery { FileTypeName = FileTypeName };
            context.InvokeAsync(query).Wait();
            return query.FileType.Get();
        }
    }

    /// <summary>The reference of a registered file, by path (null when not registered).</summary>
    [Query("GetRegisteredFile", Exposure = ExposureLevel.Public)]
    public partial class GetRegisteredFileQuery : IQuery
    {
        [Parameter] public string FilePath;
        [Parameter(IsReturnValue = true)] public Output<DataReference> File;

        public void Execute(IQueryContext context)
        {
            var file = FileRegistry.Find(context.Project, FilePath);
            File.Set(file == null ? null : file.GetDataReference());
        }

        public static DataReference InvokeAndWait(IQueryContext context, string FilePath)
        {
            var query = new GetRegisteredFileQuery { FilePath = FilePath };
            context.InvokeAsync(query).Wait();
            return query.File.Get();
        }
    }
}
