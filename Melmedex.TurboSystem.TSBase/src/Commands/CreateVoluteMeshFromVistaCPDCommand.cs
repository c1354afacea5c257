using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.CFX.Foundation;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>
    /// <para>
    /// This command class creates a new Mesh system for the volute, fed by a Vista CPD cell.
    /// </para>
    /// </summary>
    [Command("CreateVoluteMeshFromVistaCPD", Namespace = "Turbo")]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCPD", "CreateVoluteMesh")]
    public partial class CreateVoluteMeshFromVistaCPDCommand : ICommand
    {
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var cmd = new CreateVoluteMeshFromVistaCPDCommand(); cmd.Container = Container;
            context.InvokeAsync(cmd).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var cmd = new CreateVoluteMeshFromVistaCPDCommand(); cmd.Container = Container;
            context.InvokeAsync(progressMonitor, cmd).Wait();
        }

        /// <summary>
        /// Container representing the Vista CPD cell.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            var before = context.Project.GetContainers();
            DataReference template = FoundationAddin.GetSystemTemplateByName(context, "Mesh");
            CreateSystemFromTemplateCommand.InvokeAndWait(context, template, "Mesh");
            DataContainerReference meshContainer = null;
            foreach (DataContainerReference created in context.Project.GetContainers())
            {
                if (!before.Contains(created))
                {
                    meshContainer = created;
                    break;
                }
            }
            if (meshContainer == null)
                throw new ApplicationException("Error creating volute mesh. No cell was created from the Mesh template");

            // The new mesh takes the pump design (its volute sections) as its upstream source.
            DataReference pumpComponent = GetComponentsForContainerQuery.InvokeAndWait(context, Container, false)[0];
            DataReference meshComponent = GetComponentsForContainerQuery.InvokeAndWait(context, meshContainer, false)[0];
            AddSourceToComponentCommand.InvokeAndWait(context, pumpComponent, meshComponent);
        }
    }
}
