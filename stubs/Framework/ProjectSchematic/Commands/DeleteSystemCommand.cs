// Host stand-in: deletes a system of the schematic with its components: the add-ins are told first, each component's
// template deleting command runs on its container, the containers go, the deletions are published, and the components
// linked to the deleted ones hear of their sources now.
using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    [Command("DeleteSystem", Exposure = ExposureLevel.Public)]
    public partial class DeleteSystemCommand : ICommand
    {
        [Parameter] public DataReference System;

        public void Execute(IFullContext context)
        {
            var schematic = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            var container = context.Project.GetContainerObject(schematic, CreateSchematicCommand.StaticID) as DataObjectContainer;
            var entity = context.Project.TryBind<SystemEntity>(System);
            if (container == null || entity == null) return;
            var components = entity.Components.Select(c => context.Project.Bind<ComponentEntity>(c)).Where(c => c.Container != null).ToList();
            HostEvents.Publish("SystemAboutToDelete", "Project", "Project", "System", System, "DataContainers", components.Select(c => c.Container).ToList().AsReadOnly());
            foreach (var component in components)
            {
                ComponentTemplateRecord template;
                var deleting = Melmedex.Framework.HostApplication.Current.TemplateRepository.ComponentTemplates.TryGetValue(component.TemplateName ?? "", out template) ? template.Get("DeletingCommand") as Type : null;
                if (deleting != null)
                {
                    var command = Activator.CreateInstance(deleting, true);
                    var parameter = CommandManager.GetParameters(deleting).FirstOrDefault(p => p.Name == "Container");
                    if (parameter != null) CommandManager.SetValue(parameter, command, component.Container);
                    context.InvokeAsync(command).Wait();
                }
                var accessor = new ProtectedContainerAccessor(component.Container);
                context.Project.RemoveContainer(component.Container);
                HostEvents.Publish(new StandardDataEvent("ContainerDeleted", "Project"), "Container", accessor);
            }
            var deleted = entity.Components.Concat(new[] { System }).ToList();
            foreach (var c in entity.Components) container.DeleteDataObject(c);
            container.DeleteDataObject(System);
            HostEvents.Publish(new StandardDataEvent("EntitiesDeleted", "Project", deleted), "Container", schematic);
            // a component that took one of the deleted components as a source has lost it: its template hears of its sources now
            foreach (var downstream in Schematic.Components(context).Where(c => c.AddedSources.RemoveAll(deleted.Contains) > 0).ToList())
                SchematicLinks.SourcesChanged(context, downstream);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference system)
        {
            context.InvokeAsync(new DeleteSystemCommand { System = system }).Wait();
        }
    }
}
