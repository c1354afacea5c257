// Host stand-in: renames a registered file (on disk and in the registry).
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    public static class RenameFileCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference file, string newDirectory, string newName, bool overwrite)
        {
            var f = context.Project.Bind<FileReference>(file);
            string oldPath = Path.IsPathRooted(f.Location) ? f.Location : Path.Combine(context.Project.FileManager.ProjectDirectory, f.Location);
            string newPath = Path.Combine(newDirectory ?? Path.GetDirectoryName(oldPath), newName);
            if (oldPath == newPath) return;
            if (File.Exists(oldPath)) { if (overwrite && File.Exists(newPath)) File.Delete(newPath); File.Move(oldPath, newPath); }
            f.Location = newPath; f.FileName = Path.GetFileName(newPath);
        }

        public static void InvokeAndWait(DataReference file, string newDirectory, string newName, bool overwrite) { InvokeAndWait(CurrentContext.AsCommandContext, file, newDirectory, newName, overwrite); }
    }
}
