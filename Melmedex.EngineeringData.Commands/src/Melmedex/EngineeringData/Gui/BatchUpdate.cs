/*
 * Two user commands open and close a batch update on a material property or its data table.
 * BeginBatchUpdate binds the referenced object while its container is write-locked, and it stores
 * the disposable from Utility.BeginTabularDataBatchUpdate in a static dictionary keyed by the data
 * reference. EndBatchUpdate looks up that entry, disposes it under the same kind of lock and
 * removes it. The dictionary is the only state the two commands share, so Begin must run before
 * End for the same reference. If End runs without a prior Begin, it publishes a warning and does
 * nothing else.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using System;
using System.Collections.Generic;

namespace Melmedex.EngineeringData.Gui
{
    [Command("EndBatchUpdate", Exposure = ExposureLevel.User)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialProperty", "EndBatchUpdate")]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialPropertyData", "EndBatchUpdate")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "MaterialProperty", "EndBatchUpdate")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "MaterialPropertyData", "EndBatchUpdate")]
    public class EndBatchUpdate : ICommand
    {
        /// <summary>
        /// Marks the completion of a series of data modifications.
        /// </summary>
        [Parameter]
        public DataReference unknownDataReference;

        public void Execute(IFullContext context)
        {
            // A null reference makes the command do nothing rather than raise an error.
            if (unknownDataReference == null)
            {
                return;
            }
            // Only the two types that BeginBatchUpdate can register are accepted, and any other
            // type throws before the dictionary is checked.
            if (unknownDataReference.Type != "MaterialProperty" && unknownDataReference.Type != "MaterialPropertyData")
                throw new Exception("EndBatchUpdate called on an unrecognized type");

            // No entry means no batch was opened for this reference. A warning is published and
            // waited on, and the method returns without taking the lock.
            if (!BatchUpdateCommmandLayer.DataReferencefToDisposable.ContainsKey(unknownDataReference))
            {
                string msg = Message.Format("EndBatchUpdate called on an object for which BeginBatchUpdate was not called: {0}.  Therefore no events where batched.", unknownDataReference);
                StandardMessageEvent myEvent = new StandardMessageEvent(MessageType.Warning, "Performance Loss", "WB Engineering Data", msg);
                EventManager.FrameworkInstance.PublishAndWait(myEvent);
                return;
            }

            // Lookup, disposal and removal all happen while the reference's container is
            // write-locked, the same lock Begin holds while it creates the entry.
            using (LockHelper.ContainerWriteLock(context, unknownDataReference.Container))
            {
                IDisposable myIDisposable = BatchUpdateCommmandLayer.DataReferencefToDisposable[unknownDataReference];

                // Disposing the stored handle is what ends the batch. A null handle is skipped,
                // and the entry is still removed so a later Begin can open a new batch.
                if (myIDisposable != null)
                    myIDisposable.Dispose();

                BatchUpdateCommmandLayer.DataReferencefToDisposable.Remove(unknownDataReference);
            }
        }

        /// <summary>
        /// Redo replays Execute, so it repeats the same lookup, disposal and removal.
        /// </summary>
        public void Redo(IFullContext context)
        {
            this.Execute(context);
        }

        /// <summary>
        /// Undo leaves the dictionary and any open batch unchanged.
        /// </summary>
        public void Undo(IFullContext context)
        {

        }
    }

    internal class BatchUpdateCommmandLayer
    {
        /// <summary>
        /// Maps each reference that has an open batch to the handle that ends it. Begin adds
        /// entries and End disposes and removes them.
        /// </summary>
        internal static Dictionary<DataReference, IDisposable> DataReferencefToDisposable = new Dictionary<DataReference, IDisposable>();
    }

    [Command("BeginBatchUpdate", Exposure = ExposureLevel.User)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialProperty", "BeginBatchUpdate")]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialPropertyData", "BeginBatchUpdate")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "MaterialProperty", "BeginBatchUpdate")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "MaterialPropertyData", "BeginBatchUpdate")]
    public class BeginBatchUpdate : ICommand
    {
        /// <summary>
        /// Marks the start of a series of data modifications to a table of data, to improve performance.
        /// </summary>
        [Parameter]
        public DataReference unknownDataReference;

        public void Execute(IFullContext context)
        {
            if (unknownDataReference == null)
            {
                return;
            }

            // An existing entry means a batch is already open, so a second Begin for the same
            // reference returns without starting another or replacing the stored handle.
            if (BatchUpdateCommmandLayer.DataReferencefToDisposable.ContainsKey(unknownDataReference))
                return;

            using (LockHelper.ContainerWriteLock(context, unknownDataReference.Container))
            {
                // do not connect to Row or Cell type indicated in command layer
                if (unknownDataReference.Type == "MaterialProperty")
                {
                    // The reference is bound to its material property, and the handle returned for
                    // that property is stored under the reference.
                    IMaterialProperty myMaterialPro = context.Project.Bind<IMaterialProperty>(unknownDataReference);
                    BatchUpdateCommmandLayer.DataReferencefToDisposable[unknownDataReference] = Utility.BeginTabularDataBatchUpdate(myMaterialPro);
                }
                else if (unknownDataReference.Type == "MaterialPropertyData")
                {
                    // A MaterialPropertyData reference is bound to a variable table, and the
                    // table's batch handle is stored under the reference.
                    EngineeringData.Core.IVariableTable myTable = context.Project.Bind<EngineeringData.Core.IVariableTable>(unknownDataReference);
                    BatchUpdateCommmandLayer.DataReferencefToDisposable[unknownDataReference] = Utility.BeginTabularDataBatchUpdate(myTable);
                }
                else
                    throw new Exception("BeginBatchUpdate called on an unrecognized type");
            }
        }
        /// <summary>
        /// Execute returns early for a reference already in the dictionary, so a Redo while the
        /// batch is still open starts nothing new.
        /// </summary>
        public void Redo(IFullContext context)
        {
            this.Execute(context);
        }

        /// <summary>
        /// Undo neither ends the batch nor removes the stored handle.
        /// </summary>
        public void Undo(IFullContext context)
        {

        }
    }
}
