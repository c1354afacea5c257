/*
 * Writes the Turbo Setup case held in a cell to a file. Under a read lock it fetches the cell's
 * data object container by TSBaseAddin.ContainerKey and takes the first TurboSetup object found.
 * After the lock is released, it calls that object's WriteCase with Filename.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.TurboSystem.TSBase.Data;
using System.IO;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    [Command("WriteTurboSetupFile", Namespace = "Turbo", Exposure = ExposureLevel.BridgeOnly)]
    public partial class WriteTurboSetupFileCommand : ICommand
    {
        /// Container representing the cell to write the data from
        [Parameter]
        public DataContainerReference Container;

        /// File path for the Turbo Setup case file
        [Parameter]
        public string Filename;

        /// <summary>
        /// Id:	WriteTurboSetupFile
        /// Namespace:	Turbo
        /// Exposure:	BridgeOnly
        /// </summary>
        public void Execute(IFullContext context)
        {
            TurboSetup setup = null;
            using (context.ContainerReadLock(Container))
            {
                // The cast requires the stored container object to be a DataObjectContainer; any
                // other type throws InvalidCastException.
                DataObjectContainer dataContainerObject = (DataObjectContainer)context.Project.GetContainerObject(Container, TSBaseAddin.ContainerKey);
                foreach (TurboSetup setupCase in dataContainerObject.GetDataObjectsByType<TurboSetup>())
                {
                    setup = setupCase;
                    break;
                }
            }

            if (setup == null)
            {
                // With no TurboSetup object present, nothing is written and the command fails with
                // this message.
                throw new InvalidDataException("No TurboSetup object found in Turbo Setup cell.");
            }

            // Runs after the read lock is released, so the write itself is done without holding
            // the container lock.
            setup.WriteCase(context, Filename);
        }
    }
}
