// Host stand-in: creates a system from a template record reference (by the template name it names).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    public static class CreateSystemCommand
    {
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference template, string systemName)
        {
            var command = new CreateSystemFromTemplate { TemplateName = template == null ? null : template.Name, Name = systemName, System = new Output<DataReference>() };
            context.InvokeAsync(command).Wait();
            return command.System.Get();
        }
    }
}
