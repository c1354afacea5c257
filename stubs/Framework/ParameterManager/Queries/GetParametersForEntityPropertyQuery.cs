// Host stand-in: the parameters bound to a property of an entity (none in the stand-in).
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ParameterManager.Queries
{
    [Query("GetParametersForEntityProperty", Exposure = ExposureLevel.Public)]
    public partial class GetParametersForEntityPropertyQuery : IQuery
    {
        [Parameter] public DataReference Entity;
        [Parameter] public string PropertyName;
        [Parameter(IsReturnValue = true)] public Output<DataReferenceSet> Parameters;
        public void Execute(IQueryContext context) { Parameters.Set(new DataReferenceSet()); }
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataReference Entity, string PropertyName)
        {
            var q = new GetParametersForEntityPropertyQuery { Entity = Entity, PropertyName = PropertyName };
            context.InvokeAsync(q).Wait();
            return q.Parameters.Get();
        }
    }
}
