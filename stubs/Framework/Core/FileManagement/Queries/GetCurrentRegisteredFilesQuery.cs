// Host stand-in: all files registered in the project.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Queries
{
    public static class GetCurrentRegisteredFilesQuery
    {
        public static DataReferenceSet InvokeAndWait(IQueryContext context)
        {
            return new DataReferenceSet(context.Project.GetDataReferencesByType(context.Project.GetStaticContainer(FileManager.FilesContainer), "FileReference"));
        }
    }
}
