/*
 * Turns the TurboSetup object in the given container into a new Turbomachinery Fluid Flow system
 * on the project schematic. It rejects non-Windows platforms, then reads the setup's two CCL
 * strings under a read lock. Next it builds the system from the "TurboFluidFlow" template and
 * looks up its Turbo Mesh, Setup, Solution and Results containers. It sets mesh and report
 * properties, passes each CCL string to its cell through CFX.SetInitCCL, and returns the new
 * system through the output parameter.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.CFX.Foundation;
using Melmedex.Core.Locale;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    [Command("CreateTurboflowFromTurboSetup", Namespace = "Turbo", Exposure = ExposureLevel.Internal)]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup", "CreateTurboflow")]
    public partial class CreateTurboflowFromTurboSetupCommand : ICommand
    {
        /// <summary>
        /// Container that holds the TurboSetup; the platform failure is also reported against it.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Receives the created system reference, assigned only after every later step has
        /// succeeded.
        /// </summary>
        [Parameter(Default = null, IsReturnValue = true)]
        public Output<DataReference> turboFlowRef;

        public void Execute(IFullContext context)
        { 
            // Exact string comparison: any platform value other than "Win32" or "Win64" fails here
            // before any project data is read.
            if ((ApplicationConfiguration.DefaultConfiguration.Platform != "Win32") &&
                (ApplicationConfiguration.DefaultConfiguration.Platform != "Win64"))
            {
                var exception = new UserReadableFailureException(Message.Format("This command is only available on Windows platforms."));
                exception.SetDataContainerReference(Container);
                throw exception;
            }

            // Get the CCL files from the TurboSetup - these cannot be captured and returned by the InvokeAsync task
            TurboSetup setup = null;
            string tgCCLStr = null;
            string cfxCCLStr = null;
            using (context.ContainerReadLock(Container))
            {
                // Keeps the first TurboSetup found in the container; any later TurboSetup objects
                // are ignored.
                foreach (DataObject dataObject in ((DataObjectContainer)context.Project.GetContainerObject(Container, TSBaseAddin.ContainerKey)).GetAllDataObjects())
                {
                    if (dataObject is TurboSetup)
                    {
                        setup = dataObject as TurboSetup;
                        break;
                    }
                }

                // Both strings are read while the read lock is still held, so they come from the
                // same state of the container.
                tgCCLStr = setup.tgCCL();
                cfxCCLStr = setup.cfxCCL();
            }

            // Create a Turbomachinery Fluid Flow system on the project schematic
            DataReference template = FoundationAddin.GetSystemTemplateByName(context, "TurboFluidFlow");
            // A missing template stops the command before anything is added to the schematic.
            if (template == null)
                throw new ApplicationException(Message.Format("Error creating turbomachinery fluid flow system. Unable to find the Turbomachinery Fluid Flow template"));

            DataReference turboFlowSystemRef = CreateSystemFromTemplateCommand.InvokeAndWait(context, template, "TFF"); //TFF is use to make the system akin to out built in template, Turbomachinery Fuid Flow
            if (turboFlowSystemRef == null)
                throw new ApplicationException(Message.Format("Error creating turbomachinery fluid flow system. No 'Turbomachinery Fluid Flow' system found when creating template"));

            // Get associated containers
            DataContainerReference turbomeshRef = GetContainerForSystemComponentQuery.InvokeAndWait(context, turboFlowSystemRef, "Turbo Mesh");
            DataContainerReference setupRef = GetContainerForSystemComponentQuery.InvokeAndWait(context, turboFlowSystemRef, "Setup");
            DataContainerReference solutionRef = GetContainerForSystemComponentQuery.InvokeAndWait(context, turboFlowSystemRef, "Solution");
            DataContainerReference resultsRef = GetContainerForSystemComponentQuery.InvokeAndWait(context, turboFlowSystemRef, "Results");
            // These checks run after the system has been created, so a missing cell throws while
            // the new system stays on the schematic; this code does not remove it.
            if (turbomeshRef == null)
                throw new ApplicationException(Message.Format("Error creating turbomachinery fluid flow system. No 'Turbo Mesh' cell found when creating template"));
            if (setupRef == null)
                throw new ApplicationException(Message.Format("Error creating turbomachinery fluid flow system. No 'Setup' cell found when creating template"));
            if (solutionRef == null)
                throw new ApplicationException(Message.Format("Error creating turbomachinery fluid flow system. No 'Solution' cell found when creating template"));
            if (resultsRef == null)
                throw new ApplicationException(Message.Format("Error creating turbomachinery fluid flow system. No 'Results' cell found when creating template"));

            // Set the required data
            ArgumentDictionary arguments = new ArgumentDictionary();
            DataReference turbomeshDataObject;
            using (context.ContainerWriteLock(turbomeshRef))
            {
                // Uses the first data reference in the mesh container as the mesh object.
                turbomeshDataObject = context.Project.GetAllDataReferences(turbomeshRef)[0];
                context.Project.SetProperty(turbomeshDataObject, "IgnoreBladeNamesInINF", true);
                // The selected blade row number becomes the mesh name prefix; for example, 2 gives
                // "Row2".
                int index = (int)context.Project.GetProperty(turbomeshDataObject, "SelectedBladerowNum");
                context.Project.SetProperty(turbomeshDataObject, "MeshNamePrefix", "Row" + index);
            }
            // The same dictionary is reused for both CFX.SetInitCCL calls, so it is cleared before
            // each one to hold only that call's container and CCL string.
            arguments.Clear();
            arguments.Add("Container", turbomeshRef);
            arguments.Add("Command", tgCCLStr);
            // Waiting here makes the mesh CCL finish before the setup CCL is sent, and any failure
            // surfaces at this point.
            context.InvokeWithValidArgs("CFX.SetInitCCL", arguments).Wait();

            arguments.Clear();
            arguments.Add("Container", setupRef);
            arguments.Add("Command", cfxCCLStr);
            context.InvokeWithValidArgs("CFX.SetInitCCL", arguments).Wait();

            DataReference resultsDataObject;
            using (context.ContainerWriteLock(resultsRef))
            {
                // As with the mesh, the first data reference in the Results container is the
                // object configured.
                resultsDataObject = context.Project.GetAllDataReferences(resultsRef)[0];
                context.Project.SetProperty(resultsDataObject, "ClearState", true);
                context.Project.SetProperty(resultsDataObject, "LoadReport", 4);
                context.Project.SetProperty(resultsDataObject, "GenerateReport", true);
                // The report is named after the new system, so each created system gets its own
                // report name.
                context.Project.SetProperty(resultsDataObject, "ReportName", turboFlowSystemRef.Name);
            }

            // Hands the caller the system reference, not any of its cell containers.
            turboFlowRef.Set(turboFlowSystemRef);
        }
    }
}
