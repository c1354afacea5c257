// Host stand-in: what the schematic does around a component's links: the output objects of the transfer components a
// template declares, and the template's source-changed command run when the list of a component's sources changes.
using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic
{
    public static class SchematicLinks
    {
        /// <summary>Creates in the container an object of each data type the template's transfer components output, where
        /// none is there yet: the add-in's [DataEntity] class of that type, made with the container.</summary>
        public static void CreateTransferOutputs(IFullContext context, ComponentTemplateRecord template, DataContainerReference container)
        {
            var target = container == null || template.CreatingCommand == null ? null : context.Project.GetContainerObjects(container).OfType<DataObjectContainer>().FirstOrDefault();
            if (target == null) return;
            foreach (var type in template.TransferComponents.Values.SelectMany(t => t.Value).Where(t => target.GetDataObjectsByType(t).Count == 0))
            {
                var entity = template.CreatingCommand.Assembly.GetTypes().FirstOrDefault(t => typeof(DataObject).IsAssignableFrom(t) && !t.IsAbstract && DataEntityAttribute.GetTypeName(t) == type);
                if (entity == null) continue;
                using (context.ContainerWriteLock(container))
                    Activator.CreateInstance(entity, target);
            }
        }

        /// <summary>Runs the component's template's source-changed command with its container and its sources now.</summary>
        public static void SourcesChanged(IFullContext context, ComponentEntity component)
        {
            var command = Schematic.Template(component.TemplateName)?.Get("DataSourceListChangedCommand") as Type;
            if (command == null || component.Container == null) return;
            var instance = Activator.CreateInstance(command, true);
            foreach (var parameter in CommandManager.GetParameters(command))
            {
                if (parameter.Name == "Container") CommandManager.SetValue(parameter, instance, component.Container);
                if (parameter.Name == "SourceContainers") CommandManager.SetValue(parameter, instance, Schematic.Sources(context, component.Container));
            }
            context.InvokeAsync(instance).Wait();
        }
    }
}
