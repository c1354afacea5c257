// Host stand-in: the same project file in another design point's folder, registered there.
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement.Queries
{
    [Query("GetDesignPointFile", Exposure = ExposureLevel.Public)]
    public partial class GetDesignPointFileQuery : IQuery
    {
        [Parameter] public DataReference File;
        [Parameter] public string DesignPointDirectoryName;
        [Parameter(IsReturnValue = true)] public Output<DataReference> DesignPointFile;

        public void Execute(IQueryContext context)
        {
            var fileManager = context.Project.FileManager;
            string relative = GetFileRelativeLocationQuery.InvokeAndWait(context, File);
            string prefix = fileManager.DesignPointWorkDirectoryName + Path.DirectorySeparatorChar;
            if (relative == null || !relative.StartsWith(prefix) || DesignPointDirectoryName == fileManager.DesignPointWorkDirectoryName)
            {
                DesignPointFile.Set(File);
                return;
            }
            string target = Path.Combine(fileManager.GetProjectDirectoryPath(), DesignPointDirectoryName, relative.Substring(prefix.Length));
            var existing = FileRegistry.Find(context.Project, target);
            DesignPointFile.Set(existing != null ? existing.GetDataReference()
                : Commands.RegisterFileCommand.InvokeAndWait((IProtectedContext)context, target, null, (DataReference)context.Project.GetProperty(File, "FileType")));
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataReference File, string DesignPointDirectoryName)
        {
            var query = new GetDesignPointFileQuery { File = File, DesignPointDirectoryName = DesignPointDirectoryName, DesignPointFile = new Output<DataReference>() };
            context.InvokeAsync(query).Wait();
            return query.DesignPointFile.Get();
        }
    }
}
