// Host stand-in: members part 005 calls.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    public partial class CreateDesignPointCommand
    {
        [Parameter(IsOptional = true)] public bool Exported;
        [Parameter(IsOptional = true)] public bool Retained;

        /// <summary>Adds a design point named DP1, DP2, ... and returns it.</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, bool Exported, bool Retained)
        {
            var parameters = ParameterEntity.Parameters(context.Project);
            int n = parameters.GetDataObjectsByType<DesignPointEntity>().Count;
            while (parameters.GetDataObjectsByType<DesignPointEntity>().Any(d => d.Name == "DP" + n)) n++;
            var command = new CreateDesignPointCommand { Name = "DP" + n, Exported = Exported, Retained = Retained, DesignPoint = new Output<DataReference>() };
            context.InvokeAsync(command).Wait();
            return command.DesignPoint.Get();
        }

        public static DataReference InvokeAndWait(bool Exported, bool Retained) { return InvokeAndWait(CurrentContext.AsCommandContext, Exported, Retained); }
    }
}
