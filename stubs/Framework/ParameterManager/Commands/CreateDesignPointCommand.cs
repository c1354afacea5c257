// Host stand-in: the command adding a design point, its values copied from the base design point.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.ParameterManager.Data;
using Melmedex.ParameterManager.Queries;

namespace Melmedex.ParameterManager.Commands
{
    [Command("CreateDesignPoint", Exposure = ExposureLevel.Public)]
    public partial class CreateDesignPointCommand : ICommand
    {
        [Parameter(IsOptional = true)] public string Name;
        [Parameter(IsOptional = true)] public bool Exported;
        [Parameter(IsOptional = true)] public bool Retained;
        [Parameter(IsReturnValue = true)] public Output<DataReference> DesignPoint;

        public void Execute(IFullContext context)
        {
            var source = context.Project.Bind<DesignPointEntity>(GetBaseDesignPointQuery.InvokeAndWait(context));
            var designPoint = new DesignPointEntity(Name ?? "DP", ParameterEntity.Parameters(context.Project)) { Values = new Dictionary<string, string>(source.Values) };
            DesignPoint.Set(designPoint.GetDataReference());
        }

        public static DataReference InvokeAndWait(IProtectedContext context, bool Exported, bool Retained)
        {
            var command = new CreateDesignPointCommand { Exported = Exported, Retained = Retained, DesignPoint = new Output<DataReference>() };
            context.InvokeAsync(command).Wait();
            return command.DesignPoint.Get();
        }

        public static DataReference InvokeAndWait(bool Exported, bool Retained) { return InvokeAndWait(CurrentContext.AsCommandContext, Exported, Retained); }
    }
}
