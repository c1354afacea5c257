using System;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Persistence.ProjectImport;

namespace Melmedex.Rom.Utilities
{
    /// <summary>
    /// This import helper always excludes the specified directory from import
    /// </summary>
    public class ProjectFilesImportHelperThatAlwaysExcludesROMFiles : ProjectFilesImportHelperBase
    {
        public override ProjectDirectoryImportOperation GetDirectoryImportOperation(string incomingProjectDirectoryPath)
        {
            // Handle the directory special based on whether it's imported as a child or not
            if (_romGlobalDirectoryName.Equals(incomingProjectDirectoryPath))
            {
                return ProjectDirectoryImportOperation.ShallowExcludeContents;
            }
            else if (_romGlobalDirectoryName.StartsWith(incomingProjectDirectoryPath))
            {
                // Ancestors of the ROM directory are imported so the traversal can reach it;
                // anything else is ignored. The test is a plain string prefix and is
                // case-sensitive.
                return ProjectDirectoryImportOperation.Import;
            }
            else
            {
                return ProjectDirectoryImportOperation.Ignore;
            }
        }

        // The path of the ROM directory
        private readonly string _romGlobalDirectoryName = System.IO.Path.Combine(FileManager.GetGlobalDesignPointDirectoryName(), "global", "ROM");
    }
}
