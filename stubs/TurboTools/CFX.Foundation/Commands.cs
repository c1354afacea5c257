// Stand-in for the outside CFX Foundation library: the command that makes a new system for a file being imported.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.CFX.Foundation.Commands
{
    public static class CreateSystemForImportCommand
    {
        /// <summary>Creates a system from the system template named and gives back its component made from the
        /// component template named; null when no such system template is registered.</summary>
        public static DataReference InvokeAndWait(IFullContext context, string systemTemplateName, string systemName, string componentTemplateName)
        {
            if (!Melmedex.Framework.HostApplication.Current.TemplateRepository.SystemTemplates.Contains(systemTemplateName)) return null;
            var command = new Melmedex.ProjectSchematic.Commands.CreateSystemFromTemplate { TemplateName = systemTemplateName, Name = systemName, System = new Output<DataReference>() };
            context.InvokeAsync(command).Wait();
            return context.Project.Bind<SystemEntity>(command.System.Get()).Components
                .FirstOrDefault(c => context.Project.Bind<ComponentEntity>(c).TemplateName == componentTemplateName);
        }
    }
}
