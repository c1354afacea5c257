// Host stand-in: renames stored properties of one entity type.
using System.Collections.Generic;

namespace Melmedex.Core.Persistence.Migration
{
    public class EntityPropertyMigrationHandler : MigrationHandlerBase
    {
        private readonly Dictionary<string, string> _renames = new Dictionary<string, string>();
        private readonly IList<string> _containerTypes;
        private readonly string _entityType;

        public EntityPropertyMigrationHandler(string id, string name, PersistenceScope scope, IList<string> containerTypes, string entityType) : base(id, scope)
        {
            Description = name; _containerTypes = containerTypes; _entityType = entityType;
        }

        public void AddPropertyToRename(string oldName, string newName) { _renames[oldName] = newName; }

        /// <summary>On a stored object of the entity type, moves each old value to its new name.</summary>
        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            string subName = storage.SubName ?? string.Empty;
            if (storage.Name != "Object" || !subName.Contains("/" + _entityType + ":")) return false;
            bool changed = false;
            foreach (var r in _renames)
            {
                string v = storage.TryReadString(r.Key);
                if (v == null) continue;
                storage.WriteString(r.Value, v);
                storage.DeleteValue(r.Key);
                changed = true;
            }
            return changed;
        }
    }
}
