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
            string text;
            if (!context.Project.Bind<DesignPointEntity>(DesignPoint).Values.TryGetValue(Parameter.Name, out text))
                throw new CommandFailedException("The design point " + DesignPoint.Name + " has no value for " + Parameter.Name + ".");
            var quantity = new Quantity(text);
            Result.Set(quantity.HasUnit ? (object)quantity : quantity.Value);
        }

        public static object InvokeAndWait(IQueryContext context, DataReference DesignPoint, DataReference Parameter)
        {
            var query = new GetParameterValueForDesignPointQuery { DesignPoint = DesignPoint, Parameter = Parameter };
            context.InvokeAsync(query).Wait();
            return query.Result.Get();
        }
    }
}
