// Host stand-in: every system of the project schematic.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Queries
{
    public static partial class GetAllSystemsQuery
    {
        public static DataReferenceSet InvokeAndWait(IQueryContext context)
        {
            var schematic = context.Project.GetStaticContainer(Melmedex.ProjectSchematic.Commands.CreateSchematicCommand.StaticID);
            return new DataReferenceSet(context.Project.GetDataReferencesByType(schematic, "System"));
        }

        public static DataReferenceSet InvokeAndWait() { return InvokeAndWait(CurrentContext.AsQueryContext); }
    }
}
