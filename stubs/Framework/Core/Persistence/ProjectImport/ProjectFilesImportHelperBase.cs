// Host stand-in: the base of the project-import helpers.
namespace Melmedex.Core.Persistence.ProjectImport
{
    public abstract partial class ProjectFilesImportHelperBase : IProjectFilesImportHelper
    {
        public abstract ProjectDirectoryImportOperation GetDirectoryImportOperation(string incomingProjectDirectoryPath);
    }
}
