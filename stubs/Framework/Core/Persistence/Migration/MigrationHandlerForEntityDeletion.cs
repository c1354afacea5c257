// Host stand-in: removes the stored data objects of one entity type.
using System.Collections.Generic;

namespace Melmedex.Core.Persistence.Migration
{
    public class MigrationHandlerForEntityDeletion : MigrationHandlerBase
    {
        private readonly string entityType;

        public MigrationHandlerForEntityDeletion(string fullyQualifiedHandlerName, string description, PersistenceScope scope, IEnumerable<string> containerTypes, string entityType)
            : base(fullyQualifiedHandlerName, scope)
        {
            this.entityType = entityType;
        }

        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            var parent = storage as StorageObject;
            if (parent == null) return false;
            return parent.Children.RemoveAll(child => StoredEntity.IsObject(child) && StoredEntity.TypeOf(child) == entityType) > 0;
        }
    }
}
