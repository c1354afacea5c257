using System;
using System.Collections.Generic;
using System.Globalization;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Addins.Infrastructure.Migration
{
  /// <summary>
  /// When PropertySpec is changed in a DataEntity. Boolean type Property Value needs to be updated 
  /// using this migration handler in the .WBJ file
  /// </summary>
  public sealed class EntityPropertyBoolValueMigrationHandler : MigrationHandlerBase
  {
    private List<string> targetContainerTypes;
    private string entityType;
    private string entityName;
    private string propertyName;
    private string oldPropertyValue;
    private string newPropertyValue;

    /// <summary>
    /// Initializes a new instance of the <see cref="EntityPropertyBoolValueMigrationHandler" /> class.
    /// </summary>
    /// <param name="name">Name of the migration handler.</param>
    /// <param name="scope">Scope of the migration handler.</param>
    /// <param name="targetContainerTypes">The target container types.</param>
    /// <param name="entityType">Type of the entity.</param>
    /// <param name="propertyName">Name of the property.</param>
    /// <param name="oldPropertyValue">old Property Value.</param>
    /// <param name="newPropertyValue">new Property Value.</param>
    public EntityPropertyBoolValueMigrationHandler(string name, PersistenceScope scope, IEnumerable<string> targetContainerTypes, string entityType, string propertyName,
        string oldPropertyValue, string newPropertyValue)
        : this(name, scope, targetContainerTypes, entityType, null, propertyName, oldPropertyValue, newPropertyValue)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EntityPropertyBoolValueMigrationHandler" /> class.
    /// </summary>
    /// <param name="name">Name of the migration handler.</param>
    /// <param name="scope">Scope of the migration handler.</param>
    /// <param name="targetContainerTypes">The target container types.</param>
    /// <param name="entityType">Type of the entity.</param>
    /// <param name="entityName">Name of the entity.</param>
    /// <param name="propertyName">Name of the property.</param>
    /// <param name="oldPropertyValue">old Property Value.</param>
    /// <param name="newPropertyValue">new Property Value.</param>
    public EntityPropertyBoolValueMigrationHandler(string name, PersistenceScope scope, IEnumerable<string> targetContainerTypes, string entityType, string entityName, string propertyName,
        string oldPropertyValue, string newPropertyValue)
        : base(name, scope)
    {
      // Copies the sequence; a null argument throws here.
      this.targetContainerTypes = new List<string>(targetContainerTypes);
      this.entityType = entityType;
      this.entityName = entityName;
      this.propertyName = propertyName;
      this.oldPropertyValue = oldPropertyValue;
      this.newPropertyValue = newPropertyValue;
    }

    /// <summary>
    /// Applies a migration step for the current entity tree
    /// </summary>
    /// <param name="obj">Current object</param>
    /// <param name="context">Current context</param>
    public override bool Visit(IStorageObjectWriter obj, XmlStorageVisitorContext context)
    {
      // We only want to break the Container tags with matching container-types
      // all other tags defer to the base Visitor
      if (obj.Name == "Containers")
      {
        // Returning true lets the visitor descend into the container list.
        return true;
      }

      if (obj.Name == "Container")
      {
        // A container with no container-type, or a non-target type, falls through to the base
        // visitor.
        if (obj.TryReadString("container-type").Success)
        {
          string containerType = obj.TryReadString("container-type").ResultObject;
          if (targetContainerTypes.Contains(containerType))
          {
            return true;
          }
        }
      }

      // we want to look at all the objects in this container
      if (obj.Name == "Object")
      {
        // The entity type is matched as a substring of the sub-name, so any type whose name
        // contains it is also included.
        if (obj.SubName.Contains(entityType))
        {
          var objectNameResult = obj.TryReadString("object-name");
          if (objectNameResult.Success)
          {
            // A null entity name matches every object of the type; otherwise the name is matched
            // as a substring.
            if (entityName == null || objectNameResult.ResultObject.Contains(entityName))
            {
              var memberDataResult = obj.TryReadString("member-data");
              // Unlike the string handler, the value is unquoted, e.g. "Flag": True. Prefix
              // matches also count: old value "1" matches "Flag": 10.
              if (memberDataResult.Success &&
                  (memberDataResult.ResultObject.Contains(string.Format(CultureInfo.InvariantCulture, "\"{0}\": {1}", propertyName, oldPropertyValue))))
              {
                // Update the actual PropertyValue 
                string newMemberData = memberDataResult.ResultObject.Replace(string.Format(CultureInfo.InvariantCulture, "\"{0}\": {1}", propertyName, oldPropertyValue), string.Format(CultureInfo.InvariantCulture, "\"{0}\": {1}", propertyName, newPropertyValue));
                // Every occurrence in the member data is replaced, not just the first.
                obj.WriteString("member-data", newMemberData);
              }
            }
          }
        }
        // do not visit inside these objects
        return false;
      }

      return base.Visit(obj, context);
    }
  }
}
