// Host stand-in: a helper deciding which directories a project import takes.
namespace Melmedex.Core.Persistence.ProjectImport
{
    public partial interface IProjectFilesImportHelper
    {
        ProjectDirectoryImportOperation GetDirectoryImportOperation(string incomingProjectDirectoryPath);
    }
}
