/*
 * Holds a library record tied to a CAD file: it keeps that file's reference and the container
 * associated with it, and reports itself as a read-only CAD library that cannot be saved under
 * another name. Both reference fields are read under ClassLock. Changing the source replaces the
 * record's source string and data source, pushes the new source into a loaded container and each
 * material it binds, then marks the parent manager dirty. Changing the associated container
 * re-points the file association through two file commands and only then swaps the field.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Utilities;
using Melmedex.Core.FileManagement;

namespace Melmedex.EngineeringData.Commands
{
    public class CADLibraryRecord : LibraryRecord
    {
        /// <summary>
        /// Read through AssociatedContainer under ClassLock; ChangeAssociatedContainer replaces it
        /// under the same lock once the association commands have finished.
        /// </summary>
        protected DataContainerReference _associatedContainer;
        protected DataReference _fileReference;

        internal CADLibraryRecord(LibraryManager parentManager, DataReference fileReference, DataContainerReference associatedContainer, string dSourceStr,
            string displayName, string description)
            : base(parentManager, dSourceStr, LibraryLevel.CAD, LibraryRecordType.User, displayName, description)
        {
            _fileReference = fileReference;
            _associatedContainer = associatedContainer;
        }

        public override DataContainerReference AssociatedContainer
        {
            get
            {
                lock (ClassLock)
                {
                    return _associatedContainer;
                }
            }
        }

        public override DataReference FileReference
        {
            get
            {
                lock (ClassLock)
                {
                    return _fileReference;
                }
            }
        }

        public override bool IsCADLibrary
        {
            get { return true; }
        }

        public override bool AllowSaveAs
        {
            get
            {
                return false;
            }
        }

        public override bool IsSourceReadOnly
        {
            get { return true; }
        }

        // the data source may change because of a FZ file ref change
        internal void ChangeSourceAfterFileRefChange(
            IFullContext context,
            string newDataSourceStr)
        {
            // The source string and the data source built from it are replaced together, so the
            // record never holds one without the other.
            _dSourceStr = newDataSourceStr;
            _dSource = DataProviderManager.CreateDataSource(newDataSourceStr);

            // With no Container, only the record's own fields and the manager's dirty flag change,
            // and no materials are touched.
            if (Container != null)
            {
                Container.Source = newDataSourceStr;
                // The container write lock covers both the enumeration of material objects and
                // each per-material source update.
                using (IWriteLock l = LockHelper.ContainerWriteLock(context, Container.ContainerReference))
                {
                    foreach (MaterialDataObject c in Container.GetDataObjectsByType<MaterialDataObject>())
                    {
                        // TryBind can return null for an object that does not bind to a material;
                        // such objects are skipped rather than updated.
                        var m = context.Project.TryBind<Material.IMaterial>(c.GetDataReference());
                        if (m != null)
                        {
                            MaterialExtensions.UniqueSource(m, context, newDataSourceStr);
                        }
                    }
                }
            }

            _parentManager.Dirty = true;
        }

        // the associated container may have changed when its associated file has been exported somewhere else
        internal void ChangeAssociatedContainer(
            IFullContext context,
            DataContainerReference newAssociatedContainer)
        {
            // Locks are suspended while both commands run and wait; the old association is removed
            // before the new one is made, both using the current FileReference.
            using (LockHelper.SuspendLocks(context))
            {
                Melmedex.Core.FileManagement.Commands.DisassociateFileWithContainerCommand.InvokeAndWait(context,
                    FileReference,
                    _associatedContainer);

                Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(context,
                    FileReference,
                    newAssociatedContainer);
            }

            // The field is swapped only after both commands return, so readers of
            // AssociatedContainer see the old container until then.
            lock (ClassLock)
            {
                _associatedContainer = newAssociatedContainer;
            }
        }
    }
}
