using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Melmedex.Rom.Utilities
{
    /// <summary>
    /// Reader for a zip file.
    /// </summary>
    public class ZipArchive : IDisposable
    {
        private readonly ZipFile _zip;

        /// <summary>
        ///  Factory for opening a file as a <see cref="ZipArchive"/> reader.
        /// </summary>
        /// <param name="fileName">
        /// The path to the file.
        /// </param>
        /// <returns>
        /// A <see cref="ZipArchive"/> instance.
        /// </returns>
        public static ZipArchive Open(string fileName, ZipArchiveMode mode)
        {
            // Create and Update share OpenOrCreate with exclusive, read-write access; Read allows
            // other readers but no writers.
            FileMode fileMode;
            FileAccess fileAccess;
            FileShare fileShare;
            switch (mode)
            {
                case ZipArchiveMode.Read:
                    fileMode = FileMode.Open;
                    fileAccess = FileAccess.Read;
                    fileShare = FileShare.Read;
                    break;
                case ZipArchiveMode.Create:
                case ZipArchiveMode.Update:
                    fileMode = FileMode.OpenOrCreate;
                    fileAccess = FileAccess.ReadWrite;
                    fileShare = FileShare.None;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("mode", mode, null);
            }

            FileStream fileStream = null;
            try
            {
                // For Create the file is first truncated and given an empty zip structure by
                // closing a ZipOutputStream, so ZipFile can then parse it as a valid archive.
                if (mode == ZipArchiveMode.Create)
                {
                    fileStream = File.Create(fileName);
                    using (ZipOutputStream zipOutputStream = new ZipOutputStream(fileStream))
                    {
                        zipOutputStream.SetLevel(5);
                        // IsStreamOwner makes disposing the output stream also close this first
                        // file handle before the file is reopened below.
                        zipOutputStream.IsStreamOwner = true;
                    }
                }
                // The reopened stream is handed to ZipFile, which keeps it open until Dispose.
                fileStream = File.Open(fileName, fileMode, fileAccess, fileShare);
                return new ZipArchive(fileStream);
            }
            catch
            {
                // Only a stream opened before the failure is released; the exception is rethrown
                // unchanged.
                fileStream?.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Create a wrapper for a zip file already opened as a stream.
        /// </summary>
        /// <param name="stream">
        /// The opened file stream.
        /// </param>
        private ZipArchive(FileStream stream)
        {
            _zip = new ZipFile(stream);
        }

        /// <summary>
        /// Access all contained <see cref="ZipEntry"/>.
        /// </summary>
        public IEnumerable<ZipEntry> Entries {
            get
            {
                var enumerator = _zip.GetEnumerator();
                while (enumerator.MoveNext())
                    yield return (ZipEntry) enumerator.Current;
            }
        }

        /// <summary>
        /// Adds the file located at <paramref name="filePath"/> to a new <see cref="ZipEntry"/>,
        /// with <see cref="ZipEntry.Name"/> of <paramref name="entryName"/>.
        /// </summary>
        /// <param name="filePath">
        /// The file to add to the zip.
        /// </param>
        /// <param name="entryName">
        /// The name of the new <see cref="ZipEntry"/>.
        /// </param>
        public void CreateEntryFromFile(string filePath, string entryName)
        {
            // Each entry is added in its own update, so every call rewrites the archive; batching
            // many entries costs one commit apiece.
            _zip.BeginUpdate();
            _zip.Add(filePath, ZipEntry.CleanName(entryName));
            _zip.CommitUpdate();
        }

        /// <summary>
        /// The stream is read when CommitUpdate runs, so it must stay open and positioned until
        /// this method returns.
        /// </summary>
        public void CreateEntryFromStream(Stream stream, string entryName)
        {
            _zip.BeginUpdate();
            var dataSource = new CustomDataSource(stream);
            _zip.Add(dataSource, ZipEntry.CleanName(entryName));
            _zip.CommitUpdate();
        }


        /// <summary>
        /// Finds a <see cref="ZipEntry"/> in this archive that corresponds to the specified path.
        /// </summary>
        /// <param name="entryName">
        /// The name, or path, to the <see cref="ZipEntry"/>.
        /// </param>
        /// <returns>The <see cref="ZipEntry" />; null if no entry was found.</returns>
        public ZipEntry GetEntry(string entryName)
        {
            return _zip.GetEntry(entryName);
        }

        /// <summary>
        /// Provides a <see cref="Stream" /> that represents the decompressed contents
        /// of the given <see cref="ZipEntry" />.
        /// </summary>
        /// <param name="entry">The <see cref="ZipEntry" /> to retrieve data for.</param>
        /// <returns>The <see cref="Stream" /> containing the decompressed data.</returns>
        public Stream GetInputStream(ZipEntry entry)
        {
            return _zip.GetInputStream(entry);
        }

        /// <summary>
        /// Closing the ZipFile also releases the underlying file stream.
        /// </summary>
        public void Dispose()
        {
            _zip?.Close();
        }
    }


    /// <summary>
    /// Adapts an already opened stream to the data source interface SharpZipLib uses when adding
    /// entries.
    /// </summary>
    internal class CustomDataSource : IStaticDataSource
    {
        private readonly Stream _stream;

        public CustomDataSource(Stream stream)
        {
            _stream = stream;
        }

        /// <summary>
        /// Get a stream as a data source.
        /// </summary>
        /// <returns>Returns the wrapped <see cref="Stream"/>.</returns>
        public Stream GetSource()
        {
            return _stream;
        }
    }

}
