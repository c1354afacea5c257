/*
 * Renames an entity type throughout the stored data objects of target containers during an XML
 * storage visit. On a target Container node, each child Object's sub-name is parsed as a data
 * identifier and the old type is swapped for the new one. The changed children are renamed and the
 * migration manager's reference cache is updated. The matching key in the
 * outputs-generated-by-type counts is renamed too. The container's sub-name is then kept in
 * currentContainerName, which later Object visits read to rewrite each matching type-spec and
 * signal the change, so the container branch must run before the Object visits below it.
 */
namespace Melmedex.Addins.Infrastructure.Migration
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.CompilerServices;

    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Persistence;
    using Melmedex.Core.Persistence.Migration;
    using Melmedex.Utilities;

    /// <summary>
    /// A migration handler for migrating entity names in dynamic DataObjects.
    /// </summary>
    public sealed class MigrationHandlerForEntityTypeRenameOfDynamicDataObject : MigrationHandlerBase
    {
        /// <summary>
        /// Container-type values to act on, copied so the caller's sequence can change without
        /// effect; the same list is checked in Visit and again in MigrateId.
        /// </summary>
        private readonly List<string> targetContainerTypes;
        private readonly string oldEntityType;
        private readonly string newEntityType;
        /// <summary>
        /// This holds the sub-name of the target container being visited, or null inside any other
        /// container. The Object branch relies on the visitor entering a container before its children.
        /// </summary>
        private string currentContainerName;

        public MigrationHandlerForEntityTypeRenameOfDynamicDataObject(
            string name,
            PersistenceScope scope,
            IEnumerable<string> targetContainerTypes,
            string oldEntityType,
            string newEntityType)
            : base(name, scope)
        {
            this.targetContainerTypes = new List<string>(targetContainerTypes);
            this.oldEntityType = oldEntityType;
            this.newEntityType = newEntityType;
            this.currentContainerName = null;
        }

        public override bool Visit(IStorageObjectWriter obj, XmlStorageVisitorContext context)
        {
            if (obj.Name == "Containers")
            {
                return true;
            }

            if (obj.Name == "Container")
            {
                // Cleared for every container, so the objects of a container that is not a
                // target are not handled as objects of an earlier target container.
                this.currentContainerName = null;
                var result = obj.TryReadString("container-type");
                if (result.Success)
                {
                    var containerType = result.ResultObject;
                    if (this.targetContainerTypes.Contains(containerType))
                    {
                        // Pairs of old and new sub-names, applied only after the loop so that
                        // obj.Objects is not renamed while it is being enumerated.
                        var objectsToRename = new List<Pair<string, string>>();
                        foreach (var child in obj.Objects)
                        {
                            if (child.Name == "Object")
                            {
                                // Example: a child whose sub-name parses to type OldT gets an
                                // identifier with type NewT and the same container and name. Any
                                // other child comes back as the same instance and is skipped.
                                var dataId = DataIdentifier.Parse(child.SubName);
                                var newDataId = this.MigrateId(dataId, containerType);
                                if (false == dataId.Equals(newDataId))
                                {
                                    objectsToRename.Add(new Pair<string, string>(child.SubName, newDataId.ToString()));
                                    child.WriteString("Object", newDataId.Name);
                                    // Recording the old-to-new identifier in the reference cache
                                    // lets references to the old identifier be mapped to the
                                    // renamed object.
                                    this.MigrationManager.ChangeDataIdentifierForDataReferenceCache(dataId, newDataId);
                                }
                            }
                        }

                        foreach (var pair in objectsToRename)
                        {
                            obj.RenameSubObject("Object", pair.First, "Object", pair.Second);
                        }

                        // when we pick off the container entry for each container-type, we can see if it logs outputs-genered-by-type, and then change that accordingly
                        result = obj.TryReadString("outputs-generated-by-type");
                        // Example: a stored map of OldT to 3 and Other to 1 is written back as
                        // NewT to 3 and Other to 1. Values are parsed as long with the invariant
                        // culture, so a non-numeric value throws. If NewT was already a key,
                        // whichever of the two entries is enumerated last sets its count.
                        if (result.Success)
                        {
                            var outputsGeneratedByTypeString = result.ResultObject;
                            var outputsGeneratedByType = new Dictionary<string, long>();
                            foreach (
                                DictionaryEntry dictionaryItem in
                                    ScriptSyntaxHelper.ConvertStringToDictionary(outputsGeneratedByTypeString))
                            {
                                var currentKey = (string)dictionaryItem.Key;
                                if (currentKey == this.oldEntityType)
                                {
                                    outputsGeneratedByType[this.newEntityType] = long.Parse(
                                        (string)dictionaryItem.Value,
                                        CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    outputsGeneratedByType[currentKey] = long.Parse(
                                        (string)dictionaryItem.Value,
                                        CultureInfo.InvariantCulture);
                                }
                            }

                            obj.WriteString(
                                "outputs-generated-by-type",
                                ScriptSyntaxHelper.ConvertDictionaryToString(outputsGeneratedByType));
                        }

                        // Set only after the children were renamed; the true result then lets the
                        // visit continue into this container. A non-target container falls past
                        // the Object check to base.Visit.
                        this.currentContainerName = obj.SubName;
                        return true;
                    }
                }
            }
            if (obj.Name == "Object")
            {
                // This runs after the rename, so it matches the new type name. It is again a
                // substring match on the sub-name, made only inside a target container.
                if (false == string.IsNullOrEmpty(this.currentContainerName) && obj.SubName.Contains(this.newEntityType))
                {
                    var result = obj.TryReadString("type-spec");
                    if (result.Success)
                    {
                        var typeSpecString = result.ResultObject;
                        // String.Replace swaps every occurrence of the old name in the type-spec
                        // text, including where it is only part of a longer word.
                        var updatedTypeSpecString = typeSpecString.Replace(this.oldEntityType, this.newEntityType);
                        obj.WriteString("type-spec", updatedTypeSpecString);

                        // This is signalled once per matching object, so a container with several
                        // such objects signals the same change several times.
                        this.MigrationManager.SignalPersistedEntityTypeChanged(
                            this.currentContainerName,
                            this.oldEntityType,
                            this.newEntityType);
                    }
                }
                return false;
            }

            return base.Visit(obj, context);
        }

        /// <summary>
        /// Returns a new identifier, with the same container and name, only for a target container
        /// and an exact type match. Otherwise it returns the original instance, which is what makes
        /// the Equals check in Visit skip unchanged children.
        /// </summary>
        private DataIdentifier MigrateId(DataIdentifier originalId, string containerType)
        {
            if (false == this.targetContainerTypes.Contains(containerType))
            {
                return originalId;
            }

            if (originalId.Type == this.oldEntityType)
            {
                return new DataIdentifier(originalId.Container, this.newEntityType, originalId.Name);
            }

            return originalId;
        }
    }
}
