// Host stand-in: the parameter-manager query GetParameterValueForDesignPointQuery.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    [Query("GetParameterValueForDesignPoint", Exposure = ExposureLevel.Public)]
    public partial class GetParameterValueForDesignPointQuery : IQuery
    {
        [Parameter] public DataReference DesignPoint;
        [Parameter] public DataReference Parameter;
        [Parameter(IsReturnValue = true)] public Output<object> Result;

        public void Execute(IQueryContext context)
        {
            var parameters = ParameterEntity.Parameters(context.Project);
            var values = context.Project.Bind<DesignPointEntity>(DesignPoint).Values;
            var current = context.Project.Bind<DesignPointEntity>(GetBaseDesignPointQuery.InvokeAndWait(context)).Values;
            // The design point's value, else the current one (of a parameter made after the design point), else the
            // parameter's own expression; an expression naming another parameter (as "P3") takes that one's value.
            string name = Parameter.Name, text = null;
            for (int depth = 0; depth < 16 && name != null; depth++)
            {
                var parameter = parameters.GetDataObjectsByType<ParameterEntity>().FirstOrDefault(p => p.Name == name);
                if (!values.TryGetValue(name, out text) && !current.TryGetValue(name, out text)) text = parameter == null ? null : parameter.Expression;
                name = text != null && parameters.GetDataObjectsByType<ParameterEntity>().Any(p => p.Name == text.Trim()) ? text.Trim() : null;
            }
            if (text == null)
                throw new CommandFailedException("The design point " + DesignPoint.Name + " has no value for " + Parameter.Name + ".");
            var quantity = new Quantity(text);
            var entity = parameters.GetDataObjectsByType<ParameterEntity>().FirstOrDefault(p => p.Name == Parameter.Name);
            Result.Set(quantity.HasUnit || (entity != null && entity.QuantityName != null) ? (object)quantity : quantity.Value);
        }

        public static object InvokeAndWait(IQueryContext context, DataReference DesignPoint, DataReference Parameter)
        {
            var query = new GetParameterValueForDesignPointQuery { DesignPoint = DesignPoint, Parameter = Parameter };
            context.InvokeAsync(query).Wait();
            return query.Result.Get();
        }
    }
}
