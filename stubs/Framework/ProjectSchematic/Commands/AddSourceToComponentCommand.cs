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
            SchematicLinks.SourcesChanged(context, target);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference SourceComponent, DataReference TargetComponent)
        {
            context.InvokeAsync(new AddSourceToComponentCommand { SourceComponent = SourceComponent, TargetComponent = TargetComponent }).Wait();
        }
    }
}
