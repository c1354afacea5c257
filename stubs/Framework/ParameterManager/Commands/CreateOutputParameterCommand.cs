// Host stand-in: publishing an entity property as an output parameter; the stand-in keeps no parameters.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Commands
{
    public static partial class CreateOutputParameterCommand
    {
        public static DataReference InvokeAndWait(IProtectedContext context, string displayText, DataReference entity, string propertyName) { return null; }
    }
}
