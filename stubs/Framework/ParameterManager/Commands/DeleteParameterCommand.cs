// Host stand-in: deleting a parameter.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Commands
{
    public static partial class DeleteParameterCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference parameter) { }
    }
}
