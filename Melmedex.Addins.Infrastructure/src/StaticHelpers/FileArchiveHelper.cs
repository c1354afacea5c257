using System;
using System.IO;

using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    /// <summary>
    /// Helper Functions for file archive handling.
    /// </summary>
    public static class FileArchiveHelper
    {
        /// <summary>
        /// Extracts files from an archive to the specified destination.
        /// </summary>
        /// <param name="archiveFilePath">Path and name of archive file.</param>
        /// <param name="destinationFolder">Path of the destination folder.</param>
        public static void ExtractFile(string archiveFilePath, string destinationFolder)
        {
            // The archive is always read as zip, whatever its extension.
            ExtractZipFile(archiveFilePath, destinationFolder);
        }

        /// <summary>
        /// Extracts the zip file.
        /// </summary>
        /// <param name="archiveFilePath">The archive file path.</param>
        /// <param name="destinationFolder">The destination folder.</param>
        public static void ExtractZipFile(string archiveFilePath, string destinationFolder)
        {
            ExtractZipFile(archiveFilePath, null, destinationFolder);
        }

        /// <summary>
        /// Extracts the zip file.
        /// </summary>
        /// <param name="archiveFilePath">The archive file path.</param>
        /// <param name="password">The password.</param>
        /// <param name="destinationFolder">The destination folder.</param>
        public static void ExtractZipFile(string archiveFilePath, string password, string destinationFolder)
        {
            ZipFile zipFile = null;
            try
            {
                zipFile = new ZipFile(File.OpenRead(archiveFilePath));

                // A null or empty password is not applied to the archive.
                if (!string.IsNullOrEmpty(password))
                {
                    zipFile.Password = password;
                }

                string destinationRoot = GetDestinationRoot(destinationFolder);

                foreach (ZipEntry entry in zipFile)
                {
                    // Directory entries are skipped. Folders are created from the paths of the
                    // files inside them, so empty folders in the archive are not reproduced.
                    if (entry.IsFile)
                    {
                        string entryFileName = entry.Name;
                        var buffer = new byte[4096];
                        Stream zipStream = zipFile.GetInputStream(entry);

                        string fullZipToPath = Path.GetFullPath(Path.Combine(destinationFolder, entryFileName));
                        StringComparison comparison = Path.DirectorySeparatorChar == '\\'
                            ? StringComparison.OrdinalIgnoreCase
                            : StringComparison.Ordinal;
                        // Rejects entries whose resolved path leaves the destination, such as
                        // "../x.txt". The root ends in a separator, so with destination C:\out an
                        // entry resolving to C:\outside\x.txt fails the check instead of passing
                        // as a prefix match. On Windows the comparison ignores case. Files written
                        // before a rejected entry stay on disk.
                        if (!fullZipToPath.StartsWith(destinationRoot, comparison))
                        {
                            throw new InvalidDataException(
                                "The archive entry '" + entryFileName + "' lies outside the destination folder.");
                        }

                        string directoryName = Path.GetDirectoryName(fullZipToPath);

                        if (directoryName.Length > 0)
                        {
                            Directory.CreateDirectory(directoryName);
                        }

                        // File.Create overwrites an existing file of the same name.
                        using (FileStream fileStreamWriter = File.Create(fullZipToPath))
                        {
                            StreamUtils.Copy(zipStream, fileStreamWriter, buffer);
                        }
                    }
                }
            }
            finally
            {
                if (zipFile != null)
                {
                    // Passing the True value allows the stream to be closed when IsStreamOwner is set
                    zipFile.IsStreamOwner = true;
                    zipFile.Close();
                }
            }
        }

        /// <summary>
        /// Gets the full path of the destination folder, ending in a directory separator.
        /// </summary>
        /// <param name="destinationFolder">The destination folder.</param>
        /// <returns>The full destination folder path.</returns>
        private static string GetDestinationRoot(string destinationFolder)
        {
            // An empty destination means the current directory, which matches Path.Combine("",
            // name) used for the entries. A null destination gets past this line, but Path.Combine
            // throws ArgumentNullException on the first file entry.
            string root = Path.GetFullPath(string.IsNullOrEmpty(destinationFolder) ? "." : destinationFolder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }

            return root;
        }
    }
}
