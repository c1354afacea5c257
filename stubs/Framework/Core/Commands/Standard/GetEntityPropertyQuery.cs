// Host stand-in: reads a property of a data object by name.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Commands.Standard
{
    [Query("GetEntityProperty", Exposure = ExposureLevel.Public)]
    public partial class GetEntityPropertyQuery : IQuery
    {
        [Parameter] public DataReference Entity;
        [Parameter] public string PropertyName;
        [Parameter(IsReturnValue = true)] public Output<object> Value;
        public void Execute(IQueryContext context) { Value.Set(context.Project.GetProperty(Entity, PropertyName)); }
        public static object InvokeAndWait(IQueryContext context, DataReference Entity, string PropertyName)
        {
            var q = new GetEntityPropertyQuery { Entity = Entity, PropertyName = PropertyName };
            context.InvokeAsync(q).Wait();
            return q.Value.Get();
        }
    }
}
