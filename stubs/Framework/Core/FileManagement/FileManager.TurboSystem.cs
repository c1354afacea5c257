// Host stand-in: members part 005 calls.
using System.IO;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>The folder of the active design point (dp0), made when missing.</summary>
        public string GetActiveDesignPointDirectoryPath()
        {
            var path = Path.Combine(ProjectDirectory, DesignPointWorkDirectoryName);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>The project's user_files folder, made when missing.</summary>
        public string GetUserFilesDirectoryPath()
        {
            var path = Path.Combine(ProjectDirectory, "user_files");
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
