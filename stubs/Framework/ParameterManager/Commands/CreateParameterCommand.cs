// Host stand-in: makes a parameter of an entity property; the stand-in keeps no parameter registry, so there is none to give back.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Commands
{
    public static partial class CreateParameterCommand
    {
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference entity, string propertyName, object expression, bool isOutput, object usage, string displayText) { return null; }
    }
}
