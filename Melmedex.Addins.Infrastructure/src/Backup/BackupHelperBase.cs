using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Messaging;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;

namespace Melmedex.Addins.Infrastructure.Backup
{
    /// <summary>
    /// BackupHelper Base Class
    /// </summary>
    public class BackupHelperBase
    {
        /// <summary>
        /// Shared read-only empty list returned by the default file properties, so callers cannot
        /// add to it.
        /// </summary>
        readonly ReadOnlyCollection<string> emptyFileList = new List<string>().AsReadOnly();
        const string BaseOperationName = "BaseOperation";

        /// <summary>
        /// Get an Empty read only collection string
        /// </summary>
        public ReadOnlyCollection<string> EmptyFileList
        {
            get { return emptyFileList; }
        }

        /// <summary>
        /// OperationName indicates the name of the operation
        /// </summary>
        public virtual string OperationName
        {
            // Warn treats this default name as unset and falls back to ToString().
            get { return BaseOperationName; }
        }

        /// <summary>
        /// ContainerReference is needed when addin directory backup is requested/required, otherwise return null.
        /// </summary>
        public virtual DataContainerReference ContainerReference
        {
            get { return null; }
        }

        /// <summary>
        /// AddinName is needed when addin directory backup is requested/required, otherwise return empty string or null
        /// </summary>
        public virtual string AddinName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Return the files which are going to be modified
        /// Returning at least one file from this property will indicate to the framework that the Addin has handled its Backup functionality.
        /// </summary>
        public virtual IEnumerable<string> FilesThatAreGoingToBeModified
        {
            get { return emptyFileList; }
        }

        /// <summary>
        /// Return the files which are going to be deleted 
        /// Returning at least one file from this property will indicate to the framework that the Addin has handled its Backup functionality.
        /// </summary>
        public virtual IEnumerable<string> FilesThatAreGoingToBeDeleted
        {
            get { return emptyFileList; }
        }

        /// <summary>
        /// Return true if your addin handled backup functionality and do not want to rely on FilesThatAreGoingToBeModified or FilesThatAreGoingToBeDeleted or CanBackupAddinDirectory or CanBackupSystemDirectory
        /// </summary>
        /// <returns>A Boolean value whether Addin has handled backup functionality</returns>
        public virtual bool HandledBackup()
        {
            // Because this defaults to true, an addin that names no files and asks for no
            // directory backup returns silently; it must override this to false to get the
            // warning.
            return true;
        }

        /// <summary>
        /// Return false to switch off backup for unsaved projects (backup for unsaved projects is allowed by default)
        /// </summary>
        /// <returns>true to allow backup for unsaved projects (default), false to switch off backup for unsaved projects</returns>
        public virtual bool CanAllowBackupForUnsavedProject()
        {
            return true;
        }

        /// <summary>
        /// Return true if your addin wants to backup the entire system directory because system directory is uniquely created and managed  by your addin
        /// </summary>
        /// <returns>Return true if your addin  wants to backup the entire system directory because system directory is uniquely created and managed  by your addin</returns>
        public virtual bool CanBackupSystemDirectory()
        {
            return false;
        }

        /// <summary>
        /// Return true if you want the office version of Backup functionality
        /// e.g. when working with .NET assemblies. This is useful when addin wants to update a global directory instead of project specific directory.
        /// But you might end up updating same directory multiple times if you have multiple addins having a similar setting.
        /// </summary>
        /// <returns>Return true if your addin wants to backup the entire Addin Directory because addin directories are uniquely created and managed by your addin</returns>
        public virtual bool CanBackupAddinDirectory()
        {
            return false;
        }

        /// <summary>
        /// Backup execution
        /// <param name="fullContext">fullContext object</param>
        /// </summary>
        public void Backup(IFullContext fullContext)
        {
            //Do not allow backup/move files for an unsaved project, if the addin has not specifically mentioned that
            if (!CanAllowBackupForUnsavedProject())
            {
                // An unsaved (temporary) project skips backup only when the addin has opted out;
                // otherwise backup runs for it as well.
                if (fullContext.Project.FileManager.IsProjectLocationTemporary)
                {
                    return;
                }
            }

            // Precedence is the system directory, then the addin directory, then the file lists;
            // only the first branch that applies runs.
            if (CanBackupSystemDirectory())
            {
                // Throws if ContainerReference is null, since the whole directory backup needs a
                // container.
                var containerReference = ValidateContainerReference();
                //system directory is uniquely managed by your addin (like Design Exploration)
                //backup entire system directory
                BackupUtility.BackupTheSystemDirectory(fullContext, containerReference);
                return;
            }

            if (CanBackupAddinDirectory())
            {
                var containerReference = ValidateContainerReference();
                // Addin directory backup also needs a non-empty addin name, or it throws before
                // anything is backed up.
                var addinName = ValidateAddinName();
                BackupUtility.BackupTheAddinDirectory(fullContext, containerReference, addinName);
                return;
            }

            var sourceFiles = FilesThatAreGoingToBeModified;
            var deleteFiles = FilesThatAreGoingToBeDeleted;
            // Each property is read once and turned into an array, so a lazy sequence is not
            // evaluated twice.
            var sourceFileArray = sourceFiles as string[] ?? sourceFiles.ToArray();
            var deleteFileArray = deleteFiles as string[] ?? deleteFiles.ToArray();
            if ((!sourceFileArray.Any()) && (!deleteFileArray.Any()))
            {
                if (HandledBackup())
                {
                    //This addin has already handled backup, just return to avoid displaying a warning message
                    return;
                }
                Warn();
                return;
            }

            // Entries may be wildcard patterns and are expanded to the files that exist now; a
            // pattern that matches nothing adds no path.
            var sourceFileNames = IOUtility.ExtractExpandedFileList(sourceFileArray);
            var deleteFileNames = IOUtility.ExtractExpandedFileList(deleteFileArray);

            var sourceFileNamesArray = sourceFileNames as string[] ?? sourceFileNames.ToArray();
            var deleteFileNamesArray = deleteFileNames as string[] ?? deleteFileNames.ToArray();
            // The overlap check runs after expansion, so a pattern in one list that matches a file
            // named in the other is also caught.
            if (sourceFileNamesArray.Intersect(deleteFileNamesArray).Any())
            {
                throw new InvalidOperationException(Message.Format("Modified files list and Deleted files list have some intersections"));
            }

            //Real work
            BackupUtility.BackupFilesByCopying(fullContext, sourceFileNamesArray);
            // Copies are made before moves, because moving takes the deleted files out of their
            // place.
            BackupUtility.BackupFilesByMoving(fullContext, deleteFileNamesArray);
        }

        private void Warn()
        {
            var operationName = OperationName;
            // An empty name or the default name is replaced by ToString() so the warning still
            // names the helper.
            if (operationName == BaseOperationName || String.IsNullOrEmpty(operationName))
            {
                operationName = ToString();
            }
            var warning = "\'" + operationName + "\' is not handling the backup. Please return true from HandledBackup() or return true from CanBackupSystemDirectory() or return true from CanBackupAddinDirectory() or return at least one file path from FilesThatAreGoingToBeModified property or return at least one file path from FilesThatAreGoingToBeDeleted property.";
            // The warning is published only when this variable is exactly "1"; otherwise Warn has
            // no visible effect.
            var devModeVar = Environment.GetEnvironmentVariable("MELMEDEX_FRAMEWORK_DEVELOPMENT");
            if (devModeVar != null)
            {
                if (devModeVar == "1")
                {
                    CurrentContext.AsWriteContext.EventManager.PublishAndWait(new StandardMessageEvent(MessageType.Warning, string.Empty, string.Empty, warning, null, string.Empty,
                                                 string.Empty, MessageType.Warning));
                }
            }
        }

        /// <summary>
        /// Validate ContainerReference, the caller of this method does not accept null
        /// </summary>
        /// <returns>the valid ContainerReference</returns>
        private DataContainerReference ValidateContainerReference()
        {
            var ret = ContainerReference;
            if (ret == null)
            {
                throw new InvalidOperationException(Message.Format("ContainerReference property returned null and Addin directory backup is requested"));
            }

            return ret;
        }

        /// <summary>
        /// Validat AddinName, the caller of this method does not accept null or empty string
        /// </summary>
        /// <returns>the valid AddinName</returns>
        private string ValidateAddinName()
        {
            var ret = AddinName;
            if (String.IsNullOrEmpty(ret))
            {
                throw new InvalidOperationException(Message.Format("AddinName property returned null/empty and Addin directory backup is requested"));
            }

            return ret;
        }
    }
}
