// Host stand-in: updates a component of the schematic by running its template's update command on the component's container.
using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    public static partial class UpdateComponentCommand
    {
        public static UpdateComponentResult InvokeAsync(IFullContext context, IProgressMonitor progressMonitor, DataReference component, bool force, bool updateUpstream, UpdateContinuation continuation)
        {
            var entity = context.Project.Bind<ComponentEntity>(component);
            ComponentTemplateRecord template;
            if (!Melmedex.Framework.HostApplication.Current.TemplateRepository.ComponentTemplates.TryGetValue(entity.TemplateName ?? "", out template) || template.UpdateCommand == null)
                return new UpdateComponentResult(null);
            var command = Activator.CreateInstance(template.UpdateCommand, true);
            var container = CommandManager.GetParameters(template.UpdateCommand).FirstOrDefault(p => p.Name == "Container");
            if (container != null) CommandManager.SetValue(container, command, entity.Container);
            return new UpdateComponentResult(context.InvokeAsync(command));
        }

        public static void InvokeAndWait(IFullContext context, DataReference component)
        {
            InvokeAsync(context, null, component, false, true, UpdateContinuation.Continue).WaitForSuspendOrComplete(null, -1);
        }

        public static void InvokeAndWait(DataReference component) { InvokeAndWait(CurrentContext.AsWriteContext, component); }
    }
}
