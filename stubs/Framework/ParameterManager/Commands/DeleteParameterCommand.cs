// Host stand-in: deleting a parameter from the project's parameter set.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    public static partial class DeleteParameterCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference parameter) { ParameterEntity.Parameters(context.Project).DeleteDataObject(parameter); }
    }
}
