// Host stand-in: links a component (of any system) as a source of another component, whose container then takes its outputs;
// the target's data-source-list-changed command then runs with its new sources.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    [Command("AddSourceToComponent", Exposure = ExposureLevel.Public)]
    public partial class AddSourceToComponentCommand : ICommand
    {
        [Parameter] public DataReference SourceComponent;
        [Parameter] public DataReference TargetComponent;

        public void Execute(IFullContext context)
        {
            var target = context.Project.Bind<ComponentEntity>(TargetComponent);
            if (!target.AddedSources.Contains(SourceComponent)) target.AddedSources.Add(SourceComponent);
            // the target's template hears of its new list of sources (its container and the containers feeding it)
            var changed = Schematic.Template(target.TemplateName)?.Get("DataSourceListChangedCommand") as System.Type;
            if (changed == null) return;
            var command = System.Activator.CreateInstance(changed, true);
            foreach (var parameter in CommandManager.GetParameters(changed))
                if (parameter.Name == "Container") CommandManager.SetValue(parameter, command, target.Container);
                else if (parameter.Name == "SourceContainers") CommandManager.SetValue(parameter, command, Schematic.Sources(context, target.Container));
            context.InvokeAsync(command).Wait();
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference SourceComponent, DataReference TargetComponent)
        {
            context.InvokeAsync(new AddSourceToComponentCommand { SourceComponent = SourceComponent, TargetComponent = TargetComponent }).Wait();
        }
    }
}
