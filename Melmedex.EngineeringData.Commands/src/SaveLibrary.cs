/*
 * Saves an engineering-data library either back to its current source or, when FilePath is set, to
 * a new location as a Save As. Under a write lock on the library container it resolves the record
 * and the destination, then writes the container's materials in the "MatML31" format. It then
 * passes the destination to each material's UniqueSource and moves the record to the new source
 * when the destination changed. Both records are cleared of their dirty flag. A FavoriteChanged
 * event is published once the lock is released.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.Core.Events;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
    [DataContainerMethodForJournaling("ignore:Engineering Data Favorite Library", "Save")]
    [Command(Exposure = ExposureLevel.Advanced)]
    public partial class SaveLibrary : ICommand
    {
        [Parameter]
        public DataContainerReference Library;
        [Parameter(Default = "", IsOptional = true, SpecType = typeof(FilePathSpec))]
        public string FilePath;

        /// <summary>
        /// Record as it was before the save.
        /// </summary>
        private LibraryRecord _oldRecord;
        /// <summary>
        /// Same object as _oldRecord unless the destination differs from the old source, in which
        /// case it is the record returned by ChangeRecordSource.
        /// </summary>
        private LibraryRecord _newRecord;

        public void Execute(IFullContext context)
        {
            EDContainer containerToBeSaved;
            EDAStandardDataEvent eventData;
            using (LockHelper.ContainerWriteLock(context, Library))
            {
                containerToBeSaved = Util.GetEDContainer(context, Library);
                _oldRecord = _newRecord = Addin.LibraryManager.GetRecord(containerToBeSaved);

                // Returning here releases the lock; nothing is written and no event is published.
                if (_oldRecord == null)
                {
                    return;
                }

                bool isNewLibrary = false;

                // Without a FilePath the library is saved back to its current source.
                if (_oldRecord != null)
                {
                    string saveToSourceName = FilePath;

                    // A null or empty FilePath means saving back to the record's current source;
                    // any other value counts as a Save As.
                    if (string.IsNullOrEmpty(FilePath) || FilePath == "")
                    {
                        saveToSourceName = _oldRecord.DataSourceAsString;
                    }
                    else
                    {
                        isNewLibrary = true;
                    }

                    // Thrown inside the lock block, so the lock is released and nothing is written
                    // or published.
                    if (isNewLibrary && !(_oldRecord.AllowSaveAs))
                    {
                        throw new InvalidOperationException("Not allowed to perform a Save As on Library : " + _oldRecord.DisplayName);
                    }

                    // A destination that is not a valid data-source path is converted with
                    // CreateSourceStringForLocalFile.
                    if (!DataProviderManager.IsValidDataSourcePath(saveToSourceName))
                    {
                        saveToSourceName = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(saveToSourceName, true);
                    }

                    WriteMaterials.WriteMaterialForContainer(context, Library, "MatML31", saveToSourceName, string.Empty, true, true, false, false, false, false);

                    // After the write, every material in the container's library is passed the
                    // destination string.
                    foreach (IMaterial material in containerToBeSaved.Library.GetMaterials())
                    {
                        material.UniqueSource(context, saveToSourceName);
                    }

                    // For example, a save without FilePath gives a destination equal to the old
                    // source, so the record is kept and _newRecord stays _oldRecord.
                    if (saveToSourceName != _oldRecord.DataSourceAsString)
                    {
                        _newRecord = Addin.LibraryManager.ChangeRecordSource(context, _oldRecord, saveToSourceName);
                    }

                    // When the source did not change, both lines clear the same record.
                    _oldRecord.Dirty = false;
                    _newRecord.Dirty = false;
                }
            }
            // Built and published after the lock is released, using the container that was just
            // saved.
            eventData = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", containerToBeSaved.ContainerReference);
            context.EventManager.PublishAndWait(eventData);
        }

        public void Redo(IFullContext context)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Undo(IFullContext context)
        {
            throw new Exception("The method or operation is not implemented.");
        }

    }
}
