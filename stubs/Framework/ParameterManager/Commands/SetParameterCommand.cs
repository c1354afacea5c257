// Host stand-in: the command setting a parameter's expression.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    [Command("SetParameter", Exposure = ExposureLevel.Public)]
    public partial class SetParameterCommand : ICommand
    {
        [Parameter] public DataReference Parameter;
        [Parameter] public string Expression;

        public void Execute(IFullContext context)
        {
            var parameter = context.Project.Bind<ParameterEntity>(Parameter);
            parameter.Expression = Expression;
            parameter.ExpressionType = ExpressionType.Expression;
            // the parameter's own expression is its value in every design point that sets none
            HostEvents.Publish("DesignPointsOutdatedNonParametrically", "DesignPoint", "ParameterContainer", "ActiveDesignPointOnly", false, "AffectedParameters", new List<DataReference> { Parameter });
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Parameter, string Expression)
        {
            context.InvokeAsync(new SetParameterCommand { Parameter = Parameter, Expression = Expression }).Wait();
        }
    }
}
