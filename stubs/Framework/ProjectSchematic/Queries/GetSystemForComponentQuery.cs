// Host stand-in: the system a component of the schematic belongs to.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    public static partial class GetSystemForComponentQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, DataReference component)
        {
            var entity = component == null ? null : context.Project.TryBind<ComponentEntity>(component);
            return entity == null ? null : entity.System;
        }
    }
}
