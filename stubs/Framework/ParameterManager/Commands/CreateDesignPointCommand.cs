// Host stand-in: adds a design point (DP1, DP2, ...) to the project's parameter set.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    [Command("CreateDesignPoint")]
    public partial class CreateDesignPointCommand : ICommand
    {
        [Parameter(IsOptional = true)] public bool Exported;
        [Parameter(IsOptional = true)] public bool Retained;
        [Parameter(IsReturnValue = true)] public Output<DataReference> CreatedDesignPoint;

        public void Execute(IFullContext context)
        {
            var parameters = ParameterEntity.Parameters(context.Project);
            int n = parameters.GetDataObjectsByType<DesignPointEntity>().Count;
            while (parameters.GetDataObjectsByType<DesignPointEntity>().Any(d => d.Name == "DP" + n)) n++;
            var dp = new DesignPointEntity("DP" + n, parameters);
            CreatedDesignPoint.Set(dp.GetDataReference());
        }

        public static DataReference InvokeAndWait(IProtectedContext context, bool Exported, bool Retained)
        {
            var command = new CreateDesignPointCommand { Exported = Exported, Retained = Retained, CreatedDesignPoint = new Output<DataReference>() };
            context.InvokeAsync(command).Wait();
            return command.CreatedDesignPoint.Get();
        }

        public static DataReference InvokeAndWait(bool Exported, bool Retained) { return InvokeAndWait(CurrentContext.AsCommandContext, Exported, Retained); }
    }
}
