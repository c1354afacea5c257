// Host stand-in: copies the parameters of a container's entities onto its duplicate; the stand-in keeps no parameter registry.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ParameterManager.Commands
{
    public static partial class DuplicateParametersForContainerCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference source, DataContainerReference target) { }
    }
}
