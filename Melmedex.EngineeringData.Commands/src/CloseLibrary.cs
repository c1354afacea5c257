/*
 * Closes a library container and keeps the state needed to reopen it on undo. Execute write-locks
 * the container, looks up its LibraryRecord and, if the record is loaded, releases any associated
 * CAD container and unloads it. After the lock is released, it removes the record from the manager
 * and publishes a FavoriteChanged event. Undo uses the stored record to recreate the container,
 * reread its materials, re-register the record if it is missing and republish the event; Redo runs
 * Execute again.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Closes an Engineering Data library.
    /// </summary>
    [Command("CloseLibrary", Exposure = default(Melmedex.Core.DataSpecs.ExposureLevel))]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("ignore:Engineering Data Favorite Library", "Close")]
    public partial class CloseLibrary: Melmedex.Core.Commands.ICommand, Melmedex.Core.Commands.IUndoRedo
    {
        /// <summary>
        /// The Engineering Data library to close.
        /// </summary>
        [Parameter(DeprecatedAlias="Container")]
        public DataContainerReference Library;

        /// <summary>
        /// Set by Execute and reused by Undo; it stays null when Execute finds no record, which
        /// makes Undo do nothing.
        /// </summary>
        private LibraryRecord record;

        public void Execute(IFullContext context)
        {
            EDContainer cont;
            using (LockingHelper.ContainerWriteLockAndGC(context, Library))
            {
                cont = Util.GetEDContainer(context, Library);
                record = Addin.LibraryManager.GetRecord(cont);
                if (record == null)
                {
                    // Returning here skips the removal and the event, so closing a container with
                    // no record only takes and releases the lock.
                    return;
                }

                if (record.IsLoaded)
                {
                    // For a CAD library, the manager is told its associated container is being
                    // deleted before the library container itself is unloaded.
                    if (record.AssociatedContainer != null)
                    {
                        EDContainer assocCont = Util.GetEDContainer(context, record.AssociatedContainer);
                        Addin.LibraryManager.ContainerIsBeingDeleted(context, assocCont);
                    }
                    record.UnloadContainer(context);
                }
            }

            Addin.LibraryManager.Remove(null, record);

            // cont was captured inside the lock, so its reference is still available for the event
            // after the container was unloaded.
            EDAStandardDataEvent evt = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", cont.ContainerReference);
            context.EventManager.PublishAndWait(evt);
        }

        public void Redo(IFullContext context)
        {
            Execute(context);
        }

        public void Undo(IFullContext context)
        {
            if (record != null)
            {
                EDContainer c = record.CreateContainer(context.Project);
                if (c == null)
                {
                    Library = null; // specified library wasn't found, will unset to set null for return value
                }
                else
                {
                    // The recreated container is empty, so ReadMaterials refills it from the
                    // record's stored source string.
                    ReadMaterials rd = new ReadMaterials();
                    rd.Container = c.ContainerReference;
                    rd.Source = record.DataSourceAsString;
                    rd.Execute(context);

                    // The Library parameter now points at the recreated container rather than the
                    // one that was closed.
                    Library =c.ContainerReference;
                    // The record is re-registered only when the manager exists and no longer holds
                    // it, which avoids adding a duplicate entry.
                    if (LibraryManager.HasInstance && !LibraryManager.Instance.RecordExists(record))
                    {
                        if (record.IsCADLibrary)
                        {
                            LibraryManager.Instance.AddCADLibrary(context, record.AssociatedContainer, record.DataSourceAsString, record.DisplayName);
                        }
                        if (record.IsNormalLibrary)
                        {
                            LibraryManager.Instance.AddNormalLibrary(record.DataSourceAsString, record.DisplayName);
                        }

                        EDAStandardDataEvent evt = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", c.ContainerReference);
                        context.EventManager.PublishAndWait(evt);
                    }
                }
            }
        }
    }
}
