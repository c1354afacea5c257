// Host stand-in: the command setting parameter values (number or quantity text) in a design point.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    [Command("SetParametersInDesignPoint", Exposure = ExposureLevel.Public)]
    public partial class SetParametersInDesignPointCommand : ICommand
    {
        [Parameter] public DataReference DesignPoint;
        [Parameter] public Dictionary<DataReference, string> Values;

        public void Execute(IFullContext context)
        {
            var designPoint = context.Project.Bind<DesignPointEntity>(DesignPoint);
            foreach (var value in Values) designPoint.Values[value.Key.Name] = value.Value;
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference DesignPoint, Dictionary<DataReference, string> Values)
        {
            context.InvokeAsync(new SetParametersInDesignPointCommand { DesignPoint = DesignPoint, Values = Values }).Wait();
        }
    }
}
