// Host stand-in: whether a parameter drives an entity property (the stand-in keeps no associations).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Queries
{
    public static partial class IsEntityPropertyParameterizedQuery
    {
        public static bool InvokeAndWait(IQueryContext context, DataReference entity, string propertyName)
        {
            return GetParametersForEntityPropertyQuery.InvokeAndWait(context, entity, propertyName).Count > 0;
        }
    }
}
