// Host stand-in: reads all properties of a data object.
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Utilities.Collections;

namespace Melmedex.Core.Commands.Standard
{
    public static class GetEntityPropertiesInvoker
    {
        public static ReadOnlyDictionary<string, object> InvokeAndWait(IQueryContext context, DataReference entity)
        {
            var values = new Dictionary<string, object>();
            var bound = context.Project.TryBind(entity) as Melmedex.Core.DataModel.DataObjects.DataObject;
            if (bound != null) foreach (var m in bound.GetSpecMembers()) values[m.Name] = CommandManager.GetValue(m, bound);
            return new ReadOnlyDictionary<string, object>(values);
        }
    }
}
