// Host stand-in: deletes a directory of the project with what it holds.
using System.IO;
using Melmedex.Core.Commands;

namespace Melmedex.Core.FileManagement.Commands
{
    public static partial class DeleteDirectoryCommand
    {
        public static void InvokeAndWait(IProtectedContext context, string path, bool recursive, bool deleteReadOnly, bool unregisterFiles, bool ignoreErrors)
        {
            try
            {
                if (Directory.Exists(path)) Directory.Delete(path, recursive);
            }
            catch (IOException)
            {
                if (!ignoreErrors) throw;
            }
        }
    }
}
