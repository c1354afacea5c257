// Host stand-in: gives the stored data objects of one entity type another type (and class) name.
using System.Collections.Generic;

namespace Melmedex.Core.Persistence.Migration
{
    public partial class MigrationHandlerForEntityTypeRename : EntityTypeMigrationHandlerBase
    {
        private readonly string oldTypeName;
        private readonly string newTypeName;

        public MigrationHandlerForEntityTypeRename(string fullyQualifiedHandlerName, string description, PersistenceScope scope, IEnumerable<string> containerTypes, string oldTypeName, string newTypeName)
            : base(fullyQualifiedHandlerName, scope)
        {
            this.oldTypeName = oldTypeName;
            this.newTypeName = newTypeName;
        }

        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            bool changed = false;
            foreach (var child in new List<IStorageObjectWriter>(storage.Objects))
            {
                if (!StoredEntity.IsObject(child) || StoredEntity.TypeOf(child) != oldTypeName) continue;
                var className = child.TryReadString("class-type");
                if (className.Success) child.WriteString("class-type", className.ResultObject.Replace("." + oldTypeName + ",", "." + newTypeName + ","));
                storage.RenameSubObject(child.Name, child.SubName, child.SubName.Replace("/" + oldTypeName + ":", "/" + newTypeName + ":"));
                changed = true;
            }
            return changed;
        }
    }
}
