using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.TurboSystem.TSBase.Data;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>
    /// Shows the performance-map results that ReadPerformanceMapResults stored on a Turbo Setup:
    /// the Turbo Setup editor opens on them.
    /// </summary>
    [Command("DisplayTurboSetupResults", Namespace = "Turbo")]
    public partial class DisplayTurboSetupResultsCommand : ICommand
    {
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, List<DataReference> TFFsystems)
        {
            var cmd = new DisplayTurboSetupResultsCommand(); cmd.Container = Container; cmd.TFFsystems = TFFsystems;
            context.InvokeAsync(cmd).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, List<DataReference> TFFsystems)
        {
            var cmd = new DisplayTurboSetupResultsCommand(); cmd.Container = Container; cmd.TFFsystems = TFFsystems;
            context.InvokeAsync(progressMonitor, cmd).Wait();
        }

        /// <summary>
        /// Container representing the Turbo Setup cell.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The Turbo Fluid Flow systems the results were read from.
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public List<DataReference> TFFsystems;

        public void Execute(IFullContext context)
        {
            EditCommandHelper.First<TurboSetup>(context, Container).Edit(context);
        }
    }
}
