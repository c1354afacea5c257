// Host stand-in: removing the link of a parameter to an entity property.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    public static partial class DisassociateParameterCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference parameter, DataReference entity, string propertyName)
        {
            var p = context.Project.TryBind<ParameterEntity>(parameter);
            if (p != null && p.Entity == entity && p.EntityProperty == propertyName) p.Entity = null;
        }
    }
}
