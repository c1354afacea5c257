/*
 * Reloads an engineering-data library from its data source. Under a write lock on the library
 * container it looks up the library record, returns if there is none, and unloads the container
 * when the record is loaded. After that lock is released, a loaded library gets a fresh container
 * from the record. If that container is not yet populated, it is filled from the record's source
 * under its own write lock. A FavoriteChanged event for the resulting container is then published.
 */
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.EngineeringData;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.State;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Library;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Validation;
using Melmedex.Core.Events;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.DataResponder;

namespace Melmedex.EngineeringData.Commands
{
    [DataContainerMethodForJournaling("ignore:Engineering Data Favorite Library", "Refresh")]
    [Command(Exposure = ExposureLevel.Advanced)]
    public partial class RefreshLibraryFromSource : ICommand
    {
        [Parameter]
        public DataContainerReference Library;

        /// <summary>
        /// Record found for the library in Execute; kept as a field because it is still needed
        /// after the lock block ends, to recreate the container.
        /// </summary>
        LibraryRecord record;

        public void Execute(IFullContext context)
        {
            bool reloadContainer = false;
            EDAStandardDataEvent eventData;
            EDContainer container;
            using (LockingHelper.ContainerWriteLockAndGC(context, Library))
            {
                container = Util.GetEDContainer(context, Library);
                record = Addin.LibraryManager.GetRecord(container);
                if (record == null)
                {
                    // Returning here disposes the lock, and no event is published.
                    return;
                }
                // Only a loaded library is unloaded and rebuilt; an unloaded one just gets the
                // event for its existing container.
                if (record.IsLoaded == true)
                {
                    record.UnloadContainer(context);
                    reloadContainer = true;
                }

            }
            // Default event target is the original container; it stays in use unless a new
            // container is filled below.
            eventData = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", container.ContainerReference);
            if (reloadContainer == true)
            {
                EDContainer containerToBeFilled = record.CreateContainer(context.Project);
                // An already populated container is not read again, and the event keeps pointing
                // at the original container.
                if (!containerToBeFilled.Populated)
                {
                    using (LockingHelper.ContainerWriteLockAndGC(context, containerToBeFilled.ContainerReference))
                    {
                        string format;
                        // Reads the materials from the record's source without undo; the detected
                        // format comes back through the out parameter and is stored on the
                        // container.
                        Melmedex.EngineeringData.Commands.ReadMaterials.ReadMaterialsWithoutUndo(context, containerToBeFilled, record.DataSourceAsString, out format, null);
                        containerToBeFilled.Source = record.DataSourceAsString;
                        containerToBeFilled.Format = format;
                        containerToBeFilled.Populated = true;
                        eventData = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", containerToBeFilled.ContainerReference);
                    }
                }
            }
            // Reached on every path except a missing record.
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
