using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Queries;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Addins.Infrastructure.Backup
{
    /// <summary>
    /// BackupUtility is a collection of various methods that will allow addin to easily backup required files/directories
    /// </summary>
    public static class BackupUtility
    {
        /// <summary>
        /// Backup all of the containers (system) under the particular workflow. 
        /// This is a convenience method. Do not use when it not required.
        /// </summary>
        /// <param name="fullContext">fullContext object</param>
        /// <param name="dataContainerReference">DataContainerReference object</param>
        public static void BackupProject(IFullContext fullContext, DataContainerReference dataContainerReference)
        {
            // Backs up the system directory of every container whose type matches the given one,
            // the given container included.
            var containerType = fullContext.Project.GetContainerType(dataContainerReference);
            foreach (var reference in fullContext.Project.GetContainers())
            {
                if (fullContext.Project.GetContainerType(reference) == containerType)
                {
                    BackupTheSystemDirectory(fullContext, reference);
                }
            }
        }

        /// <summary>
        /// Instruct the framework to backup the entire system (container) directory
        /// </summary>
        /// <param name="fullContext">fullContext object</param>
        /// <param name="containerReference">DataContainerReference object</param>
        public static void BackupTheSystemDirectory(IFullContext fullContext, DataContainerReference containerReference)
        {
            // A null context or container is a silent no-op, but a container whose directory name
            // cannot be found throws.
            if( fullContext == null || containerReference == null)
            {
                return;
            }
            // The container's unique system directory name is required; without it the backup
            // stops with a user-readable failure instead of backing up nothing.
            var systemDirectoryName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(fullContext, containerReference);
            if (string.IsNullOrEmpty(systemDirectoryName))
            {
                throw new UserReadableFailureException(Message.Format("Failed to get the unique system directory. Skipping the Backup."));
            }
            fullContext.Project.FileManager.BackupSystemFiles(systemDirectoryName);
        }

        /// <summary>
        /// Instruct the framework to backup the entire addin directory
        /// </summary>
        /// <param name="fullContext">fullContext object</param>
        /// <param name="containerReference">DataContainerReference object</param>
        /// <param name="addinName">AddinName</param>
        public static void BackupTheAddinDirectory(IFullContext fullContext, DataContainerReference containerReference, string addinName)
        {
            if (fullContext == null || containerReference == null)
            {
                return;
            }
            var systemDirectoryName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(fullContext, containerReference);
            if (string.IsNullOrEmpty(systemDirectoryName))
            {
                throw new UserReadableFailureException(Message.Format("Failed to get the unique system directory. Skipping the Backup."));
            }
            // Uses the same directory lookup as the system backup and passes the addin name along
            // with it.
            fullContext.Project.FileManager.BackupAddinFiles(systemDirectoryName, addinName);
        }

        /// <summary>
        /// Backup files by copying
        /// </summary>
        /// <param name="fullContext">fullContext object</param>
        /// <param name="filePaths">list of files to be backed up</param>
        public static void BackupFilesByCopying(IFullContext fullContext, IEnumerable<string> filePaths)
        {
            // An empty list makes no call to the file manager.
            if (!filePaths.Any())
            {
                return;
            }
            fullContext.Project.FileManager.BackupFiles(filePaths);
        }

        /// <summary>
        /// Backup files by moving
        /// </summary>
        /// <param name="fullContext">fullContext object</param>
        /// <param name="filePaths">list of files to be backed up</param>
        public static void BackupFilesByMoving(IFullContext fullContext, IEnumerable<string> filePaths)
        {
            if(!filePaths.Any())
            {
                return;
            }
            foreach (var file in filePaths)
            {
                // When the file manager does not move the file into the backup, the file is
                // deleted if it still exists, so after this call none of these files remain in
                // place.
                if( ! fullContext.Project.FileManager.MoveFileToBackup(file))
                {
                    if( System.IO.File.Exists(file))
                    {
                        System.IO.File.Delete(file);
                    }
                }
            }
        }
    }
}
