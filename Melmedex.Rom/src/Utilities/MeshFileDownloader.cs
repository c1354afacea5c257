/*
 * Tells the project schematic download mechanism which ROM mesh files to fetch. Only
 * production-mode solver handlers are listed. Each handler's system id is mapped to a unique
 * remote mesh name, and GetFileSource and GetFileDestination map that name back to the system id
 * to find the handler's remote path and the local path for a design point.
 */
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.Commands;

using Melmedex.ProjectSchematic;

using Melmedex.Rom.DataObjects;

namespace Melmedex.Rom.Utilities
{
    internal class MeshFileDownloader : IDownloadFiles
    {
        public const string MeshFileDownloadTitle = @"ROMMeshFiles";

        public Dictionary<string, DownloadFileInfo> GetFileInfo()
        {
            // The dictionary is keyed by unique names made from handler names, so two handlers
            // with the same name would make ToDictionary throw.
            return SolverSystemHandlerDataObject
                .GetAllSolverSystemHandlers(CurrentContext.AsQueryContext)
                .Where(h => h.ActionMode == ActionMode.Production)
                .Select(h => h.Name)
                .ToDictionary(
                    SystemIdToUniqueName,
                    systemId => new DownloadFileInfo());
        }

        public string GetFileSource(string uniqueName)
        {
            var context = CurrentContext.AsQueryContext;
            var systemId = UniqueNameToSystemId(uniqueName);

            return SolverSystemHandlerDataObject.GetSolverSystemHandler(context, systemId)
                .GetRemoteMeshPath(context);
        }

        public string GetFileDestination(string uniqueName, string dpName)
        {
            var context = CurrentContext.AsQueryContext;
            var systemId = UniqueNameToSystemId(uniqueName);

            return SolverSystemHandlerDataObject.GetSolverSystemHandler(context, systemId)
                .GetLocalMeshPath(context, dpName);
        }

        public string Title => MeshFileDownloadTitle;

        /// <summary>
        /// SystemIdToUniqueName and UniqueNameToSystemId are used as a pair, and both delegate the
        /// mapping to RemoteFiles.
        /// </summary>
        public static string SystemIdToUniqueName(string systemId)
        {
            return RemoteFiles.GetRemoteMeshNameForSystem(systemId);
        }

        public static string UniqueNameToSystemId(string uniqueName)
        {
            return RemoteFiles.GetSystemForRemoteMeshName(uniqueName);
        }
    }
}
