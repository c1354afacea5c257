// Host stand-in: the project's unit system entity (none: values stay in the units they are given in).
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Units.Queries
{
    [Query("GetProjectUnitSystem", Exposure = ExposureLevel.Public)]
    public partial class GetProjectUnitSystemQuery : IQuery
    {

        [Parameter(IsReturnValue = true)] public Output<DataReference> UnitSystem;
        public void Execute(IQueryContext context) { UnitSystem.Set(null); }
        public static DataReference InvokeAndWait(IQueryContext context)
        {
            var q = new GetProjectUnitSystemQuery {  };
            context.InvokeAsync(q).Wait();
            return q.UnitSystem.Get();
        }
    }
}
