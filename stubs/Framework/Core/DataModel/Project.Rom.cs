// Host stand-in: members part 004 calls.
using System.Linq;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        /// <summary>The directory name of the system whose component owns the container (the system's name), or null.</summary>
        public string GetUniqueSystemDirectoryName(DataContainerReference container)
        {
            var schematic = GetStaticContainer(Melmedex.ProjectSchematic.Commands.CreateSchematicCommand.StaticID);
            var component = GetDataReferencesByType(schematic, "Component").Select(c => TryBind<ComponentEntity>(c))
                .FirstOrDefault(c => c != null && c.Container == container);
            return component == null || component.System == null ? null : component.System.Name;
        }

        public PersistentDataId GetPersistentId(DataReference entity) { return new PersistentDataId(entity.ToString()); }

        public bool TryGetPersistedDataReference(PersistentDataId id, out DataReference entity)
        {
            entity = null;
            if (id == null || string.IsNullOrEmpty(id.Id) || !id.Id.Contains(":")) return false;
            var candidate = DataReference.Parse(id.Id);
            if (TryBind(candidate) != null) entity = candidate;
            return entity != null;
        }
    }
}
