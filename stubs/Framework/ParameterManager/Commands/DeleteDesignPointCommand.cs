// Host stand-in: removes a design point from the project's parameter set.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    [Command("DeleteDesignPoint")]
    public partial class DeleteDesignPointCommand : ICommand
    {
        [Parameter] public DataReference DesignPoint;

        public void Execute(IFullContext context)
        {
            ParameterEntity.Parameters(context.Project).DeleteDataObject(DesignPoint);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference DesignPoint)
        {
            context.InvokeAsync(new DeleteDesignPointCommand { DesignPoint = DesignPoint }).Wait();
        }
    }
}
