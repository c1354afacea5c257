// Host stand-in: whether a parameter drives an entity property.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ParameterManager.Queries
{
    [Query("IsEntityPropertyParameterized", Exposure = ExposureLevel.Public)]
    public partial class IsEntityPropertyParameterizedQuery : IQuery
    {
        [Parameter] public DataReference Entity;
        [Parameter] public string PropertyName;
        [Parameter(IsReturnValue = true)] public Output<bool> IsParameterized;
        public void Execute(IQueryContext context) { IsParameterized.Set(GetParametersForEntityPropertyQuery.InvokeAndWait(context, Entity, PropertyName).Count > 0); }
        public static bool InvokeAndWait(IQueryContext context, DataReference Entity, string PropertyName)
        {
            var q = new IsEntityPropertyParameterizedQuery { Entity = Entity, PropertyName = PropertyName };
            context.InvokeAsync(q).Wait();
            return q.IsParameterized.Get();
        }
    }
}
