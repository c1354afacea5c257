// Host stand-in: the system a component belongs to.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    [Query("GetSystemForComponent", Exposure = ExposureLevel.Public)]
    public partial class GetSystemForComponentQuery : IQuery
    {
        [Parameter] public DataReference Component;
        [Parameter(IsReturnValue = true)] public Output<DataReference> System;

        public void Execute(IQueryContext context)
        {
            var component = Component == null ? null : context.Project.TryBind<ComponentEntity>(Component);
            System.Set(component == null ? null : component.System);
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataReference Component)
        {
            var query = new GetSystemForComponentQuery { Component = Component, System = new Output<DataReference>() };
            context.InvokeAsync(query).Wait();
            return query.System.Get();
        }
    }
}
