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
    /// This command class creates a new TurboGrid (Turbo Mesh) system fed by a Blade Design cell.
    /// </para>
    /// </summary>
    [Command("CreateNewBladeMesh", Namespace = "Turbo")]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Geometry", "CreateNewBladeMesh")]
    public partial class CreateNewBladeMeshCommand : ICommand
    {
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var cmd = new CreateNewBladeMeshCommand(); cmd.Container = Container;
            context.InvokeAsync(cmd).Wait();
        }

        /// <summary>
        /// Container representing the Blade Design cell.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            var before = context.Project.GetContainers();
            DataReference template = FoundationAddin.GetSystemTemplateByName(context, "TurboGrid");
            CreateSystemFromTemplateCommand.InvokeAndWait(context, template, "TurboGrid");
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
                throw new ApplicationException("Error creating blade mesh. No cell was created from the TurboGrid template");

            // The new mesh takes the blade design as its upstream source.
            DataReference geometryComponent = GetComponentsForContainerQuery.InvokeAndWait(context, Container, false)[0];
            DataReference meshComponent = GetComponentsForContainerQuery.InvokeAndWait(context, meshContainer, false)[0];
            AddSourceToComponentCommand.InvokeAndWait(context, geometryComponent, meshComponent);
        }
    }
}
