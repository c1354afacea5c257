// Host stand-in: adds a parameter (P1, P2, ...) with its expression to the project's parameter set.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    public static partial class CreateParameterCommand
    {
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference entity, string propertyName, string name, bool isOutput, string expression, string displayText)
        {
            var parameters = ParameterEntity.Parameters(context.Project);
            int n = parameters.GetDataObjectsByType<ParameterEntity>().Count + 1;
            while (parameters.GetDataObjectsByType<ParameterEntity>().Any(p => p.Name == "P" + n)) n++;
            var parameter = new ParameterEntity(name ?? "P" + n, parameters)
            {
                Expression = expression,
                DisplayText = displayText ?? name ?? "P" + n,
                Usage = isOutput ? ParameterUsage.Output : ParameterUsage.Input
            };
            return parameter.GetDataReference();
        }
    }
}
