using Melmedex.Core.DataModel;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Addins.Infrastructure.Migration
{
  /// <summary>
  /// This migration handler updates the data identifiers in the data reference cache when a component template is renamed
  /// </summary>
  public sealed class MigrationHandlerForComponentTemplateInstanceNameChange : MigrationHandlerBase
  {
    // This handler needs to fix DataIdentifiers in the DataReferenceCache
    private readonly DataIdentifier oldId;
    private readonly DataIdentifier newId;

    /// <summary>
    /// Initializes a new instance of the <see cref="MigrationHandlerForComponentTemplateInstanceNameChange"/> class
    /// </summary>
    /// <param name="name">Name of migration handler</param>
    /// <param name="oldName">old name of ComponentTemplate</param>
    /// <param name="newName">new name of ComponentTemplate</param>
    public MigrationHandlerForComponentTemplateInstanceNameChange(string name, string oldName, string newName) :
      base(name, PersistenceScope.Shared | PersistenceScope.Local)
    {
      // Both identifiers share the Schematic/ComponentTemplate scope, so only the instance name
      // differs.
      oldId = new DataIdentifier("Schematic", "ComponentTemplate", oldName);
      newId = new DataIdentifier("Schematic", "ComponentTemplate", newName);
    }

    /// <summary>
    /// Applies a migration step for the current entity tree
    /// </summary>
    /// <param name="obj">Current object</param>
    /// <param name="context">Current context</param>
    /// <returns>True if visitor should visit children of this node, otherwise false</returns>
    public override bool Visit(IStorageObjectWriter obj, XmlStorageVisitorContext context)
    {
      // The cache is rewritten once at the Project node; returning false skips the whole project
      // subtree, because no per-object edits are needed.
      if (obj.Name == "Project")
      {
        base.MigrationManager.ChangeDataIdentifierForDataReferenceCache(oldId, newId);
        return false;
      }

      return base.Visit(obj, context);
    }
  }
}
