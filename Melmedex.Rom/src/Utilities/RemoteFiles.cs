using System.IO;

using Melmedex.Rom.Interop.Common;

namespace Melmedex.Rom.Utilities
{
    /// <summary>
    /// Map Rom-systems and remote filenames with utility methods
    /// </summary>
    public static class RemoteFiles
    {
        /// <summary>
        /// Returns the remote mesh name for the specified system ID
        /// </summary>
        public static string GetRemoteMeshNameForSystem(string systemId)
        {
            // The system ID becomes the base name, so a system ID that contains a dot has that
            // suffix replaced by the extension.
            return Path.ChangeExtension(systemId, Constants.MeshFileExtension);
        }

        /// <summary>
        /// Returns the remote snapshot name for the specified system ID
        /// </summary>
        public static string GetRemoteSnapshotNameForSystem(string systemId)
        {
            return Path.ChangeExtension(systemId, Constants.SnapshotFileExtension);
        }

        /// <summary>
        /// Returns the system ID for the specified remote mesh name
        /// </summary>
        public static string GetSystemForRemoteMeshName(string meshRemoteName)
        {
            // This reverses the mapping above only when the system ID has no extension or folder
            // part of its own.
            return Path.GetFileNameWithoutExtension(meshRemoteName);
        }

        /// <summary>
        /// Returns the system ID for the specified remote snapshot name
        /// </summary>
        public static string GetSystemForRemoteSnapshotName(string snapshotRemoteName)
        {
            // Only the file name is kept, so a path or any extension is dropped.
            return Path.GetFileNameWithoutExtension(snapshotRemoteName);
        }
    }
}
