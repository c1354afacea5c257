// Host stand-in: reads schematic facts about a component.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Data
{
    public static class ComponentEntityReader
    {
        /// <summary>The components whose containers feed the component's container.</summary>
        public static List<DataReference> GetDependsOnComponents(DataReference component, Project project)
        {
            var context = CurrentContext.AsQueryContext;
            var entity = project.Bind<ComponentEntity>(component);
            return Schematic.Sources(context, entity.Container).Values.SelectMany(c => c)
                .Select(c => Schematic.ComponentOf(context, c)).Where(c => c != null)
                .Select(c => c.GetDataReference()).Distinct().ToList();
        }

        /// <summary>The transfer components active on the component; the stand-in schematic has none.</summary>
        public static object GetActiveTransferComponents(DataReference component, Project project)
        {
            return new List<DataReference>();
        }
    }
}
