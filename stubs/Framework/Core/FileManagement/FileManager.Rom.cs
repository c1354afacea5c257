// Host stand-in: members part 004 calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        public static string GetGlobalDesignPointDirectoryName() { return "dp0"; }

        /// <summary>&lt;project&gt;/&lt;design point&gt;/global/&lt;add-in&gt;, made when asked.</summary>
        public string GetGlobalAddinDirectoryPath(string designPointDirectory, string addinDirectory, bool create)
        {
            var path = Path.Combine(ProjectDirectory, designPointDirectory, "global", addinDirectory);
            if (create) Directory.CreateDirectory(path);
            return path;
        }

        public string GetProjectTemporaryDirectoryPath()
        {
            var path = Path.Combine(ProjectDirectory, "_ProjectScratch");
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Moves a file aside into the project's backup folder (nothing when it does not exist).</summary>
        public bool MoveFileToBackup(string path)
        {
            if (!File.Exists(path)) return false;
            var backup = Path.Combine(ProjectDirectory, "backup");
            Directory.CreateDirectory(backup);
            var target = Path.Combine(backup, Path.GetFileName(path) + "." + DateTime.Now.Ticks);
            File.Move(path, target);
            return true;
        }

        public IEnumerable<string> GetFilePaths(IEnumerable<DataReference> files)
        {
            var project = Melmedex.Core.DataModel.ProjectSystem.ProjectHolder.Current;
            return files.Select(f => (string)project.GetProperty(f, "Location")).ToList();
        }
    }
}
