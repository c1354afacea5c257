/*
 * Writes a new zip file sequentially. Create creates or truncates the file and wraps it in a
 * ZipOutputStream at compression level 5, each CreateEntry call appends one complete entry, and
 * Dispose finishes the archive and releases the file. Entries are added one after another on the
 * same instance, and the archive is complete only after Dispose.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace Melmedex.Rom.Utilities
{
    public class ZipArchiver : IDisposable
    {
        private readonly ZipOutputStream _zos;

        public static ZipArchiver Create(string fileName)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = File.Create(fileName);
                var zos = new ZipOutputStream(fileStream);
                zos.SetLevel(5);
                // Zip64 extensions stay off, so entries are written in the classic format with
                // 32-bit size fields.
                zos.UseZip64 = UseZip64.Off;
                return new ZipArchiver(zos);
            }
            catch
            {
                fileStream?.Dispose();
                throw;
            }
        }

        private ZipArchiver(ZipOutputStream stream)
        {
            _zos = stream;
        }

        /// <summary>
        /// Same as ZipArchive.CreateEntryFromFile, but preserve the last modified date of the file.
        /// </summary>
        public void CreateEntryFromFile(string filePath, string entryName)
        {
            var entry = new ZipEntry(ZipEntry.CleanName(entryName));
            var fileInfo = new FileInfo(filePath);
            entry.DateTime = fileInfo.LastWriteTime;
            entry.Size = fileInfo.Length;
            _zos.PutNextEntry(entry);
            using (FileStream fileStreamIn = File.OpenRead(filePath))
            {
                var bytes = new byte[4096];
                StreamUtils.Copy(fileStreamIn, _zos, bytes);
            }
            _zos.CloseEntry();
        }

        public void CreateEntryFromStream(Stream stream, string entryName)
        {
            var entry = new ZipEntry(ZipEntry.CleanName(entryName));
            // The source stream is copied from its current position to its end and left open for
            // the caller; no size or date is set on the entry here.
            _zos.PutNextEntry(entry);
            var bytes = new byte[4096];
            StreamUtils.Copy(stream, _zos, bytes);
            _zos.CloseEntry();

        }

        public void Dispose()
        {
            if (_zos != null)
            {
                // Taking ownership before Close makes closing also release the FileStream opened
                // in Create. Close also writes the archive's central directory, so an archiver
                // that is never disposed leaves an incomplete file.
                _zos.IsStreamOwner = true;
                _zos.Close();
            }
        }
    }
}
