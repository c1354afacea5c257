// Host stand-in: removes named properties from the stored entities of one type, in projects saved before a version.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Persistence.Migration
{
    public class EntityPropertiesRemovalMigrationHandler : MigrationHandlerBase
    {
        readonly string _entityType;
        readonly string[] _properties;

        public EntityPropertiesRemovalMigrationHandler(string fullyQualifiedHandlerName, PersistenceScope scope, string entityType, params string[] properties)
            : base(fullyQualifiedHandlerName, scope)
        {
            _entityType = entityType;
            _properties = properties;
        }

        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            bool changed = false;
            foreach (var child in new List<IStorageObjectWriter>(storage.Objects).Where(c => StoredEntity.IsObject(c) && StoredEntity.TypeOf(c) == _entityType))
                foreach (var property in _properties)
                    if (child.TryReadString(property).Success) { child.DeleteValue(property); changed = true; }
            return changed;
        }
    }
}
