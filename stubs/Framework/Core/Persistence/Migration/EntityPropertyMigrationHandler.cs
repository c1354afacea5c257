// Host stand-in: renames and deletes stored properties of the data objects of one entity type.
using System.Collections.Generic;

namespace Melmedex.Core.Persistence.Migration
{
    public class EntityPropertyMigrationHandler : MigrationHandlerBase
    {
        private readonly string entityType;
        private readonly Dictionary<string, string> renames = new Dictionary<string, string>();
        private readonly List<string> deletions = new List<string>();

        public EntityPropertyMigrationHandler(string fullyQualifiedHandlerName, string description, PersistenceScope scope, IEnumerable<string> containerTypes, string entityType)
            : base(fullyQualifiedHandlerName, scope)
        {
            this.entityType = entityType;
        }

        public void AddPropertyToRename(string oldName, string newName) { renames[oldName] = newName; }

        public void AddPropertyToDelete(string name) { deletions.Add(name); }

        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            if (!StoredEntity.IsObject(storage) || StoredEntity.TypeOf(storage) != entityType) return false;
            bool changed = false;
            // data objects keep their properties in the "member-data" text
            var members = ProjectPersistDataHelper.ConvertStringToDictionary(storage.TryReadString("member-data").ResultObject);
            foreach (var rename in renames)
                if (members.Contains(rename.Key)) { var v = members[rename.Key]; members.Remove(rename.Key); members[rename.Value] = v; changed = true; }
            foreach (var name in deletions)
                if (members.Contains(name)) { members.Remove(name); changed = true; }
            if (changed) storage.WriteString("member-data", ProjectPersistDataHelper.ConvertDictionaryToString(members));
            foreach (var rename in renames)
            {
                var value = storage.TryReadString(rename.Key);
                if (!value.Success) continue;
                storage.WriteString(rename.Value, value.ResultObject);
                storage.DeleteValue(rename.Key);
                changed = true;
            }
            foreach (var name in deletions)
            {
                if (!storage.TryReadString(name).Success) continue;
                storage.DeleteValue(name);
                changed = true;
            }
            return changed;
        }
    }
}
