/*
 * Keeps the ComponentFile data objects held in one DataObjectContainer and ties each one to a
 * project file registration. Registering creates the data object, registers the path, then
 * associates the registered file with the container. Unregistering undoes those steps and deletes
 * the data object under the container's write lock.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;

namespace Melmedex.Addins.Infrastructure.DataObjectBaseClasses
{
    public class ComponentFiles
    {
        private const string RegisteredFileId = ".RegisteredFileId";
        private readonly DataObjectContainer Container;

        /// <summary>
        /// Queried from the container on every access rather than cached.
        /// </summary>
        public ReadOnlyCollection<ComponentFile> Files
        {
            get
            {
                return Container.GetDataObjectsByType<ComponentFile>();
            }
        }

        public ComponentFiles(DataObjectContainer container)
        {
            Container = container;
        }

        /// <summary>
        /// Always creates a new ComponentFile, even when the path already has one in this
        /// container; the two-argument overload reuses an existing entry instead.
        /// </summary>
        public ComponentFile RegisterFile(IFullContext context, string filePath, Dictionary<string, string> properties)
        {
            DataReference force = null;
            var outputFile = DataModelHelper.CreateDataObject<ComponentFile>(context, "ComponentFile", Container);
            outputFile.File = RegisterFileCommand.InvokeAndWait(context, filePath, null, force);
            AssociateFileWithContainerCommand.InvokeAndWait(context, outputFile.File, Container.ContainerReference);
            outputFile.Properties = properties;
            return outputFile;
        }

        public ComponentFile RegisterFile(IFullContext context, string filePath)
        {
            DataReference force = null;
            // Looks up the path's existing registration; a ComponentFile whose File matches it by
            // == is returned unchanged, without registering again.
            DataReference registered = GetRegisteredFileQuery.InvokeAndWait(context, filePath);
            foreach (ComponentFile item in Files)
            {
                if (item.File == registered)
                    return item;
            }
            // No match, so this takes the same steps as the three-argument overload, but
            // Properties is left unset.
            var outputFile = DataModelHelper.CreateDataObject<ComponentFile>(context, "ComponentFile", Container);
            outputFile.File = RegisterFileCommand.InvokeAndWait(context, filePath, null, force);
            AssociateFileWithContainerCommand.InvokeAndWait(context, outputFile.File, Container.ContainerReference);
            return outputFile;
        }

        public void UnregisterFile(IFullContext context, ComponentFile file)
        {
            // A null file is ignored.
            if (file != null)
            {
                // The file is unregistered without deletion (DeleteIfNotUsed.No), then
                // disassociated from the container, and only then is the data object removed.
                UnregisterFileCommand.InvokeAndWait(context, file.File, DeleteIfNotUsed.No, true);
                DisassociateFileWithContainerCommand.InvokeAndWait(context, file.File, Container.ContainerReference);
                // Deleting the data object needs the container's write lock, which is released
                // when the using block ends.
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    Container.DeleteDataObject(file);
                }
            }
        }

        public void UnregisterFiles(IFullContext context)
        {
            // Each item in Files is unregistered in turn; an empty container does nothing.
            foreach (ComponentFile item in Files)
            {
                UnregisterFile(context, item);
            }
        }

        /// <summary>
        /// Reset only clears registered files; nothing else is restored.
        /// </summary>
        public void Reset(IFullContext context)
        {
            UnregisterFiles(context);
        }
    }
}
