// Host stand-in: sets several properties of one entity.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands.Standard
{
    [Command("SetEntityProperties")]
    public partial class SetEntityPropertiesCommand : ICommand
    {
        [Parameter] public DataReference Entity;
        [Parameter] public Dictionary<string, object> PropertyValues;

        public void Execute(IFullContext context) { context.Project.SetProperties(Entity, PropertyValues); }

        public static void InvokeAndWait(IProtectedContext context, DataReference Entity, Dictionary<string, object> PropertyValues)
        {
            context.InvokeAsync(new SetEntityPropertiesCommand { Entity = Entity, PropertyValues = PropertyValues }).Wait();
        }
    }
}
