// Host stand-in: members part 001 calls: the project's managed directories, design point directories and backups.
using System;
using System.Collections.Generic;
using System.IO;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        private readonly Dictionary<string, string> managedCategories = new Dictionary<string, string>();

        public string ProjectFile { get; set; }
        public string ProjectName { get { return Path.GetFileNameWithoutExtension(ProjectFile ?? ProjectDirectory); } }
        public bool IsProjectLocationTemporary { get { return ProjectFile == null; } }
        public string BackupDirectory { get { return Path.Combine(ProjectDirectory, "backup"); } }

        public string GetProjectFile() { return ProjectFile; }

        public static string GetDesignPointDirectoryName(string designPointName) { return "dp" + (designPointName ?? "0").TrimStart('D', 'P', 'd', 'p'); }

        public string GetDesignPointNameFromFile(string path) { return "DP0"; }

        public bool IsActiveDesignPoint(string designPointName) { return designPointName == "DP0"; }

        public bool IsDesignPointFile(string path) { return path != null && path.IndexOf(Path.DirectorySeparatorChar + "dp", StringComparison.OrdinalIgnoreCase) >= 0; }

        public void RegisterManagedDirectory(string category, string description) { managedCategories[category] = description; }

        public ICollection<string> GetRegisteredManagedCategories() { return managedCategories.Keys; }

        public string GetManagedAddinDirectoryPath(string category, string systemId, string addinDirectoryName, string designPointDirectoryName, bool create)
        {
            string path = Path.Combine(ProjectDirectory, designPointDirectoryName ?? "dp0", systemId ?? "", addinDirectoryName ?? "", category ?? "");
            if (create) Directory.CreateDirectory(path);
            return path;
        }

        public static bool CheckOrCreateWorkableDirectory(string directory, out string errorMessage)
        {
            errorMessage = null;
            try { Directory.CreateDirectory(directory); return true; }
            catch (Exception e) { errorMessage = e.Message; return false; }
        }

        public void BackupFiles(IEnumerable<string> filePaths) { foreach (var file in filePaths) CopyToBackup(file); }

        public void BackupSystemFiles(string systemDirectoryName) { BackupDirectory_(Path.Combine(ProjectDirectory, "dp0", systemDirectoryName)); }

        public void BackupAddinFiles(string systemDirectoryName, string addinName) { BackupDirectory_(Path.Combine(ProjectDirectory, "dp0", systemDirectoryName, addinName)); }

        private void BackupDirectory_(string directory)
        {
            if (!Directory.Exists(directory)) return;
            foreach (var file in Directory.GetFiles(directory, "*", SearchOption.AllDirectories)) CopyToBackup(file);
        }

        private void CopyToBackup(string file) { if (File.Exists(file)) File.Copy(file, BackupPath(file), true); }

        private string BackupPath(string file)
        {
            string relative = file.StartsWith(ProjectDirectory, StringComparison.Ordinal) ? file.Substring(ProjectDirectory.Length).TrimStart(Path.DirectorySeparatorChar) : Path.GetFileName(file);
            string target = Path.Combine(BackupDirectory, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            return target;
        }
    }
}
