// Host stand-in: members part 003 calls.
using System;
using System.IO;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>The project file; a project never saved has none, its folder stands in.</summary>
        public string GetProjectFilePath() { return ProjectFile ?? Path.Combine(ProjectDirectory, ProjectName + ".wbpj"); }

        /// <summary>The backup folder beside the project file.</summary>
        public static string GetProjectBackupDirectory(string projectFilePath) { return Path.Combine(Path.GetDirectoryName(projectFilePath), "backup"); }

        /// <summary>Copies the file into the backup folder, its name stamped with the time.</summary>
        public void BackupFile(string filePath)
        {
            if (!File.Exists(filePath)) return;
            string directory = GetProjectBackupDirectory(GetProjectFilePath());
            Directory.CreateDirectory(directory);
            File.Copy(filePath, Path.Combine(directory, Path.GetFileName(filePath) + "." + DateTime.UtcNow.ToString("yyyyMMddHHmmssfff")), true);
        }
    }
}
