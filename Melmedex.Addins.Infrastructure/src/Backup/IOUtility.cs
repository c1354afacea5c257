using System.Collections.Generic;
using System.IO;

namespace Melmedex.Addins.Infrastructure.Backup
{
    /// <summary>
    /// In Feb2019, Issue: Not able to process wild characters, e.g. apdl.* or myglobalsettings.xml.*
    /// I could find very minimum module supporting global character search or regex search
    /// </summary>
    public static class IOUtility
    {
        /// <summary>
        /// Extract expanded list based on the file search pattern query in ExpandedStringList from file list
        /// </summary>
        /// <param name="filePaths">List of file paths</param>
        /// <returns>Expanded file list </returns>
        public static IEnumerable<string> ExtractExpandedFileList(IEnumerable<string> filePaths)
        {
            // Only the file-name part of an entry may hold wildcards, because Directory.GetFiles
            // takes a pattern only there; "C:\proj\apdl.*" searches "C:\proj" for "apdl.*".
            var requiredFilePaths = new List<string>();
            foreach (var filePath in filePaths)
            {
                // A bare file name is searched for in the current directory; a missing directory
                // throws.
                var directory = Path.GetDirectoryName(filePath);
                if (string.IsNullOrEmpty(directory))
                    directory = ".";
                var fileName = Path.GetFileName(filePath);
                var expandedStringList = GetExpandedFilesList(directory, fileName);
                // Overlapping patterns add the same file more than once; nothing removes
                // duplicates.
                requiredFilePaths.AddRange(expandedStringList);
            }

            return requiredFilePaths;
        }

        /// <summary>
        /// Get file list based on the file search pattern query in (directory, fileName) expands that to the actual files together and return the actual files
        /// </summary>
        /// <param name="directory">Directory Name</param>
        /// <param name="fileName">Query File search pattern</param>
        /// <returns>Expanded List of file paths</returns>
        public static IEnumerable<string> GetExpandedFilesList(string directory, string fileName)
        {
            var expandedFiles = new List<string>();
            foreach (var file in Directory.GetFiles(directory, fileName))
            {
                // GetFiles already returns paths prefixed with the directory.
                expandedFiles.Add(file);
            }
            return expandedFiles;
        }
    }
}
