// Host stand-in: sets the text an entity (a parameter, a component ...) is shown by.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Commands.Standard
{
    [Command("SetEntityDisplayText", Exposure = ExposureLevel.Public)]
    public partial class SetEntityDisplayTextCommand : ICommand
    {
        [Parameter] public DataReference Entity;
        [Parameter] public string DisplayText;

        public void Execute(IFullContext context) { context.Project.SetProperty(Entity, "DisplayText", DisplayText); }

        public static void InvokeAndWait(IProtectedContext context, DataReference Entity, string DisplayText)
        {
            context.InvokeAsync(new SetEntityDisplayTextCommand { Entity = Entity, DisplayText = DisplayText }).Wait();
        }
    }
}
