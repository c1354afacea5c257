// Host stand-in: creates a system from a template record reference.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    public static class CreateSystemFromTemplateCommand
    {
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference template, string systemName) { return CreateSystemCommand.InvokeAndWait(context, template, systemName); }
    }
}
