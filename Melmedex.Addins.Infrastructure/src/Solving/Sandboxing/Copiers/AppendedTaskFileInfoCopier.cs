namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.Copiers
{
    #region Using Directives

    using System.IO;
    using Melmedex.Addins.Infrastructure.Solving.Interfaces;

    #endregion Using Directives

    /// <summary>
    /// Copies a file that only grows at its end: a missing destination gets the whole file, an
    /// existing one only the bytes past its own length, so copying again never repeats content.
    /// </summary>
    internal class AppendedTaskFileInfoCopier : ICustomTaskFileInfoCopier
    {
        public void CopyTo(string sourcePath, string destinationPath, bool overwrite, bool removeReadOnlyFromDestination)
        {
            if (!File.Exists(sourcePath))
            {
                return;
            }

            var destination = new FileInfo(destinationPath);
            if (destination.Exists && removeReadOnlyFromDestination && destination.IsReadOnly)
            {
                destination.IsReadOnly = false;
            }

            using (var source = File.Open(sourcePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var target = File.Open(destinationPath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
            {
                if (target.Length < source.Length)
                {
                    source.Seek(target.Length, SeekOrigin.Begin);
                    target.Seek(0, SeekOrigin.End);
                    source.CopyTo(target);
                }
            }

            destination.Refresh();
            if (removeReadOnlyFromDestination && destination.IsReadOnly)
            {
                destination.IsReadOnly = false;
            }
        }
    }
}
