/*
 * Builds paths inside the project's global ROM add-in directory. GetFullPath joins that directory
 * with a relative folder, creates the folder, and then adds the file name if one is given; for
 * example, systemId "S1" with "a.msh" gives <ROM dir>\S1\a.msh.
 */
using System.IO;

using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement;
namespace Melmedex.Rom.Utilities
{
    internal static class Files
    {
        public static string GetROMDirectoryPath(IQueryContext context)
        {
            return context.Project.FileManager.GetGlobalAddinDirectoryPath(FileManager.GetGlobalDesignPointDirectoryName(), @"ROM", true);
        }

        /// <summary>
        /// The system id is used directly as the folder name under the ROM directory.
        /// </summary>
        public static string GetSystemFullPath(IQueryContext context, string systemId, string fileName = null)
        {
            return GetFullPath(context, systemId, fileName);
        }

        public static string GetFullPath(IQueryContext context, string relativeDirectory, string fileName = null)
        {
            var parentDir = Path.Combine(GetROMDirectoryPath(context), relativeDirectory);
            // the path is created, so that the file could be created without calling CreateDirectory again
            Directory.CreateDirectory(parentDir);
            // With no file name, the path of the created folder is returned.
            return fileName != null ? Path.Combine(parentDir, fileName) : parentDir;
        }
    }
}
