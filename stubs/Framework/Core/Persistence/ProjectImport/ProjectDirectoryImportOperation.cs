// Host stand-in: what a project import does with a directory of the imported project.
namespace Melmedex.Core.Persistence.ProjectImport
{
    public enum ProjectDirectoryImportOperation { Import, Ignore, ShallowExcludeContents }
}
