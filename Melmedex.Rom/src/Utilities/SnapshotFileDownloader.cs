/*
 * Lists the snapshot files to download, one per solver system handler in production mode, keyed by
 * a unique name built from the system ID; the source and destination lookups turn that name back
 * into the system ID and ask that system's handler for its remote path or for its local path for a
 * design point.
 */
using System.Linq;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Rom.DataObjects;
using Melmedex.Rom.Utilities;
using Melmedex.ProjectSchematic;

namespace Melmedex.Rom.Utilities
{
    /// <summary>
    /// Downloads the snapshot information files for DPDB.  
    /// </summary>
    class SnapshotFileDownloader : IDownloadFiles
    {
        public const string SnapshotFileDownloadTitle = "ROMSnapshotFiles";

        public string Title => SnapshotFileDownloadTitle;

        /// <summary>
        /// Replaces any extension on the ID with the snapshot extension, so an ID that contains a
        /// dot loses its last suffix and does not map back unchanged.
        /// </summary>
        public static string SystemIdToUniqueName(string systemId)
        {
 	        return RemoteFiles.GetRemoteSnapshotNameForSystem(systemId);
        }

        public static string UniqueNameToSystemId(string uniqueName)
        {
            return RemoteFiles.GetSystemForRemoteSnapshotName(uniqueName);
        }

        public Dictionary<string, DownloadFileInfo> GetFileInfo()
        {
            // ToDictionary throws if two production handlers give the same unique name; each value
            // is a default DownloadFileInfo.
            var snapshots = SolverSystemHandlerDataObject.GetAllSolverSystemHandlers(CurrentContext.AsQueryContext)
                .Where(h => h.ActionMode == ActionMode.Production)
                .Select(h => h.Name)
                .ToDictionary(SystemIdToUniqueName, systemId => new DownloadFileInfo());
            return snapshots;
        }

        public string GetFileSource(string uniqueName)
        {
            var context = CurrentContext.AsQueryContext;
            string systemId = UniqueNameToSystemId(uniqueName);
            var dobj = SolverSystemHandlerDataObject.GetSolverSystemHandler(context, systemId);
            return dobj.GetRemoteSnapshotPath(context);
        }

        public string GetFileDestination(string uniqueName, string dpName)
        {
            var context = CurrentContext.AsQueryContext;
            string systemId = UniqueNameToSystemId(uniqueName);
            var dobj = SolverSystemHandlerDataObject.GetSolverSystemHandler(context, systemId);
            return dobj.GetLocalSnapshotPath(context, dpName);
        }
    }
}
