/*
 * Duplicates an existing Polyflow setup container into a newly created one. It creates the new
 * container and checks that the source setup, polymat, polyfuse and polydata objects accept a
 * Duplicate operation. It then makes sure the source working directory exists and is writable, and
 * replicates the data objects using the upstream map. Next it sets up a new working directory from
 * the unique system ID in AllSystemProperties, copies the Inputs folder and selected files, and
 * lets each new object duplicate its own files. Finally it copies the parameters, mirrors an
 * up-to-date status onto the copy and returns the new reference through CreatedContainer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ParameterManager.Commands;
using Melmedex.ProjectSchematic;

using Melmedex.Utilities;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// allows to duplicate polyflow setup cell
    /// </summary>
    [Command("DuplicateSetupContainer", Namespace = "Polyflow", Exposure = ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "DuplicateSetupContainer")]
    public class DuplicateSetupContainer : ICommand
    {
        /// <summary>Input : Polyflow setup container reference</summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>Name of the Container to create</summary>
        [Parameter]
        public string Name;

        /// <summary>upstream container map</summary>
        [Parameter]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;

        /// <summary>The new Container</summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataContainerReference> CreatedContainer;

        /// <summary>All system properties</summary>
        [Parameter]
        public SystemPropertyDictionary AllSystemProperties;

        /// <summary>
        /// CreateSetup runs first, so every exception thrown later in this method is raised after
        /// the new container reference has already been returned.
        /// </summary>
        public void Execute(IFullContext context)
        {
            Console.WriteLine(" *****  STARTING DUPLICATE POLYFLOW SETUP  *****");
            // The local container is the new copy, and the Container field is the source; the two
            // are kept apart throughout.
            DataContainerReference container = CreateSetup.InvokeAndWait(context, Name);

            DataObjectContainer newPluginContainer = (DataObjectContainer)context.Project.GetContainerObject(container, Addin.polyflowDatContainerKey);
            DataObjectContainer ExistingPluginContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, Addin.polyflowDatContainerKey);

            PolyflowSetup newPolyflowSetup = (PolyflowSetup)Polyflow.Utilities.GetPolyflowDatObject(container, context);
            // Source objects are looked up through ExistingPluginContainer.ContainerReference, the
            // container read under polyflowDatContainerKey from Container.
            var existingPolyflowSetup = (PolyflowSetup)Polyflow.Utilities.GetPolyflowDatObject(ExistingPluginContainer.ContainerReference, context);
            PFLApplicationBusyOperationEnums requestedOperation = PFLApplicationBusyOperationEnums.Duplicate;
            // The same Duplicate operation is checked against the source setup, polymat, polyfuse
            // and polydata objects before any files are touched.
            existingPolyflowSetup.CheckIfInApplicationBusyState(requestedOperation);

            var existingPolymatSetup = (PolymatSetup)Polyflow.Utilities.GetPolymatSetupObject(ExistingPluginContainer.ContainerReference, context);
            existingPolymatSetup.CheckIfInApplicationBusyState(requestedOperation);
            var existingPolyfuseSetup = (PolyfuseSetup)Polyflow.Utilities.GetPolyfuseSetupObject(ExistingPluginContainer.ContainerReference, context);
            existingPolyfuseSetup.CheckIfInApplicationBusyState(requestedOperation);


            // The new mesh and polydata objects are fetched here but only changed after
            // replication further down.
            PolyflowMesh newPolyflowMesh = (PolyflowMesh)Polyflow.Utilities.GetPolyflowMshObject(container, context);
            PolyflowMesh existingPolyflowMesh = (PolyflowMesh)Polyflow.Utilities.GetPolyflowMshObject(ExistingPluginContainer.ContainerReference, context);
            PolydataRc newPolydataRc = (PolydataRc)Polyflow.Utilities.GetPolydataRcObject(container, context);

            var existingPolydataRc = (PolydataRc)Polyflow.Utilities.GetPolydataRcObject(ExistingPluginContainer.ContainerReference, context);
            existingPolydataRc.CheckIfInApplicationBusyState(requestedOperation);

            // An empty working directory gets one InitFile attempt and is then read again; it is
            // not retried.
            string existingSystemDir = existingPolydataRc.GetWorkingDirectory(context);
            if (string.IsNullOrEmpty(existingSystemDir))
            {
                Console.WriteLine("trying to initialise workdir of source system");
                existingPolydataRc.InitFile(context);
                existingSystemDir = existingPolydataRc.GetWorkingDirectory(context);
            }
            Console.WriteLine("in source system, working directory = " + existingSystemDir);
            // The checks run in order (undefined, missing, not writable), and each throws
            // ApplicationBusyException with its own message. Write access is needed because an
            // Inputs folder may be created inside this directory below.
            if (string.IsNullOrEmpty(existingSystemDir))
            {
                throw new ApplicationBusyException(Message.Format("Duplicate operation is aborted: the working directory of source system is not yet defined."));
            }
            else if (!System.IO.Directory.Exists(existingSystemDir))
            {
                throw new ApplicationBusyException(Message.Format("Duplicate operation is aborted: the working directory of source system does not exist."));
            }
            else if (!Polyflow.Utilities.hasWriteAccessToFolder(existingSystemDir))
            {
                throw new ApplicationBusyException(Message.Format("Duplicate operation is aborted: one does not have write permission in the working directory."));
            }


            // Replication copies the data objects from the source plugin container into the new
            // one, and UpstreamContainerMap is passed along for the upstream references.
            var replicator = new StandardDataObjectReplicator(ExistingPluginContainer, newPluginContainer, context.Project);
            replicator.LockAndReplicateAll(context, UpstreamContainerMap);


            DataReference SystemIncludingSourceSetup = Addin.findSystemIncludingObject(context, Container);
            DataReference SystemIncludingDuplicatedSetup = Addin.findSystemIncludingObject(context, container);
            // The name defaults to the source system name with a prefix, so a source system "Flow"
            // gives "Copy of Flow". If the new container already sits inside a system, that
            // system's name is used instead.
            string systemName = "Copy of " + SystemIncludingSourceSetup.Name;
            if (SystemIncludingDuplicatedSetup != null)
            {
                systemName = SystemIncludingDuplicatedSetup.Name;
            }

            // The first value under "UniqueSystemDirectoryName" becomes the new system ID. It must
            // be assigned before InitWorkingDirectory, which builds the new directory.
            var prop = (Dictionary<string, List<string>>)AllSystemProperties;
            string uniqueSystemId = ListOperations.First(prop["UniqueSystemDirectoryName"]);

            newPolydataRc.systemID = uniqueSystemId;
            string newPolydataRcDirectory = newPolydataRc.InitWorkingDirectory(context);
            Console.WriteLine("in duplicated system, working directory = " + newPolydataRcDirectory);

            //Copy input files
            string existingPolydataRcInputs = System.IO.Path.Combine(existingSystemDir, "Inputs");
            // A missing source Inputs folder is created empty, so CopyDirectory always has a
            // source to copy from.
            if (!System.IO.Directory.Exists(existingPolydataRcInputs))
            {
                System.IO.Directory.CreateDirectory(existingPolydataRcInputs);
            }
            string newPolydataRcInputs = System.IO.Path.Combine(newPolydataRcDirectory, "Inputs");
            Polyflow.Utilities.CopyDirectory(existingPolydataRcInputs, newPolydataRcInputs);

            string pubFile = "polydata.pub";
            string filepath = System.IO.Path.Combine(existingSystemDir, pubFile);
            string originalFilename = "";
            string filename = "";
            // polydata.pub is copied into the new directory, overwriting any existing file; when
            // it is absent, this step is skipped without error.
            if (System.IO.File.Exists(filepath))
            {
                originalFilename = System.IO.Path.Combine(newPolydataRcDirectory, pubFile);
                System.IO.File.Copy(filepath, originalFilename, true);

            }
            if (newPolydataRc != null)
            {
                // Each DuplicateFiles call receives the source system name, the new system name
                // and the new working directory.
                newPolydataRc.DuplicateFiles(context, SystemIncludingSourceSetup.Name, systemName, newPolydataRcDirectory);
            }
            if (newPolyflowMesh != null)
            {
                // The mesh connection key is reset to Guid.Empty and its entity cleared while
                // holding a write lock on the new setup container.
                using (context.ContainerWriteLock(newPolyflowSetup.Container.ContainerReference))
                {
                    newPolyflowMesh.ConnectionKey = Guid.Empty;
                    newPolyflowMesh.Entity = null;
                }
                newPolyflowMesh.DuplicateFiles(context, SystemIncludingSourceSetup.Name, systemName, newPolydataRcDirectory);
                // Both hash codes are taken from the source mesh after DuplicateFiles has run.
                newPolyflowMesh.OldPolyHashCode = existingPolyflowMesh.OldPolyHashCode;
                newPolyflowMesh.OldMshHashCode = existingPolyflowMesh.OldMshHashCode;
            }


            if (newPolyflowSetup != null)
            {
                newPolyflowSetup.DuplicateFiles(context, SystemIncludingSourceSetup.Name, systemName, newPolydataRcDirectory);

                // templates.upd follows the same copy-if-present rule as polydata.pub.
                string updFile = "templates.upd";
                filepath = System.IO.Path.Combine(existingSystemDir, updFile);
                if (System.IO.File.Exists(filepath))
                {
                    filename = System.IO.Path.GetFileName(filepath);
                    originalFilename = System.IO.Path.Combine(newPolydataRcDirectory, filename);
                    System.IO.File.Copy(filepath, originalFilename, true);
                }

                // Parameters are copied from the source container to the new one only when a new
                // setup object exists.
                DuplicateParametersForContainerCommand.InvokeAndWait(context, Container, container);


                // Only when the source setup reports UpToDate is the copy signalled as refreshed
                // with outputs generated. In every other state, it keeps whatever state it has
                // after duplication.
                if (GetSetupStatus.InvokeAndWait(context, ExistingPluginContainer.ContainerReference).State == State.UpToDate)
                {
                    using (context.ContainerWriteLock(newPolyflowSetup.Container.ContainerReference))
                    {
                        newPolyflowSetup.Container.SignalRefreshed();
                        newPolyflowSetup.Container.SignalOutputsGenerated();
                    }
                }
            }

            // The new reference is written to CreatedContainer only if that output is present.
            Output.SetIfNotNull(CreatedContainer, container);
            Console.WriteLine(" *****  ENDING DUPLICATE POLYFLOW SETUP  *****");
        }
    }
}
