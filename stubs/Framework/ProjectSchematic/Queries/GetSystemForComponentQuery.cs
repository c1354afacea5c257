// Host stand-in: the system a schematic component belongs to.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Queries
{
    [Query("GetSystemForComponent", Exposure = ExposureLevel.Public)]
    public partial class GetSystemForComponentQuery : IQuery
    {
        [Parameter] public DataReference Component;
        [Parameter(IsReturnValue = true)] public Output<DataReference> System;
        public void Execute(IQueryContext context) { var component = Component == null ? null : context.Project.TryBind<Melmedex.ProjectSchematic.Data.ComponentEntity>(Component); System.Set(component == null ? null : component.System); }
        public static DataReference InvokeAndWait(IQueryContext context, DataReference Component)
        {
            var q = new GetSystemForComponentQuery { Component = Component };
            context.InvokeAsync(q).Wait();
            return q.System.Get();
        }
    }
}
