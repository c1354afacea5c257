// Host stand-in: sets a property of a data entity by name.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Commands.Standard
{
    [Command("SetEntityProperty", Exposure = ExposureLevel.Public)]
    public partial class SetEntityPropertyCommand : ICommand
    {
        [Parameter] public DataReference Entity;
        [Parameter] public string PropertyName;
        [Parameter] public object Value;

        public void Execute(IFullContext context) { context.Project.SetProperty(Entity, PropertyName, Value); }

        public static void InvokeAndWait(IProtectedContext context, DataReference Entity, string PropertyName, object Value)
        {
            context.InvokeAsync(new SetEntityPropertyCommand { Entity = Entity, PropertyName = PropertyName, Value = Value }).Wait();
        }
    }
}
