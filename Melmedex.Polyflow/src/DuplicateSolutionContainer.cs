/*
 * Duplicates a Polyflow solution container by creating a new solution container, replicating the
 * original results container's data objects into it, and then copying each object's files into a
 * working directory for the new system. The work runs in a fixed order: the objects of both
 * containers are looked up, the original is checked for a busy state, the data is replicated, and
 * the system names and ID are resolved. The working directory is then initialised, the solver,
 * post-processing, external-data and solution files are copied, and the external-data links are
 * rewired. Finally the new container is marked modified and returned.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.DataTransfer;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// allows to duplicate polyflow solution cell
    /// </summary>
    [Command("DuplicateSolutionContainer", Namespace = "Polyflow",
         Exposure = ExposureLevel.Normal)]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "DuplicateSolutionContainer")]
    public class DuplicateSolutionContainer : ICommand
    {
        [Parameter(Documentation = "Input : Polyflow solution container reference")]
        public DataContainerReference Container;
        [Parameter(Documentation = "Name of the Container to create")]
        public string Name;
        /// <summary>
        /// Handed unchanged to LockAndReplicateAll when the data objects are copied.
        /// </summary>
        [Parameter(Documentation = "upstream container map")]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;
        /// <summary>
        /// Filled with the new container reference at the end of Execute through
        /// Output.SetIfNotNull.
        /// </summary>
        [Parameter(Documentation = "The new Container", IsReturnValue = true)]
        public Output<DataContainerReference> CreatedContainer;
        /// <summary>
        /// Only the first value stored under "UniqueSystemDirectoryName" is read; it becomes the
        /// new solver object's systemID.
        /// </summary>
        [Parameter(Documentation = "All system properties")]
        public SystemPropertyDictionary AllSystemProperties;
        /// <summary>
        /// This executes of the the command.
        /// </summary>
        public void Execute(IFullContext context)
        {
            Console.WriteLine(" *****  STARTING DUPLICATE POLYFLOW SOLUTION  *****");
            // CreateSolution builds a fresh container with the given name, and the rest of Execute
            // fills it from the original.
            DataContainerReference newContainer = CreateSolution.InvokeAndWait(context, Name);
            DataObjectContainer newPolyflowResContainer = (DataObjectContainer)context.Project.GetContainerObject(newContainer, Addin.polyflowResContainerKey);
            // The original's objects are fetched through this results container's reference, while
            // the new objects are fetched through the new container directly.
            DataObjectContainer origPolyflowResContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, Addin.polyflowResContainerKey);

            PolyflowSolution newSolution = (PolyflowSolution)Utilities.GetPolyflowResObject(newContainer, context);
            PolyflowSolution origSolution = (PolyflowSolution)Utilities.GetPolyflowResObject(origPolyflowResContainer.ContainerReference, context);
            // Both the original solution and its solver object are checked for a busy state under
            // the Duplicate operation before anything is replicated.
            origSolution.CheckIfInApplicationBusyState(PFLApplicationBusyOperationEnums.Duplicate);
            PolyflowPost newPost = (PolyflowPost)Utilities.GetPolyflowPostObject(newContainer, context);
            PolyflowPost origPost = (PolyflowPost)Utilities.GetPolyflowPostObject(origPolyflowResContainer.ContainerReference, context);
            PolyflowRc newRc = (PolyflowRc)Utilities.GetPolyflowRcObject(newContainer, context);
            PolyflowRc origRc = (PolyflowRc)Utilities.GetPolyflowRcObject(origPolyflowResContainer.ContainerReference, context);
            ExternalDataOutput newDataOutput = (ExternalDataOutput)Utilities.GetExternalDataOutputObject(newContainer, context);
            ExternalDataSetupDataTransferProvider newExternalDataSetupProducer = (ExternalDataSetupDataTransferProvider)Utilities.GetExternalDataSetupObject(newContainer, context);
            origRc.CheckIfInApplicationBusyState(PFLApplicationBusyOperationEnums.Duplicate);
            // The replicator copies data objects from the original results container into the new
            // one under locks, using the upstream container map.
            var replicator = new StandardDataObjectReplicator(origPolyflowResContainer, newPolyflowResContainer, context.Project);
            replicator.LockAndReplicateAll(context, UpstreamContainerMap);

            var origSystem = Addin.findSystemIncludingObject(context, Container);
            var newSystem = Addin.findSystemIncludingObject(context, newContainer);
            // If the original system is "Fluid Flow" and the new container belongs to no system,
            // the name becomes "Copy of Fluid Flow"; otherwise the new system's own name is used.
            string newSysName = "Copy of " + origSystem.Name;
            if (newSystem != null)
            {
                newSysName = newSystem.Name;
            }
            string systemID = ListOperations.First<string>(AllSystemProperties["UniqueSystemDirectoryName"]);

            // systemID is assigned before InitWorkingDirectory is called, so the working directory
            // is initialised with it already in place.
            newRc.systemID = systemID;

            string newFilesPath = newRc.InitWorkingDirectory(context);
            Console.WriteLine("in duplicated system, working directory = " + newFilesPath);
            // External-data files are copied into an "Outputs" subfolder of the new working
            // directory.
            String modifiedOutputPath = Path.Combine(newFilesPath, "Outputs");
            Console.WriteLine("in duplicated system, Outputs directory = " + modifiedOutputPath);

            if (newRc != null)
            {
                // Each DuplicateFiles call receives the old and new system names plus the working
                // directory.
                newRc.DuplicateFiles(context, origSystem.Name, newSysName, newFilesPath);
            }

            if (newPost != null)
            {
                newPost.DuplicateFiles(context, origSystem.Name, newSysName, newFilesPath);
            }

            //for external data
            if (newDataOutput != null)
            {
                DataReference newTransferFile = newDataOutput.TransferFile;
                if (newTransferFile != null)
                {
                    // The transfer file is copied, associated with the new container, and stored
                    // back, so the new output stops pointing at the original's file.
                    newTransferFile = Utilities.CopyFile(context, newTransferFile, origSystem.Name, newSysName, modifiedOutputPath);
                    AssociateFileWithContainerCommand.InvokeAndWait(context, newTransferFile, newContainer);
                    newDataOutput.TransferFile = newTransferFile;
                }

                List<DataReference> newInputFiles = new List<DataReference>();
                var inputFiles = newDataOutput.InputFiles;

                // Input files are copied in order into a new list that replaces the whole
                // InputFiles collection; no input files yield an empty list.
                foreach (DataReference record in inputFiles)
                {
                    DataReference newInputFile = Utilities.CopyFile(context, record, origSystem.Name, newSysName, modifiedOutputPath);
                    AssociateFileWithContainerCommand.InvokeAndWait(context, newInputFile, newContainer);
                    newInputFiles.Add(newInputFile);
                }

                newDataOutput.InputFiles = newInputFiles;

                // The reset runs only after the transfer and input files have been replaced.
                ResetExternalDataOutput.InvokeAndWait(context, newContainer);
            }

            if (newExternalDataSetupProducer != null & newDataOutput != null)
            {
                // Points the new setup provider at the new output's data reference.
                newExternalDataSetupProducer.TransferDataObject = newDataOutput.GetDataReference();
            }

            if (newSolution != null)
            {
                newSolution.DuplicateFiles(context, origSystem.Name, newSysName, newFilesPath);
                // SignalModified is called while a write lock on the solution's container is held.
                using (context.ContainerWriteLock(newSolution.Container.ContainerReference))
                {
                    context.Project.SignalModified(newSolution.Container.ContainerReference);
                }
            }

            Output.SetIfNotNull(CreatedContainer, newContainer);

            Console.WriteLine(" *****  ENDING DUPLICATE POLYFLOW SOLUTION  *****");
        }
    }
}
