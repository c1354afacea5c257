// Host stand-in: the parameters published from an entity property.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    public static partial class GetParametersForEntityPropertyQuery
    {
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataReference entity, string propertyName)
        {
            return new DataReferenceSet(ParameterEntity.Parameters(context.Project).GetDataObjectsByType<ParameterEntity>()
                .Where(p => p.Entity == entity && p.EntityProperty == propertyName).Select(p => p.GetDataReference()));
        }
    }
}
