// Host stand-in: ties a parameter to an entity property (the stand-in keeps no associations).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Commands
{
    public static partial class AssociateParameterCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference parameter, DataReference entity, string propertyName) { }
    }
}
