// Host stand-in: the schematic queries that find a system's components and containers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    [Query("GetContainerForSystemComponent", Exposure = ExposureLevel.Public)]
    public partial class GetContainerForSystemComponentQuery : IQuery
    {
        [Parameter] public DataReference System;
        [Parameter] public string ComponentName;
        [Parameter(IsReturnValue = true)] public Output<DataContainerReference> Container;

        public void Execute(IQueryContext context)
        {
            var system = context.Project.Bind<SystemEntity>(System);
            var component = system.Components.Select(c => context.Project.TryBind<ComponentEntity>(c))
                .FirstOrDefault(c => c != null && (c.Name == ComponentName || c.DisplayText == ComponentName));
            Container.Set(component == null ? null : component.Container);
        }

        public static DataContainerReference InvokeAndWait(IQueryContext context, DataReference System, string ComponentName)
        {
            var query = new GetContainerForSystemComponentQuery { System = System, ComponentName = ComponentName };
            context.InvokeAsync(query).Wait();
            return query.Container.Get();
        }
    }

    [Query("GetComponentsForContainer", Exposure = ExposureLevel.Public)]
    public partial class GetComponentsForContainerQuery : IQuery
    {
        [Parameter] public DataContainerReference Container;
        [Parameter(IsOptional = true)] public bool IncludeUserDataShares;
        [Parameter(IsReturnValue = true)] public Output<List<DataReference>> Components;

        public void Execute(IQueryContext context)
        {
            var schematic = context.Project.GetStaticContainer(Melmedex.ProjectSchematic.Commands.CreateSchematicCommand.StaticID);
            Components.Set(context.Project.GetDataReferencesByType(schematic, "Component")
                .Where(c => context.Project.Bind<ComponentEntity>(c).Container == Container).ToList());
        }

        public static System.Collections.ObjectModel.ReadOnlyCollection<DataReference> InvokeAndWait(IQueryContext context, DataContainerReference Container, bool IncludeUserDataShares = false)
        {
            var query = new GetComponentsForContainerQuery { Container = Container, IncludeUserDataShares = IncludeUserDataShares };
            context.InvokeAsync(query).Wait();
            return query.Components.Get().AsReadOnly();
        }

        public static System.Collections.ObjectModel.ReadOnlyCollection<DataReference> InvokeAndWait(DataContainerReference Container, bool IncludeUserDataShares = false)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, Container, IncludeUserDataShares);
        }
    }
}
