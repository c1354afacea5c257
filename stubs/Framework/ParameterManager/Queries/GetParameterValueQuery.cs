// Host stand-in: the value of a parameter's expression: a quantity when it carries a unit ("5 [m]"),
// else a number, else the text.
using System.Globalization;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    public static partial class GetParameterValueQuery
    {
        public static object InvokeAndWait(IQueryContext context, DataReference parameter)
        {
            string expression = ((ParameterEntity)context.Project.Bind(parameter)).Expression ?? "";
            double number;
            if (expression.Contains("[")) return new Quantity(expression);
            return double.TryParse(expression, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? (object)number : expression;
        }
    }
}
