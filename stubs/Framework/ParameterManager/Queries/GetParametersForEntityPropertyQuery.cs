// Host stand-in: the parameters published from an entity property; none are kept by the stand-in.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Queries
{
    public static partial class GetParametersForEntityPropertyQuery
    {
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataReference entity, string propertyName) { return new DataReferenceSet(); }
    }
}
