// Host stand-in: the component that owns a container.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Queries
{
    [Query("GetMasterComponentForContainer", Exposure = ExposureLevel.Public)]
    public partial class GetMasterComponentForContainerQuery : IQuery
    {
        [Parameter] public DataContainerReference Container;
        [Parameter(IsReturnValue = true)] public Output<DataReference> Component;
        public void Execute(IQueryContext context) { Component.Set(GetComponentsForContainerQuery.InvokeAndWait(context, Container).FirstOrDefault()); }
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var q = new GetMasterComponentForContainerQuery { Container = Container };
            context.InvokeAsync(q).Wait();
            return q.Component.Get();
        }
    }
}
