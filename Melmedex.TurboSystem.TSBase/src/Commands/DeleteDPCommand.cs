using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>
    /// Deletes a design point through the Parameter Manager.
    /// </summary>
    [Command("DeleteDP", Namespace = "Turbo")]
    public partial class DeleteDPCommand : ICommand
    {
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference DesignPoint)
        {
            var cmd = new DeleteDPCommand(); cmd.DesignPoint = DesignPoint;
            context.InvokeAsync(cmd).Wait();
        }

        /// <summary>
        /// The design point to delete.
        /// </summary>
        [Parameter]
        public DataReference DesignPoint;

        public void Execute(IFullContext context)
        {
            Melmedex.ParameterManager.Commands.DeleteDesignPointCommand.InvokeAndWait(context, DesignPoint);
        }
    }
}
