// Host stand-in: removing the link of a parameter to an entity property.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Commands
{
    public static partial class DisassociateParameterCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference parameter, DataReference entity, string propertyName) { }
    }
}
