// Host stand-in: the state of a system component, as GetComponentState reports it.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Queries
{
    [Query("GetSystemComponentState", Exposure = ExposureLevel.Public)]
    public partial class GetSystemComponentStateQuery : IQuery
    {
        [Parameter] public DataReference Component;
        [Parameter(IsReturnValue = true)] public Output<ComponentState> State;
        public void Execute(IQueryContext context) { State.Set(GetComponentStateQuery.InvokeAndWait(context, Component)); }
        public static ComponentState InvokeAndWait(IQueryContext context, DataReference Component)
        {
            var q = new GetSystemComponentStateQuery { Component = Component };
            context.InvokeAsync(q).Wait();
            return q.State.Get();
        }
        public static ComponentState InvokeAndWait(DataReference Component) { return InvokeAndWait(CurrentContext.AsQueryContext, Component); }
    }
}
