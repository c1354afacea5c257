// Host stand-in: makes an entity property a parameter (parameters are not kept in the stand-in).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Commands
{
    public static class CreateParameterCommand
    {
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference entity, string propertyName, object expression, bool isOutput, object unit, string displayText) { return null; }
    }
}
