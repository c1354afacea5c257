// Host stand-in: refreshes a component by running its template's refresh command on its container.
using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    public static partial class RefreshComponentCommand
    {
        public static void InvokeAndWait(IFullContext context, DataReference component)
        {
            var entity = context.Project.Bind<ComponentEntity>(component);
            ComponentTemplateRecord template;
            if (!Melmedex.Framework.HostApplication.Current.TemplateRepository.ComponentTemplates.TryGetValue(entity.TemplateName ?? "", out template) || !(template.Get("RefreshCommand") is Type))
                return;
            var command = Activator.CreateInstance((Type)template.Get("RefreshCommand"), true);
            var container = CommandManager.GetParameters((Type)template.Get("RefreshCommand")).FirstOrDefault(p => p.Name == "Container");
            if (container != null) CommandManager.SetValue(container, command, entity.Container);
            context.InvokeAsync(command).Wait();
        }
    }
}
