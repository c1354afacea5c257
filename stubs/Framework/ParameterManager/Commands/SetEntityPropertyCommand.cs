// Host stand-in: setting an entity property as the parameter manager does.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Commands
{
    public static partial class SetEntityPropertyCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference entity, string propertyName, object value) { context.Project.SetProperty(entity, propertyName, value); }
    }
}
