// Host stand-in: deletes a system of the schematic with its components.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    public static class DeleteSystemCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference system)
        {
            var schematic = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            var container = context.Project.GetContainerObject(schematic, CreateSchematicCommand.StaticID) as Melmedex.Core.DataModel.DataObjects.DataObjectContainer;
            var entity = context.Project.TryBind<Melmedex.ProjectSchematic.Data.SystemEntity>(system);
            if (container == null || entity == null) return;
            foreach (var c in entity.Components) container.DeleteDataObject(c);
            container.DeleteDataObject(system);
        }
    }
}
