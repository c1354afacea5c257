/*
 * Manages the data-transfer provider objects (the Addin alias) that a component keeps in its
 * container, one for each output type string. SetOutput finds or creates the provider for a type
 * and points it at a transfer file. Clean releases each provider's transfer ComponentFile and
 * clears the link, while Delete removes the providers themselves. Clean and Delete both end by
 * signalling that the container's outputs were reset.
 */
using System;
using System.Collections.ObjectModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.FileManagement.Commands;
using Addin = Melmedex.Addins.Infrastructure.DataTransfer.ComponentDataTransferProvider;

namespace Melmedex.Addins.Infrastructure.DataObjectBaseClasses
{
    public class ComponentOutputs
    {
        private DataObjectContainer Container;

        public ReadOnlyCollection<Addin> Outputs
        {
            get
            {
                return Container.GetDataObjectsByType<Addin>();
            }
        }

        public ComponentOutputs(DataObjectContainer container)
        {
            Container = container;
        }

        /// <summary>
        /// Looks for the first provider whose TypeString equals outputType. For example, with
        /// outputs "A" and "B", asking for "B" reuses that object, while asking for "C" creates a
        /// new one with an empty name from outputType and type. Either way TransferFile is
        /// overwritten.
        /// </summary>
        public Addin SetOutput(IFullContext context, string outputType, Type type, DataReference transferFile)
        {
            Addin output = null;
            foreach (Addin item in Outputs)
            {
                if (item.TypeString == outputType)
                {
                    output = item;
                    break;
                }
            }
            if (output == null)
            {
                output = (Addin)DataModelHelper.GenerateDataObject(context, string.Empty, outputType, Container, null, type);
            }
            output.TransferFile = transferFile;
            return output;
        }

        /// <summary>
        /// Set output transfer file property to null.
        /// </summary>
        public void Clean(IFullContext context)
        {
            foreach (Addin item in Outputs)
            {
                // TransferFile is bound as a ComponentFile; when binding yields null, that output
                // is skipped.
                ComponentFile transferFile = DataModelHelper.TryBind<ComponentFile>(context, item.TransferFile);
                if (transferFile != null)
                {
                    // The file is disassociated from the output's container before it is
                    // unregistered; a ComponentFile without a File skips both steps but is still
                    // deleted.
                    if (transferFile.File != null)
                    {
                        DisassociateFileWithContainerCommand.InvokeAndWait(context, transferFile.File, item.Container.ContainerReference);
                        UnregisterFileCommand.InvokeAndWait(context, transferFile.File, DeleteIfNotUsed.No, true);
                    }
                    // The lock is taken on the output's own container while the ComponentFile is
                    // deleted from this container and TransferFile is set to null through the
                    // project, so the output no longer refers to the deleted object.
                    using (context.ContainerWriteLock(item.Container.ContainerReference))
                    {
                        Container.DeleteDataObject(transferFile);
                        context.Project.SetProperty(item.GetDataReference(), "TransferFile", null);
                    }
                }
            }
            // Signalled once after the loop, even when no output had a transfer file.
            StateSignalingHelper.SignalOutputsReset(context, Container.ContainerReference);
        }

        public void Delete(IFullContext context)
        {
            foreach (Addin item in Outputs)
            {
                // Each provider is deleted under its own container's write lock.
                using (context.ContainerWriteLock(item.Container.ContainerReference))
                {
                    Container.DeleteDataObject(item);
                }
            }
            // Signalled once, also when there were no outputs.
            StateSignalingHelper.SignalOutputsReset(context, Container.ContainerReference);
        }
    }
}
