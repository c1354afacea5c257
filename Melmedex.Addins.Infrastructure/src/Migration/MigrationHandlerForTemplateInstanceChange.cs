/*
 * Maps a renamed Schematic Template instance in the reference cache: when the visit reaches the
 * Project node, the migration manager is told to treat the identifier with the old name as the one
 * with the new name.
 */
namespace Melmedex.Addins.Infrastructure.Migration
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Persistence;
    using Melmedex.Core.Persistence.Migration;

    public sealed class MigrationHandlerForTemplateInstanceChange : MigrationHandlerBase
    {
        private readonly DataIdentifier oldId;
        private readonly DataIdentifier newId;

        public MigrationHandlerForTemplateInstanceChange(string name, string oldName, string newName)
            : base(name, PersistenceScope.All)
        {
            this.oldId = new DataIdentifier("Schematic", "Template", oldName);
            this.newId = new DataIdentifier("Schematic", "Template", newName);
        }

        public override bool Visit(IStorageObjectWriter obj, XmlStorageVisitorContext context)
        {
            if (obj.Name == "Project")
            {
                this.MigrationManager.ChangeDataIdentifierForDataReferenceCache(this.oldId, newId);
                // Project nodes return false after this single cache change; other nodes go to the
                // base class.
                return false;
            }

            return base.Visit(obj, context);
        }
    }
}
