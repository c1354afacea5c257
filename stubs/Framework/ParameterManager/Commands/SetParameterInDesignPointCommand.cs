// Host stand-in: sets a parameter's expression in one design point.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    [Command("SetParameterInDesignPoint")]
    public partial class SetParameterInDesignPointCommand : ICommand
    {
        [Parameter] public DataReference DesignPoint;
        [Parameter] public DataReference Parameter;
        [Parameter] public string Expression;

        public void Execute(IFullContext context)
        {
            var dp = (DesignPointEntity)context.Project.Bind(DesignPoint);
            dp.Values[Parameter.Name] = Expression;
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference DesignPoint, DataReference Parameter, string Expression)
        {
            context.InvokeAsync(new SetParameterInDesignPointCommand { DesignPoint = DesignPoint, Parameter = Parameter, Expression = Expression }).Wait();
        }
    }
}
