// Host stand-in: the project's unit system entity (SI, kept in the project's "UnitSystems" container).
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
        public void Execute(IQueryContext context)
        {
            var units = context.Project.GetStaticContainer("UnitSystems");
            var entity = context.Project.GetDataReferencesByType(units, "UnitSystem").FirstOrDefault();
            if (entity == null)
            {
                var container = (Melmedex.Core.DataModel.DataObjects.DataObjectContainer)context.Project.GetContainerObject(units, (object)"UnitSystems");
                entity = new Melmedex.Units.DataModel.UnitSystemEntity("SI", container).GetDataReference();
            }
            UnitSystem.Set(entity);
        }
        public static DataReference InvokeAndWait(IQueryContext context)
        {
            var q = new GetProjectUnitSystemQuery {  };
            context.InvokeAsync(q).Wait();
            return q.UnitSystem.Get();
        }
    }
}
