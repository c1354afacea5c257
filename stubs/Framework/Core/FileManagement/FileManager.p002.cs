// Host stand-in: members part 002 calls.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>The paths of registered files (relative locations are taken in the project folder).</summary>
        public IEnumerable<string> GetFilePaths(IEnumerable<DataReference> files)
        {
            var project = ProjectHolder.Current;
            foreach (var file in files ?? Enumerable.Empty<DataReference>())
            {
                var f = project == null ? null : project.TryBind<FileReference>(file);
                if (f != null) yield return Path.IsPathRooted(f.Location) ? f.Location : Path.Combine(ProjectDirectory, f.Location);
            }
        }

        /// <summary>Copies a file to "name.bak" beside it.</summary>
        public void BackupFile(string path) { if (File.Exists(path)) File.Copy(path, path + ".bak", true); }

        public void MoveFileToBackup(string path)
        {
            if (!File.Exists(path)) return;
            if (File.Exists(path + ".bak")) File.Delete(path + ".bak");
            File.Move(path, path + ".bak");
        }
    }
}
