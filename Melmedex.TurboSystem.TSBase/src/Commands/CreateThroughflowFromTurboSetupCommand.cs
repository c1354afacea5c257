/*
 * Copies throughflow inputs from a Turbo Setup cell into a newly created throughflow system on the
 * project schematic, then returns that system's Setup container. Execute first reads the inputs
 * under a read lock on the source container. It then creates the system from a template and finds
 * the new cells by comparing the project's container list before and after creation. After
 * checking that exactly the three expected cells appeared, it writes the inputs as properties of
 * the new setup object under a write lock. The snapshot of containers must be taken before the
 * template runs, otherwise the new cells could not be told apart from existing ones.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>
    /// <para>
    /// This command class creates a new VistaTF system.
    /// The system, comprising Setup, Solution and Results cells, is created on the project schematic and the operating conditions set accordingly.
    /// </para>
    /// </summary>
    /// 
    [Command("CreateThroughflowFromTurboSetup", Namespace = "Turbo", Exposure = ExposureLevel.None)]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup", "CreateThroughflow")]
    public partial class CreateThroughflowFromTurboSetupCommand : ICommand
    {
        /// <summary>
        /// Container representing the Turbo Setup cell.
        /// </summary>
        [Parameter] public DataContainerReference Container;

        /// <summary>
        /// Container representing the VistaTF Setup cell.
        /// </summary>

        [Parameter(IsReturnValue = true, Default = null)]
        public Output<DataContainerReference> tfSetupContainer;

        public void Execute(IFullContext context)
        {
            // Only the Win32 and Win64 platform values pass; any other platform ends the command
            // before any project data is read or any cell is created.
            if (Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.Platform != "Win32" && Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.Platform != "Win64")
            {
                UserReadableFailureException ex = new UserReadableFailureException(Melmedex.Core.Locale.Message.Format("This command is only available on Windows platforms."));
                // Attaching the source container ties the user-facing failure to the Turbo Setup
                // cell that invoked the command.
                ex.SetDataContainerReference(Container);
                throw ex;
            }

            // get TF inputs from TurboSetup
            TSBase.Data.TurboSetup tsSetup = null;
            Dictionary<string, object> tfInputData = new Dictionary<string, object>();

            using (context.ContainerReadLock(Container))
            {
                DataObject[] turboSetupDataObjects = ((DataObjectContainer)context.Project.GetContainerObject(Container, TSBaseAddin.ContainerKey)).GetAllDataObjects();

                // Keeps the first TurboSetup object found in the source container; any later ones
                // are ignored because of the break.
                foreach (DataObject dataObj in turboSetupDataObjects)
                {
                    if (dataObj is TSBase.Data.TurboSetup)
                    {
                        tsSetup = (dataObj as TSBase.Data.TurboSetup);
                        break;
                    }
                }

                //Read the TF Setup data:
                tfInputData = tsSetup.TFInputData();
            }

            //Keep Hold of current container names:
            ReadOnlyCollection<DataContainerReference> currentContainers = context.Project.GetContainers();

            // Create the new TF cells
            DataReference tfSystem = Melmedex.CFX.Foundation.FoundationAddin.GetSystemTemplateByName(context, "Vista TF");
            // The container list is read again only after this call returns, so the comparison
            // below sees whatever cells the template added.
            Melmedex.ProjectSchematic.Commands.CreateSystemFromTemplateCommand.InvokeAndWait(context, tfSystem, "Vista TF");

            // work out which were created (Arbitrary algorithm !) 
            ReadOnlyCollection<DataContainerReference> containers = context.Project.GetContainers();
            List<DataContainerReference> newContainers = new List<DataContainerReference>();
            foreach (DataContainerReference container in containers)
            {
                // A container counts as new when it is absent from the earlier snapshot; for
                // example, with 5 containers before and 8 after, the 3 missing from the snapshot
                // are collected.
                if (!currentContainers.Contains(container))
                {
                    newContainers.Add(container);
                }
            }

            // Exactly three new cells are expected, namely Setup, Solution and Results; any other
            // count aborts before any data is copied.
            if(newContainers.Count != 3)
            {
                throw new ApplicationException("Error creating Vista TF system. Wrong number of cells created when creating Vista TF template");
            }

            DataContainerReference setupContainer = null;
            DataContainerReference solutionContainer = null;
            DataContainerReference resultsContainer = null;

            foreach (DataContainerReference container in newContainers)
            {
                // Cells are matched by BaseName, and a name outside the three expected ones aborts
                // the command.
                string name = container.BaseName;
                switch (name)
                {
                    case "Setup":
                        setupContainer = container;
                        break;
                    case "Solution":
                        solutionContainer = container;
                        break;
                    case "Results":
                        resultsContainer = container;
                        break;
                    default:
                        throw new ApplicationException("Error creating Vista TF system. Unrecognised cell when creating Vista TF template");
                }
            }

            // With exactly three cells, a repeated name leaves another slot null, which these
            // checks catch; for example, two Setup cells and one Results cell leave
            // solutionContainer null.
            if (setupContainer == null)
            {
                throw new ApplicationException("Error creating Vista TF system. No setup cell found when creating Vista TF template");
            }

            if (solutionContainer == null)
            {
                throw new ApplicationException("Error creating Vista TF system. No solution cell found when creating Vista TF template");
            }

            if (resultsContainer == null)
            {
                throw new ApplicationException("Error creating Vista TF system. No results cell found when creating Vista TF template");
            }

            // Get the data reference of the vistaTF setup object
            DataReference vistaTFSetupReference = null;
            using (context.ContainerReadLock(setupContainer))
            {
                // Takes the first data reference of the setup type in the new Setup cell, read
                // under its own read lock.
                vistaTFSetupReference = context.Project.GetDataReferencesByType(setupContainer, "VistaTFSetup")[0];
            }

            // Move the setup data from the TurboSetup to VistaTF
            using (context.ContainerWriteLock(setupContainer))
            {
                // Each key and value read from the Turbo Setup is applied as a property of the new
                // setup object, and the write lock covers only this update.
                context.Project.SetProperties(vistaTFSetupReference, tfInputData);
            }

            // Pass out the Container Reference to the Throughflow to the Aerofoil Workgroup.
            using (context.ContainerReadLock(Container))
            {
                // Sets the command's return value to the new Setup cell's container reference so
                // the caller can keep working with the created system.
                tfSetupContainer.Set(setupContainer);
            }
        }
    }
}
