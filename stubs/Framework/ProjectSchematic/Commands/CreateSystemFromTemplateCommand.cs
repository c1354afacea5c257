// Host stand-in: creates a system from a system template given by its reference (as the add-ins
// find templates by name), through the CreateSystemFromTemplate command.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    public static partial class CreateSystemFromTemplateCommand
    {
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference template, string name)
        {
            var command = new CreateSystemFromTemplate { TemplateName = template.Name, Name = name, System = new Output<DataReference>() };
            context.InvokeAsync(command).Wait();
            return command.System.Get();
        }
    }
}
