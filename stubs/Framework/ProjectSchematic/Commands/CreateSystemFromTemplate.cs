// Host stand-in: the schematic command that makes a system from a registered system template.
using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    [Command("CreateSchematic", Exposure = ExposureLevel.Private)]
    public partial class CreateSchematicCommand : ICommand
    {
        /// <summary>The name of the schematic's static container.</summary>
        public const string StaticID = "Schematic";

        public void Execute(IFullContext context) { context.Project.GetStaticContainer(StaticID); }
    }

    /// <summary>Creates a system: each component's container is made by its template's creating command (with the output
    /// objects of its transfer components); then each component with sources runs its template's source-changed command.</summary>
    [Command("CreateSystemFromTemplate", Exposure = ExposureLevel.Public)]
    public partial class CreateSystemFromTemplate : ICommand
    {
        [Parameter] public string TemplateName;
        [Parameter(IsOptional = true)] public string Name;
        [Parameter(IsReturnValue = true)] public Output<DataReference> System;

        public void Execute(IFullContext context)
        {
            var repository = Melmedex.Framework.HostApplication.Current.TemplateRepository;
            SystemTemplateRecord template;
            if (!repository.SystemTemplates.TryGetValue(TemplateName ?? "", out template))
                throw new ArgumentException("No system template named '" + TemplateName + "'.");
            var schematic = (DataObjectContainer)context.Project.GetContainerObject(context.Project.GetStaticContainer(CreateSchematicCommand.StaticID), CreateSchematicCommand.StaticID);
            var system = new SystemEntity(!string.IsNullOrEmpty(Name) ? Name : (template.Get("SystemTypeAbbreviation") as string) ?? "SYS", schematic) { DisplayText = template.DefaultSystemName, TemplateName = TemplateName };
            for (int i = 0; i < template.ComponentTemplateNames.Length; i++)
            {
                string componentName = i < template.ComponentNames.Length ? template.ComponentNames[i] : template.ComponentTemplateNames[i];
                ComponentTemplateRecord componentTemplate;
                if (!repository.ComponentTemplates.TryGetValue(template.ComponentTemplateNames[i], out componentTemplate))
                    throw new ArgumentException("No component template named '" + template.ComponentTemplateNames[i] + "'.");
                var component = new ComponentEntity(componentName, schematic) { DisplayText = componentName, TemplateName = componentTemplate.Name, System = system.GetDataReference() };
                component.Container = CreateContainer(context, componentTemplate.CreatingCommand, system.Name);
                SchematicLinks.CreateTransferOutputs(context, componentTemplate, component.Container);
                system.Components.Add(component.GetDataReference());
            }
            foreach (var component in system.Components.Select(c => context.Project.Bind<ComponentEntity>(c)).Where(c => Schematic.Sources(context, c.Container).Count > 0))
                SchematicLinks.SourcesChanged(context, component);
            System.Set(system.GetDataReference());
        }

        /// <summary>Runs a creating command with the system's name and returns the container it made.</summary>
        private static DataContainerReference CreateContainer(IFullContext context, Type creatingCommand, string name)
        {
            if (creatingCommand == null) return null;
            var command = Activator.CreateInstance(creatingCommand, true);
            var parameters = CommandManager.GetParameters(creatingCommand).ToList();
            var nameParameter = parameters.FirstOrDefault(p => p.Name == "Name");
            if (nameParameter != null) CommandManager.SetValue(nameParameter, command, name);
            var before = context.Project.GetContainers();
            context.InvokeAsync(command).Wait();
            foreach (var p in parameters)
                if (CommandManager.GetValue(p, command) is Output<DataContainerReference> created && created.Get() != null) return created.Get();
            return context.Project.GetContainers().Except(before).FirstOrDefault();
        }
    }
}
