using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.Data;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melmedex.TurboSystem.TSBase.Data;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>
    /// <para>
    /// This command class creates a new Turbo Setup system from a Vista blade design cell.
    /// The design's operating data is written as a Turbo Setup case and read into the new Setup cell.
    /// </para>
    /// </summary>
    [Command("CreateTurboSetupFromVistaTools", Namespace = "Turbo", Exposure = ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD", "CreateTurboSetup")]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD", "CreateTurboSetup")]
    public partial class CreateTurboSetupFromVistaToolsCommand : ICommand
    {
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataContainerReference InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var cmd = new CreateTurboSetupFromVistaToolsCommand(); cmd.Container = Container; cmd.SetupContainer = new Output<DataContainerReference>();
            context.InvokeAsync(cmd).Wait();
            return cmd.SetupContainer.Get();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataContainerReference InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var cmd = new CreateTurboSetupFromVistaToolsCommand(); cmd.Container = Container; cmd.SetupContainer = new Output<DataContainerReference>();
            context.InvokeAsync(progressMonitor, cmd).Wait();
            return cmd.SetupContainer.Get();
        }

        /// <summary>
        /// Container representing the Vista blade design cell.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The Setup cell of the new Turbo Setup system.
        /// </summary>
        [Parameter(IsReturnValue = true, Default = null)]
        public Output<DataContainerReference> SetupContainer;

        public void Execute(IFullContext context)
        {
            if (ApplicationConfiguration.DefaultConfiguration.Platform != "Win32" && ApplicationConfiguration.DefaultConfiguration.Platform != "Win64")
            {
                UserReadableFailureException ex = new UserReadableFailureException(Message.Format("This command is only available on Windows platforms."));
                ex.SetDataContainerReference(Container);
                throw ex;
            }

            // Only the compressor design writes a Turbo Setup case; other designs give an empty setup.
            VistaToolsDataObject design = EditCommandHelper.First<VistaToolsDataObject>(context, Container);
            string caseFile = null;
            if (design is VistaCCDBladeDesign)
            {
                using (context.ContainerReadLock(Container))
                {
                    caseFile = Path.Combine(context.Project.FileManager.GetActiveAddinDirectoryPath(design.GetSystemID(context), "TS"), "TurboSetup.tst");
                    ((VistaCCDBladeDesign)design).writeTurboSetupCase(caseFile);
                }
            }

            // The new Setup cell is found as the container the template adds.
            var before = context.Project.GetContainers();
            DataReference template = FoundationAddin.GetSystemTemplateByName(context, "TurboSetup");
            CreateSystemFromTemplateCommand.InvokeAndWait(context, template, "TurboSetup");
            DataContainerReference setupContainer = null;
            foreach (DataContainerReference created in context.Project.GetContainers())
            {
                if (!before.Contains(created))
                {
                    setupContainer = created;
                    break;
                }
            }
            if (setupContainer == null)
                throw new ApplicationException("Error creating Turbo Setup system. No cell was created from the TurboSetup template");

            if (caseFile != null)
                EditCommandHelper.First<TurboSetup>(context, setupContainer).ReadCase(context, caseFile);
            SetupContainer.Set(setupContainer);
        }
    }
}
