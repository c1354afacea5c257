// Host stand-in: a migration that rewrites stored property values of one entity type in containers of the given types.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Persistence.Migration
{
    public partial class EntityPropertyValueProjectMigrationHandler : MigrationHandlerBase
    {
        private readonly Dictionary<string, Func<EntityPropertyValueMigrationInfo, EntityPropertyValueMigrationInfo>> _changes = new Dictionary<string, Func<EntityPropertyValueMigrationInfo, EntityPropertyValueMigrationInfo>>();
        private readonly HashSet<string> _containerTypes;
        private readonly string _entityType;

        public EntityPropertyValueProjectMigrationHandler(string handlerName, string description, PersistenceScope scope, IEnumerable<string> containerTypes, string entityType)
            : base(handlerName, scope)
        {
            Description = description;
            _containerTypes = containerTypes == null ? null : new HashSet<string>(containerTypes);
            _entityType = entityType;
        }

        public string Description { get; private set; }

        public void RegisterPropertyValueChange(string propertyName, Func<EntityPropertyValueMigrationInfo, EntityPropertyValueMigrationInfo> conversion)
        {
            _changes[propertyName] = conversion;
        }

        /// <summary>Visits the saved containers; rewrites the registered properties in the member data of their objects of the entity type.</summary>
        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            var container = storage as StorageObject;
            if (container == null || container.Name != "Container") return false;
            if (_containerTypes != null && !_containerTypes.Contains(container.TryReadString("container-type"))) return false;
            bool changed = false;
            foreach (var entity in container.Objects.Where(o => o.Name == "Object" && o.SubName != null && o.SubName.Contains("/" + _entityType + ":")))
            {
                var members = ProjectPersistDataHelper.ConvertStringToDictionary(entity.TryReadString("member-data"));
                foreach (var change in _changes)
                {
                    if (!members.Contains(change.Key)) continue;
                    var result = change.Value(new EntityPropertyValueMigrationInfo(change.Key, (string)members[change.Key]));
                    members.Remove(change.Key);
                    members[result.PropertyName] = result.PropertyValue;
                    changed = true;
                }
                if (changed) entity.WriteString("member-data", ProjectPersistDataHelper.ConvertDictionaryToString(members));
            }
            return changed;
        }
    }
}
