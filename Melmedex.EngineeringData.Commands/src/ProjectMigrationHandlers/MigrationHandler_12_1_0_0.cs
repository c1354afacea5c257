using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Utilities;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    /// <summary>
    /// 12.1 migration changes:
    /// 
    /// Breaking changes:
    /// - IsotropicElasticity -> Elasticity (isotropic definition method allowed)
    /// - IsotropicThermalConductivity -> ThermalConductivity (isotropic definition method allowed)
    /// - IsotropicResistivity -> Resistivity (isotropic definition method allowed)
    /// - Relative Permeability -> Permeability (isotropic definition method allowed)
    /// - Coefficient of Thermal Expansion -> ThermalExpansion (secant and instantaneous definition methods allowed)
    /// 
    /// - RelativePermittivity -> Permittivity (isotropic definition method allowed)
    /// - SeebeckCoefficient -> SeebeckCoefficient (isotropic definition method allowed)
    /// - BilinearIsotropicHardening -> IsotropicHardening (bilinear and multilinear behaviors allowed)
    /// - MultilinearIsotropicHardening -> IsotropicHardening (bilinear and multilinear behaviors allowed)
    /// - BilinearKinematicHardening -> KinematicHardening (bilinear and multilinear behaviors allowed)
    /// - MultilinearKinematicHardening -> KinematicHardening (bilinear and multilinear behaviors allowed)
    /// </summary>
    public class MigrationHandler_12_1_0_0 : MigrationHandlerBase
    {
        #region Nested Classes

        /// <summary>
        /// Data type enum.
        /// </summary>
        private enum DataEnum
        {
            Type,
            Material,
            Property,
            PropertyData,
            DefinitionMethod,
            Behavior,
            Variable
        }

        /// <summary>
        /// Node class used in hierarchy tree.
        /// </summary>
        private class Node
        {
            /// <summary>
            /// Gets the type (e.g. Material, MaterialProperty).
            /// </summary>
            public string Type = string.Empty;

            /// <summary>
            /// Gets the name.
            /// </summary>
            public string Name = string.Empty;

            /// <summary>
            /// Gets the definition method (e.g. isotropic).
            /// </summary>
            public string Definition = string.Empty;

            /// <summary>
            /// Gets the behavior (e.g. bilinear).
            /// </summary>
            public string Behavior = string.Empty;

            /// <summary>
            /// Gets the PersistenceGUID which relates to the unique GUID used to identify a persistent data object.
            /// </summary>
            public PersistentDataId PersistenceGUID = new PersistentDataId();

            /// <summary>
            /// Gets the list of children nodes that are relationships of the node.
            /// </summary>
            public List<Node> Children = new List<Node>();

            /// <summary>
            /// Initializes a new instance of the <see cref="Node" /> class.
            /// </summary>
            public Node()
            {
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="Node" /> class.
            /// </summary>
            /// <param name="type">The type of material object (e.g. Material, MaterialProperty).</param>
            public Node(string type)
            {
                this.Type = type;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="Node" /> class.
            /// </summary>
            /// <param name="type">The type of material object (e.g. Material, MaterialProperty).</param>
            /// <param name="name">The name of the object.</param>
            /// <param name="persistenceGUID">The guid for the persisted data.</param>
            public Node(string type, string name, PersistentDataId persistenceGUID)
            {
                this.Type = type;
                this.Name = name;
                this.PersistenceGUID = persistenceGUID;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="Node" /> class.
            /// </summary>
            /// <param name="type">The type of material object (e.g. Material, MaterialProperty).</param>
            /// <param name="name">The name of the object.</param>
            /// <param name="definition">The definition method for the object.</param>
            /// <param name="behavior">The behavior for the object.</param>
            /// <param name="persistenceGUID">The guid for the persisted data.</param>
            public Node(string type, string name, string definition, string behavior, PersistentDataId persistenceGUID)
            {
                this.Type = type;
                this.Name = name;
                this.Definition = definition;
                this.Behavior = behavior;
                this.PersistenceGUID = persistenceGUID;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="Node" /> class.
            /// </summary>
            /// <param name="key">The collection of key string values for determining the type, name, definition, behavior.</param>
            /// <param name="persistenceGUID">The guid for the persisted data.</param>
            public Node(string[] key, PersistentDataId persistenceGUID)
            {
                // The key must hold at least seven slots, one per DataEnum value; SplitKey and
                // FlattenHierarchy always build seven. A type other than the four listed leaves
                // Name empty.
                this.Type = key[(int)DataEnum.Type];
                switch (Type)
                {
                    case "Material":
                        this.Name = key[(int)DataEnum.Material];
                        break;

                    case "MaterialProperty":
                        this.Name = key[(int)DataEnum.Property];
                        break;

                    case "MaterialPropertyData":
                        this.Name = key[(int)DataEnum.PropertyData];
                        break;

                    case "MaterialVariable":
                        this.Name = key[(int)DataEnum.Variable];
                        break;
                }

                // Definition and Behavior are copied for every type. For materials and properties
                // they are empty, because SplitKey fills them only for three- and four-part paths.
                this.Definition = key[(int)DataEnum.DefinitionMethod];
                this.Behavior = key[(int)DataEnum.Behavior];
                this.PersistenceGUID = persistenceGUID;
            }

            /// <summary>
            /// Find a specific child based on name.
            /// </summary>
            /// <param name="name">The name of the child node.</param>
            /// <returns>The node object.</returns>
            public Node FindChild(string name)
            {
                if (this.Children != null)
                {
                    foreach (Node childNode in this.Children)
                    {
                        if (childNode.Name == name)
                        {
                            return childNode;
                        }
                    }
                }

                // Returns the first child with that name. Children renamed to the same name are
                // told apart only by the three-argument overload.
                return null;
            }

            /// <summary>
            /// Find a specific child based on definition and behavior.
            /// </summary>
            /// <param name="name">The name of the child node.</param>
            /// <param name="definition">The definition of the child node.</param>
            /// <param name="behavior">The behavior of the child node.</param>
            /// <returns>The node object.</returns>
            public Node FindChild(string name, string definition, string behavior)
            {
                if (this.Children != null)
                {
                    foreach (Node childNode in this.Children)
                    {
                        // Name, definition and behavior must all match. This is what lets several
                        // merged children share one name, for example "Elasticity" with Isotropic
                        // and with Orthotropic, and still be found separately.
                        if (childNode.Name == name && childNode.Definition == definition && childNode.Behavior == behavior)
                        {
                            return childNode;
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Find a specific child based on the contents of the string array.
            /// </summary>
            /// <param name="key">The collection of key string values for determining the type, name, definition, behavior.</param>
            /// <returns>The node object.</returns>
            public Node FindChild(string[] key)
            {
                // The name slot is chosen by the key's own type, the same way the Node(string[],
                // ...) constructor does.
                if (this.Children != null)
                {
                    string type = key[(int)DataEnum.Type];
                    string name = string.Empty;
                    switch (type)
                    {
                        case "Material":
                            name = key[(int)DataEnum.Material];
                            break;

                        case "MaterialProperty":
                            name = key[(int)DataEnum.Property];
                            break;

                        case "MaterialPropertyData":
                            name = key[(int)DataEnum.PropertyData];
                            break;

                        case "MaterialVariable":
                            name = key[(int)DataEnum.Variable];
                            break;
                    }

                    string definition = key[(int)DataEnum.DefinitionMethod];
                    string behavior = key[(int)DataEnum.Behavior];

                    foreach (Node childNode in this.Children)
                    {
                        if (childNode.Name == name && childNode.Definition == definition && childNode.Behavior == behavior)
                        {
                            return childNode;
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Find a specific child based on name (recursively).
            /// </summary>
            /// <param name="type">The type of the child node.</param>
            /// <param name="name">The name of the child node.</param>
            /// <returns>The node object.</returns>
            public Node FindChildRecursive(string type, string name)
            {
                // Depth-first search. A child that matches is returned before its own subtree is
                // searched.
                if (this.Children != null)
                {
                    foreach (Node childNode in this.Children)
                    {
                        if (childNode.Type == type && childNode.Name == name)
                        {
                            return childNode;
                        }

                        Node foundNode = childNode.FindChildRecursive(type, name);
                        if (foundNode != null)
                        {
                            return foundNode;
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Find a specific child based on name (recursively).
            /// </summary>
            /// <param name="type">The type of the child node.</param>
            /// <param name="name">The name of the child node.</param>
            /// <param name="definition">The definition of the child node.</param>
            /// <param name="behavior">The behavior of the child node.</param>
            /// <returns>The node object.</returns>
            public Node FindChildRecursive(string type, string name, string definition, string behavior)
            {
                if (this.Children != null)
                {
                    foreach (Node childNode in this.Children)
                    {
                        if (childNode.Type == type && childNode.Name == name &&
                            childNode.Definition == definition && childNode.Behavior == behavior)
                        {
                            return childNode;
                        }

                        Node foundNode = childNode.FindChildRecursive(type, name, definition, behavior);
                        if (foundNode != null)
                        {
                            return foundNode;
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Convert the node object to a string value.
            /// </summary>
            /// <returns>The string value.</returns>
            public override string ToString()
            {
                // Example: a property data node "Elasticity" with definition "Isotropic" gives
                // "MaterialPropertyData:Elasticity:Isotropic:".
                StringBuilder sb = new StringBuilder();
                sb.Append(Type);
                sb.Append(":");
                sb.Append(Name);
                sb.Append(":");
                sb.Append(Definition);
                sb.Append(":");
                sb.Append(Behavior);
                return sb.ToString();
            }
        }

        #endregion

        #region Constants

        private const string EDA_PROJECT_CONTAINER_TYPE = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
        private const string EDA_PROJECT_CONTAINER_NAME = "Engineering Data";

        private const string ADAPTED_ENTITY_MAP = "AdaptedEntityMap";
        private const string SUPPRESSED_DATAOBJECT = "Suppressed_DataObject";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MigrationHandler_12_1_0_0" /> class.
        /// </summary>
        public MigrationHandler_12_1_0_0()
            : base("Melmedex.EngineeringData.Commands.Addin:Behaviors")
        {
            this.TargetPersistableModelVersion = VersionUtils.StringToVersion("12.1.0.7");
            this.TargetFrameworkVersion = new System.Version("12.1.90.0");

            this.PersistenceScope = PersistenceScope.Project;

            this.Description = "Handles the changes to Isotropic Elasticity, Coefficient of Thermal Expansion, adding Behavior, and making Definition Method consistent.";
            this._RenamedDataObjects = new Dictionary<string, string>();
            this._ProjectDataIdentifiers = new Dictionary<PersistentDataId, DataIdentifier>();
        }

        #endregion

        #region Member Variables

        /// <summary>
        /// This contains the DataIdentifier::Name to DataIdentifier mapping.
        /// This is used to deal with cache migration needs.
        /// </summary>
        private Dictionary<string, string> _RenamedDataObjects;

        /// <summary>
        /// This contains the mapping of PersistentDataId to DataIdentifier.
        /// </summary>
        private Dictionary<PersistentDataId, DataIdentifier> _ProjectDataIdentifiers = new Dictionary<PersistentDataId, DataIdentifier>();

        #endregion

        public void ClearProjectDataIdentifiers()
        {
            this._ProjectDataIdentifiers.Clear();
        }

        #region MigrationHandlerBase Methods
        /// <summary>
        /// This method will be responsible for the individual element visitation.
        /// </summary>
        /// <param name="storage">The storage object.</param>
        /// <param name="context">The context.</param>
        /// <returns>True if the visit is to continue, false otherwise.</returns>
        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            // Retrieving the object name.
            if (storage.Name == "Containers")
            {
                return true;
            }

            if (storage.Name == "Container")
            {
                // Check to see if the container type is Engineering Data.
                MethodResult<string> templateTypeResult = storage.TryReadString("container-type");
                if (templateTypeResult.Success && templateTypeResult.ResultObject == MigrationHandler_12_1_0_0.EDA_PROJECT_CONTAINER_TYPE)
                {
                    // The rename record is per container. Clearing it keeps one container's
                    // renames from rewriting another container's suppressed names.
                    this._RenamedDataObjects.Clear();

                    // Create a collection of DataReferences that need to be migrated.
                    MethodResult<string> adaptedEntityResults = storage.TryReadString(ADAPTED_ENTITY_MAP);
                    if (adaptedEntityResults.Success)
                    {
                        // Convert the string into a dictionary.
                        Dictionary<string, PersistentDataId> persistenceDictionary = new Dictionary<string, PersistentDataId>();
                        // Entries are separated by "$$" and each entry is "key::id". Empty
                        // segments are dropped, so a trailing "$$" or a doubled separator adds no
                        // entry.
                        string[] dictEntryArray = adaptedEntityResults.ResultObject.Split(new[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);
                        string[] colonArray = new[] { "::" };
                        foreach (string srcDictEntry in dictEntryArray)
                        {
                            // Split up the entry into the key and value.
                            string[] splitEntry = srcDictEntry.Split(colonArray, StringSplitOptions.RemoveEmptyEntries);
                            // A key or id that itself contains "::" yields more than two parts.
                            // Only the first two parts are used, and the rest of the entry is
                            // lost.
                            DebugAssertHelper.Assert(splitEntry.Length == 2);

                            PersistentDataId persistentDataId = new PersistentDataId(splitEntry[1]);
                            // Dictionary.Add throws on a duplicate key, so a map that repeats a
                            // key stops the migration of this container.
                            persistenceDictionary.Add(splitEntry[0], persistentDataId);
                        }

                        // Convert the persistence map into a list, section off the key into aspects used to migrate different items.
                        List<KeyValuePair<string[], PersistentDataId>> persistenceList = new List<KeyValuePair<string[], PersistentDataId>>(persistenceDictionary.Count);
                        foreach (KeyValuePair<string, PersistentDataId> srcPersistenceEntry in persistenceDictionary)
                        {
                            // Split up the entry key into the separate keys per entity type.
                            string[] splitKeys = this.SplitKey(srcPersistenceEntry.Key);
                            KeyValuePair<string[], PersistentDataId> kvp = new KeyValuePair<string[], PersistentDataId>(splitKeys, srcPersistenceEntry.Value);
                            persistenceList.Add(kvp);
                        }

                        // Check to see if this Container has already been migrated to 12.1 or later.
                        bool containerAlreadyMigrated = false;
                        foreach (KeyValuePair<string[], PersistentDataId> currentDataObject in persistenceList)
                        {
                            // A non-empty Behavior slot can only come from a "{...}" segment,
                            // which is the newer key format. One such entry is enough to treat the
                            // whole container as already upgraded.
                            if (!String.IsNullOrEmpty(currentDataObject.Key[(int)DataEnum.Behavior]))
                            {
                                containerAlreadyMigrated = true;
                            }

                            // "Isotropic Hardening" and "Kinematic Hardening" in the definition
                            // slot are the names the merged hardening properties carry after this
                            // migration, so finding either also marks the container as upgraded.
                            if (currentDataObject.Key[(int)DataEnum.DefinitionMethod] == "Isotropic Hardening")
                            {
                                containerAlreadyMigrated = true;
                            }

                            if (currentDataObject.Key[(int)DataEnum.DefinitionMethod] == "Kinematic Hardening")
                            {
                                containerAlreadyMigrated = true;
                            }

                            // The first match settles it, so the rest of the list is not scanned.
                            if (containerAlreadyMigrated)
                            {
                                break;
                            }
                        }

                        // Create the new Graph object with the current data.
                        Node rootNode = null;
                        if (!containerAlreadyMigrated)
                        {
                            // Create a graph that represents the persisted data.
                            rootNode = CreateHierarchy(persistenceList);

                            // Migrate the following properties in order:
                            // 1. Elasticity - Isotropic Elasticity-->Orthotropic Elasticity
                            // 2. Elasticity - Orthotropic Elasticity-->Isotropic Elasticity
                            // 3. Thermal Conductivity - Isotropic Thermal Conductivity-->Orthotropic Thermal Conductivity
                            // 4. Thermal Conductivity - Orthotropic Thermal Conductivity-->Isotropic Thermal Conductivity
                            // 5. Resistivity - Isotropic Resistivity-->Orthotropic Resistivity
                            // 6. Resistivity - Orthotropic Resistivity-->Isotropic Resistivity
                            // 7. Relative Permeability - Relative Permeability-->Relative Permeability (Orthotropic)
                            // 8. Relative Permeability - Relative Permeability (Orthotropic)-->Relative Permeability
                            // 9. Coefficient of Thermal Expansion - Instantaneous to Secant
                            // 10. Bilinear Isotropic Hardening-->Isotropic Hardening
                            // 11. Multilinear Isotropic Hardening-->Isotropic Hardening
                            // 12. Bilinear Kinematic Hardening-->Kinematic Hardening
                            // 13. Multilinear Kinematic Hardening-->Kinematic Hardening
                            MigrateElasticity(rootNode, storage);   // 1, 2
                            MigrateThermalConductivity(rootNode, storage);  // 3, 4
                            MigrateResistivity(rootNode, storage);  // 5, 6
                            MigrateRelativePermeability(rootNode, storage); // 7, 8
                            MigrateCoefficientOfThermalExpansion(rootNode, storage);    // 9
                            MigrateIsotropicHardening(rootNode, storage);   // 10, 11
                            MigrateKinematicHardening(rootNode, storage);   // 12, 13
                            MigratePermittivity(rootNode, storage);
                            MigrateSeebeckCoefficient(rootNode, storage);
                        }

                        // Handle deleting old properties.
                        this.DeleteProperties(storage, "Material", new string[] { "MaterialProperties" });

                        if (!containerAlreadyMigrated)
                        {
                            // Now update the adapted entity map so there is a new key for the migrated data.
                            persistenceList = this.FlattenHierarchy(rootNode);

                            // Create a new Dictionary with the modified data.
                            persistenceDictionary.Clear();
                            foreach (KeyValuePair<string[], PersistentDataId> kvp in persistenceList)
                            {
                                string key = CombineKey(kvp.Key);
                                // Two nodes that end up with identical keys after renaming would
                                // make Add throw. The merges above keep keys distinct by giving
                                // each merged child a different definition or behavior.
                                persistenceDictionary.Add(key, kvp.Value);
                            }

                            // Write the adapator entity map back to storage.
                            string newMapString = this.ConvertDictionaryToString(persistenceDictionary);
                            // The value is deleted before it is written, so the map is replaced
                            // rather than added as a second entry.
                            storage.DeleteValue(ADAPTED_ENTITY_MAP);
                            storage.WriteString(ADAPTED_ENTITY_MAP, newMapString);
                        }
                    }

                    // The following easily handles the situation where the DataReferenceDataObjectAdapter contained a suppressed DataIdentifier name.
                    // Because the dataObject is written to the new unique name, we must handle renaming SUPPRESSEDDATAOBJECT on the adapted object.
                    MethodResult<ReadOnlyCollection<string>> suppressedDataObjectResults = storage.TryReadStringCollection(SUPPRESSED_DATAOBJECT);
                    if (suppressedDataObjectResults.Success)
                    {
                        List<string> newNames = new List<string>();
                        foreach (string name in suppressedDataObjectResults.ResultObject)
                        {
                            // Keys here are old DataIdentifier names and values are the full new
                            // DataIdentifier strings. A renamed entry is therefore replaced by the
                            // identifier's full string form, not just its name.
                            if (this._RenamedDataObjects.ContainsKey(name))
                            {
                                string renamedDataObject = string.Empty;
                                this._RenamedDataObjects.TryGetValue(name, out renamedDataObject);
                                newNames.Add(renamedDataObject);
                            }
                            else
                            {
                                newNames.Add(name);
                            }
                        }

                        storage.DeleteValue(SUPPRESSED_DATAOBJECT);
                        storage.WriteStringCollection(SUPPRESSED_DATAOBJECT, newNames);
                    }
                }

                // Returning false stops the visitor from descending into the container, because
                // its objects have already been rewritten here.
                return false;
            }

            return base.Visit(storage, context);
        }

        #endregion

        #region Data Model Migration Methods

        /// <summary>
        /// Migrates the Elasticity persisted values.
        /// </summary>
        /// <param name="rootNode">The root element for the new material definition.</param>
        /// <param name="containerStorage">The container storage.</param>        
        private void MigrateElasticity(Node rootNode, IStorageObjectWriter containerStorage)
        {
            // Each root child is a material; its children are property nodes and their children
            // are property data nodes.
            foreach (Node materialNode in rootNode.Children)
            {
                // These are property-level nodes, and each holds a property data child of the same
                // name.
                Node isotropicNode = materialNode.FindChild("Isotropic Elasticity");
                Node orthotropicNode = materialNode.FindChild("Orthotropic Elasticity");
                if (isotropicNode != null && orthotropicNode != null)
                {
                    // The new Elasticity node will go under the Isotropic Elasticity node.
                    this.RenameNode(isotropicNode, "Elasticity", containerStorage);

                    // Rename the Isotropic Elasticity to Elasticity and set the Definition to Isotropic.
                    Node isotropicElasticityNode = isotropicNode.FindChild("Isotropic Elasticity");
                    // The data name becomes "Elasticity" with the definition left empty and the
                    // behavior set to "Isotropic". The next rename gives the orthotropic data
                    // "Orthotropic", so the two keys stay distinct.
                    this.RenameNode(isotropicElasticityNode, "Elasticity", string.Empty, "Isotropic", containerStorage);

                    // Move the Orthotropic Elasticity to Elasticty and set the Definition to Orthotropic before deleting the orthotropicNode.
                    Node orthotropicElasticityNode = orthotropicNode.FindChild("Orthotropic Elasticity");
                    // The data node is moved before its old parent is deleted. Otherwise
                    // DeleteNode would drop it from the tree, and FlattenHierarchy would leave it
                    // out of the new map.
                    this.MoveNode(orthotropicElasticityNode, orthotropicNode, isotropicNode);
                    this.RenameNode(orthotropicElasticityNode, "Elasticity", string.Empty, "Orthotropic", containerStorage);

                    // Only the emptied orthotropic property object is removed from storage. The
                    // moved data node keeps its own stored object.
                    this.DeleteNode(orthotropicNode, materialNode, containerStorage);
                }
                else if (isotropicNode != null)
                {
                    // Rename the Isotropic Elasticity to Elasticity and set the Definition to Isotropic.
                    this.RenameNode(isotropicNode, "Elasticity", containerStorage);

                    Node isotropicElasticityNode = isotropicNode.FindChild("Isotropic Elasticity");
                    this.RenameNode(isotropicElasticityNode, "Elasticity", string.Empty, "Isotropic", containerStorage);
                }
                else if (orthotropicNode != null)
                {
                    // Rename the Orthotropic Elasticity to Elasticity and set the Definition to Orthotropic.
                    this.RenameNode(orthotropicNode, "Elasticity", containerStorage);

                    Node orthotropicElasticityNode = orthotropicNode.FindChild("Orthotropic Elasticity");
                    this.RenameNode(orthotropicElasticityNode, "Elasticity", string.Empty, "Orthotropic", containerStorage);
                }
            }
        }

        /// <summary>
        /// Migrates the Thermal Conductivity persisted values.
        /// </summary>
        /// <param name="rootNode">The root element for the new material definition.</param>
        /// <param name="containerStorage">The container storage.</param>        
        private void MigrateThermalConductivity(Node rootNode, IStorageObjectWriter containerStorage)
        {
            foreach (Node materialNode in rootNode.Children)
            {
                Node parentNode = materialNode.FindChild("Thermal Conductivity");
                if (parentNode != null)
                {
                    // The property is already named "Thermal Conductivity", and its data children
                    // differ only by definition. Passing null storage changes only the tree key,
                    // which moves the old definition value into the behavior slot; no stored
                    // object is renamed.
                    Node isotropicNode = parentNode.FindChild("Thermal Conductivity", "Isotropic", string.Empty);
                    if (isotropicNode != null)
                    {
                        this.RenameNode(isotropicNode, "Thermal Conductivity", string.Empty, "Isotropic", null);
                    }

                    Node orthotropicNode = parentNode.FindChild("Thermal Conductivity", "Orthotropic", string.Empty);
                    if (orthotropicNode != null)
                    {
                        this.RenameNode(orthotropicNode, "Thermal Conductivity", string.Empty, "Orthotropic", null);
                    }
                }
            }
        }

        /// <summary>
        /// Migrates the Resistivity persisted values.
        /// </summary>
        /// <param name="rootNode">The root element for the new material definition.</param>
        /// <param name="containerStorage">The container storage.</param>        
        private void MigrateResistivity(Node rootNode, IStorageObjectWriter containerStorage)
        {
            foreach (Node materialNode in rootNode.Children)
            {
                Node parentNode = materialNode.FindChild("Resistivity");
                if (parentNode != null)
                {
                    // Same pattern as thermal conductivity: only the tree key changes, and storage
                    // is left alone.
                    Node isotropicNode = parentNode.FindChild("Resistivity", "Isotropic", string.Empty);
                    if (isotropicNode != null)
                    {
                        this.RenameNode(isotropicNode, "Resistivity", string.Empty, "Isotropic", null);
                    }

                    Node orthotropicNode = parentNode.FindChild("Resistivity", "Orthotropic", string.Empty);
                    if (orthotropicNode != null)
                    {
                        this.RenameNode(orthotropicNode, "Resistivity", string.Empty, "Orthotropic", null);
                    }
                }
            }
        }

        /// <summary>
        /// Migrates the Relative Permeability persisted values.
        /// </summary>
        /// <param name="rootNode">The root element for the new material definition.</param>
        /// <param name="containerStorage">The container storage.</param>        
        private void MigrateRelativePermeability(Node rootNode, IStorageObjectWriter containerStorage)
        {
            foreach (Node materialNode in rootNode.Children)
            {
                Node isotropicNode = materialNode.FindChild("Relative Permeability");
                Node orthotropicNode = materialNode.FindChild("Relative Permeability (Orthotropic)");
                if (isotropicNode != null && orthotropicNode != null)
                {
                    // The property node already has the target name "Relative Permeability", so
                    // only its data child is retagged, and only in the tree.
                    Node isotropicRelativePermeabilityNode = isotropicNode.FindChild("Relative Permeability");
                    this.RenameNode(isotropicRelativePermeabilityNode, "Relative Permeability", string.Empty, "Isotropic", null);

                    // Move the Orthotropic Relative Permeability to Relative Permeability before deleting the orthotropicNode.
                    Node orthotropicRelativePermeabilityNode = orthotropicNode.FindChild("Relative Permeability (Orthotropic)");
                    this.MoveNode(orthotropicRelativePermeabilityNode, orthotropicNode, isotropicNode);
                    // Storage is renamed here so the stored name drops the " (Orthotropic)"
                    // suffix. GetUniqueDataIdentifier appends a number if the isotropic object
                    // already uses that name.
                    this.RenameNode(orthotropicRelativePermeabilityNode, "Relative Permeability", string.Empty, "Orthotropic", containerStorage);

                    this.DeleteNode(orthotropicNode, materialNode, containerStorage);
                }
                else if (isotropicNode != null)
                {
                    Node isotropicRelativePermeabilityNode = isotropicNode.FindChild("Relative Permeability");
                    this.RenameNode(isotropicRelativePermeabilityNode, "Relative Permeability", string.Empty, "Isotropic", null);
                }
                else if (orthotropicNode != null)
                {
                    // With no isotropic property present, the orthotropic property itself becomes
                    // "Relative Permeability".
                    this.RenameNode(orthotropicNode, "Relative Permeability", containerStorage);

                    Node orthotropicRelativePermeabilityNode = orthotropicNode.FindChild("Relative Permeability (Orthotropic)");
                    this.RenameNode(orthotropicRelativePermeabilityNode, "Relative Permeability", string.Empty, "Orthotropic", containerStorage);
                }
            }
        }

        /// <summary>
        /// Migrates the Coefficient of Thermal Expansion persisted values.
        /// </summary>
        /// <param name="rootNode">The root element for the new material definition.</param>
        /// <param name="containerStorage">The container storage.</param>        
        private void MigrateCoefficientOfThermalExpansion(Node rootNode, IStorageObjectWriter containerStorage)
        {
            foreach (Node materialNode in rootNode.Children)
            {
                Node parentNode = materialNode.FindChild("Coefficient of Thermal Expansion");
                if (parentNode != null)
                {
                    // Both the coefficient and its reference temperature get definition "Secant"
                    // and behavior "Isotropic", but only in the tree key; stored object names stay
                    // unchanged.
                    Node secantNode = parentNode.FindChild("Coefficient of Thermal Expansion");
                    if (secantNode != null)
                    {
                        this.RenameNode(secantNode, "Coefficient of Thermal Expansion", "Secant", "Isotropic", null);
                    }

                    Node referenceNode = parentNode.FindChild("Reference Temperature");
                    if (referenceNode != null)
                    {
                        this.RenameNode(referenceNode, "Reference Temperature", "Secant", "Isotropic", null);
                    }
                }
            }
        }

        /// <summary>
        /// Migrates the Isotropic Hardening persisted values.
        /// </summary>
        /// <param name="rootNode">The root element for the new material definition.</param>
        /// <param name="containerStorage">The container storage.</param>        
        private void MigrateIsotropicHardening(Node rootNode, IStorageObjectWriter containerStorage)
        {
            foreach (Node materialNode in rootNode.Children)
            {
                Node bilinearNode = materialNode.FindChild("Bilinear Isotropic Hardening");
                Node multilinearNode = materialNode.FindChild("Multilinear Isotropic Hardening");
                if (bilinearNode != null && multilinearNode != null)
                {
                    // The new Isotropic Hardening node will go under the Bilinear Isotropic Hardening node.
                    this.RenameNode(bilinearNode, "Isotropic Hardening", containerStorage);

                    // Rename the Bilinear Isotropic Hardening to Isotropic Hardening and set the Definition to Bilinear.
                    Node isotropicElasticityNode = bilinearNode.FindChild("Bilinear Isotropic Hardening");
                    // The split here is the reverse of elasticity. The definition slot gets the
                    // "Bilinear" or "Multilinear" value and the behavior is left empty.
                    this.RenameNode(isotropicElasticityNode, "Isotropic Hardening", "Bilinear", string.Empty, containerStorage);

                    // Move the Multilinear Isotropic Hardening under the new node and set the Definition to Multilinear before deleting the multilinearNode.
                    Node orthotropicElasticityNode = multilinearNode.FindChild("Multilinear Isotropic Hardening");
                    this.MoveNode(orthotropicElasticityNode, multilinearNode, bilinearNode);
                    this.RenameNode(orthotropicElasticityNode, "Isotropic Hardening", "Multilinear", string.Empty, containerStorage);

                    this.DeleteNode(multilinearNode, materialNode, containerStorage);
                }
                else if (bilinearNode != null)
                {
                    // Rename the Bilinear Isotropic Hardening to Isotropic Hardening and set the Definition to Bilinear.
                    this.RenameNode(bilinearNode, "Isotropic Hardening", containerStorage);

                    Node bilinearHardeningNode = bilinearNode.FindChild("Bilinear Isotropic Hardening");
                    this.RenameNode(bilinearHardeningNode, "Isotropic Hardening", "Bilinear", string.Empty, containerStorage);
                }
                else if (multilinearNode != null)
                {
                    // Rename the Multilinear Isotropic Hardening to Isotropic Hardening and set the Definition to Multilinear.
                    this.RenameNode(multilinearNode, "Isotropic Hardening", containerStorage);

                    Node orthotropicElasticityNode = multilinearNode.FindChild("Multilinear Isotropic Hardening");
                    this.RenameNode(orthotropicElasticityNode, "Isotropic Hardening", "Multilinear", string.Empty, containerStorage);
                }
            }
        }

        /// <summary>
        /// Migrates the Kinematic Hardening persisted values.
        /// </summary>
        /// <param name="rootNode">The root element for the new material definition.</param>
        /// <param name="containerStorage">The container storage.</param>        
        private void MigrateKinematicHardening(Node rootNode, IStorageObjectWriter containerStorage)
        {
            foreach (Node materialNode in rootNode.Children)
            {
                Node bilinearNode = materialNode.FindChild("Bilinear Kinematic Hardening");
                Node multilinearNode = materialNode.FindChild("Multilinear Kinematic Hardening");
                Node chabocheNode = materialNode.FindChild("Chaboche Kinematic Hardening");
                // The order is bilinear, then multilinear. When both exist, the bilinear node
                // always becomes the surviving "Kinematic Hardening" parent.
                List<Node> parentNodes = new List<Node>();
                if (bilinearNode != null)
                {
                    parentNodes.Add(bilinearNode);
                }

                if (multilinearNode != null)
                {
                    parentNodes.Add(multilinearNode);
                }

                if (parentNodes.Count == 1)
                {
                    // The new node will go under either the Multilinear or Bilinear Kinematic Hardening node.
                    Node parentNode = parentNodes[0];
                    // The behavior is the first word of the property name. Example: "Multilinear
                    // Kinematic Hardening" gives "Multilinear", and the child is then looked up as
                    // "Multilinear Kinematic Hardening".
                    string loadedBehavior = parentNode.Name;
                    int index = loadedBehavior.IndexOf(' ');
                    loadedBehavior = loadedBehavior.Substring(0, index);
                    this.RenameNode(parentNode, "Kinematic Hardening", containerStorage);

                    // Rename the child to Kinematic Hardening and set the Definition to the loaded behavior.
                    Node kinematicHardeningNode = parentNode.FindChild(loadedBehavior + " Kinematic Hardening");
                    this.RenameNode(kinematicHardeningNode, "Kinematic Hardening", loadedBehavior, string.Empty, containerStorage);
                }
                else if (parentNodes.Count == 2)
                {
                    // The new node will go under the first parent node.
                    Node parentNode1 = parentNodes[0];
                    Node parentNode2 = parentNodes[1];

                    // Get the behavior for both parent nodes.
                    string loadedBehavior1 = parentNode1.Name;
                    string loadedBehavior2 = parentNode2.Name;
                    int index = loadedBehavior1.IndexOf(' ');
                    loadedBehavior1 = loadedBehavior1.Substring(0, index);
                    index = loadedBehavior2.IndexOf(' ');
                    loadedBehavior2 = loadedBehavior2.Substring(0, index);

                    this.RenameNode(parentNode1, "Kinematic Hardening", containerStorage);

                    Node kinematicHardeningNode = parentNode1.FindChild(loadedBehavior1 + " Kinematic Hardening");
                    this.RenameNode(kinematicHardeningNode, "Kinematic Hardening", loadedBehavior1, string.Empty, containerStorage);

                    kinematicHardeningNode = parentNode2.FindChild(loadedBehavior2 + " Kinematic Hardening");
                    this.MoveNode(kinematicHardeningNode, parentNode2, parentNode1);
                    this.RenameNode(kinematicHardeningNode, "Kinematic Hardening", loadedBehavior2, string.Empty, containerStorage);

                    this.DeleteNode(parentNode2, materialNode, containerStorage);
                }

                // Chaboche data has no data child named after the property. Its seven named
                // coefficients are each tagged with definition "Chaboche".
                if (chabocheNode != null)
                {
                    Node parentNode;
                    Node childNode;
                    string loadedBehavior = "Chaboche";

                    if (parentNodes.Count == 0)
                    {
                        // Move everything to the Chaboche node
                        parentNode = chabocheNode;

                        this.RenameNode(parentNode, "Kinematic Hardening", containerStorage);

                        // FindChild returns null when a coefficient is missing, and RenameNode
                        // would then throw. All seven coefficients are expected to exist on a
                        // Chaboche property.
                        Node creepParam_n = parentNode.FindChild("Creep Parameter n");
                        this.RenameNode(creepParam_n, "Creep Parameter n", loadedBehavior, string.Empty, null);

                        Node creepParam_K = parentNode.FindChild("Creep Parameter K");
                        this.RenameNode(creepParam_K, "Creep Parameter K", loadedBehavior, string.Empty, null);

                        Node creepParam_k = parentNode.FindChild("Creep Parameter k");
                        this.RenameNode(creepParam_k, "Creep Parameter k", loadedBehavior, string.Empty, null);

                        Node isoHardCoeff_b = parentNode.FindChild("Isotropic Hardening Coefficient b");
                        this.RenameNode(isoHardCoeff_b, "Isotropic Hardening Coefficient b", loadedBehavior, string.Empty, null);

                        Node isoHardCoeff_Q = parentNode.FindChild("Isotropic Hardening Coefficient Q");
                        this.RenameNode(isoHardCoeff_Q, "Isotropic Hardening Coefficient Q", loadedBehavior, string.Empty, null);

                        Node kinHardCoeff_ca1 = parentNode.FindChild("Kinematic Hardening Coefficient ca1");
                        this.RenameNode(kinHardCoeff_ca1, "Kinematic Hardening Coefficient ca1", loadedBehavior, string.Empty, null);

                        Node kinHardCoeff_c1 = parentNode.FindChild("Kinematic Hardening Coefficient c1");
                        this.RenameNode(kinHardCoeff_c1, "Kinematic Hardening Coefficient c1", loadedBehavior, string.Empty, null);
                    }
                    else
                    {
                        // Move everything to the parent node, then delete the Chaboche node
                        parentNode = parentNodes[0];
                        childNode = chabocheNode;

                        // Move the Chaboche data to the already created node
                        Node creepParam_n = childNode.FindChild("Creep Parameter n");
                        // All moves happen before the renames and before the Chaboche node is
                        // deleted, so every coefficient is out of the deleted node first.
                        this.MoveNode(creepParam_n, childNode, parentNode);

                        Node creepParam_K = childNode.FindChild("Creep Parameter K");
                        this.MoveNode(creepParam_K, childNode, parentNode);

                        Node creepParam_k = childNode.FindChild("Creep Parameter k");
                        this.MoveNode(creepParam_k, childNode, parentNode);

                        Node isoHardCoeff_b = childNode.FindChild("Isotropic Hardening Coefficient b");
                        this.MoveNode(isoHardCoeff_b, childNode, parentNode);

                        Node isoHardCoeff_Q = childNode.FindChild("Isotropic Hardening Coefficient Q");
                        this.MoveNode(isoHardCoeff_Q, childNode, parentNode);

                        Node kinHardCoeff_ca1 = childNode.FindChild("Kinematic Hardening Coefficient ca1");
                        this.MoveNode(kinHardCoeff_ca1, childNode, parentNode);

                        Node kinHardCoeff_c1 = childNode.FindChild("Kinematic Hardening Coefficient c1");
                        this.MoveNode(kinHardCoeff_c1, childNode, parentNode);

                        // Rename the properties appropriately.
                        this.RenameNode(creepParam_n, "Creep Parameter n", loadedBehavior, string.Empty, null);
                        this.RenameNode(creepParam_K, "Creep Parameter K", loadedBehavior, string.Empty, null);
                        this.RenameNode(creepParam_k, "Creep Parameter k", loadedBehavior, string.Empty, null);
                        this.RenameNode(isoHardCoeff_b, "Isotropic Hardening Coefficient b", loadedBehavior, string.Empty, null);
                        this.RenameNode(isoHardCoeff_Q, "Isotropic Hardening Coefficient Q", loadedBehavior, string.Empty, null);
                        this.RenameNode(kinHardCoeff_ca1, "Kinematic Hardening Coefficient ca1", loadedBehavior, string.Empty, null);
                        this.RenameNode(kinHardCoeff_c1, "Kinematic Hardening Coefficient c1", loadedBehavior, string.Empty, null);

                        // Deleting the Chaboche property removes only its own stored object; the
                        // moved coefficients keep theirs.
                        this.DeleteNode(childNode, materialNode, containerStorage);
                    }
                }
            }
        }
        /// <summary>
        /// Migrates the Orthotropic Relative Permittivity persisted values.
        /// </summary>
        /// <param name="rootNode">The root element for the new material definition.</param>
        /// <param name="containerStorage">The container storage.</param>
        private void MigratePermittivity(Node rootNode, IStorageObjectWriter containerStorage)
        {
            foreach (Node materialNode in rootNode.Children)
            {
                Node isotropicNode = materialNode.FindChild("Relative Permittivity");
                Node orthotropicNode = materialNode.FindChild("Orthotropic Relative Permittivity");
                if (isotropicNode != null && orthotropicNode != null)
                {
                    Node isotropicRelativePermittivityNode = isotropicNode.FindChild("Relative Permittivity");
                    this.RenameNode(isotropicRelativePermittivityNode, "Relative Permittivity", string.Empty, "Isotropic", null);

                    // Move the Orthotropic node to Isotropic before deleting the orthotropicNode.
                    Node orthotropicRelativePermittivityNode = orthotropicNode.FindChild("Orthotropic Relative Permittivity");
                    // The orthotropic data node is moved under the isotropic property before its
                    // own property node is deleted, so it survives in the rebuilt map.
                    this.MoveNode(orthotropicRelativePermittivityNode, orthotropicNode, isotropicNode);
                    // Storage is renamed so the stored name matches the isotropic one. A numeric
                    // suffix is added if that name is already taken.
                    this.RenameNode(orthotropicRelativePermittivityNode, "Relative Permittivity", string.Empty, "Orthotropic", containerStorage);

                    this.DeleteNode(orthotropicNode, materialNode, containerStorage);
                }
                else if (isotropicNode != null)
                {
                    Node isotropicRelativePermittivityNode = isotropicNode.FindChild("Relative Permittivity");
                    this.RenameNode(isotropicRelativePermittivityNode, "Relative Permittivity", string.Empty, "Isotropic", null);
                }
                else if (orthotropicNode != null)
                {
                    this.RenameNode(orthotropicNode, "Relative Permittivity", containerStorage);

                    Node orthotropicRelativePermittivityNode = orthotropicNode.FindChild("Orthotropic Relative Permittivity");
                    this.RenameNode(orthotropicRelativePermittivityNode, "Relative Permittivity", string.Empty, "Orthotropic", containerStorage);
                }
            }
        }

        /// <summary>
        /// Migrates the SeebeckCoefficient persisted values.
        /// </summary>
        /// <param name="rootNode">The root element for the new material definition.</param>
        /// <param name="containerStorage">The container storage.</param>
        private void MigrateSeebeckCoefficient(Node rootNode, IStorageObjectWriter containerStorage)
        {
            foreach (Node materialNode in rootNode.Children)
            {
                Node isotropicNode = materialNode.FindChild("Seebeck Coefficient");
                Node orthotropicNode = materialNode.FindChild("Orthotropic Seebeck Coefficient");
                if (isotropicNode != null && orthotropicNode != null)
                {
                    Node isotropicSeebeckCoefficientNode = isotropicNode.FindChild("Seebeck Coefficient");
                    this.RenameNode(isotropicSeebeckCoefficientNode, "Seebeck Coefficient", string.Empty, "Isotropic", null);

                    // Move the Orthotropic node to Isotropic before deleting the orthotropicNode.
                    Node orthotropicSeebeckCoefficientNode = orthotropicNode.FindChild("Orthotropic Seebeck Coefficient");
                    // Same merge as permittivity. The orthotropic data is moved first, then
                    // renamed in storage, and then its old property node is deleted.
                    this.MoveNode(orthotropicSeebeckCoefficientNode, orthotropicNode, isotropicNode);
                    this.RenameNode(orthotropicSeebeckCoefficientNode, "Seebeck Coefficient", string.Empty, "Orthotropic", containerStorage);

                    this.DeleteNode(orthotropicNode, materialNode, containerStorage);
                }
                else if (isotropicNode != null)
                {
                    Node isotropicSeebeckNode = isotropicNode.FindChild("Seebeck Coefficient");
                    this.RenameNode(isotropicSeebeckNode, "Seebeck Coefficient", string.Empty, "Isotropic", null);
                }
                else if (orthotropicNode != null)
                {
                    this.RenameNode(orthotropicNode, "Seebeck Coefficient", containerStorage);

                    Node orthotropicSeebeckNode = orthotropicNode.FindChild("Orthotropic Seebeck Coefficient");
                    this.RenameNode(orthotropicSeebeckNode, "Seebeck Coefficient", string.Empty, "Orthotropic", containerStorage);
                }
            }
        }

        #region Helper Methods

        /// <summary>
        /// Create a node structure from the provided list.
        /// </summary>
        /// <param name="persistenceList">A list which contains the key (type, name, definition, behavior, persistence GUID) pair.</param>
        /// <returns>Return the root node for the produced tree.</returns>
        private Node CreateHierarchy(List<KeyValuePair<string[], PersistentDataId>> persistenceList)
        {
            // Create the root node.
            Node rootNode = new Node();

            // Find the materials.
            foreach (KeyValuePair<string[], PersistentDataId> kvp in persistenceList)
            {
                if (kvp.Key[(int)DataEnum.Type] != "Material")
                {
                    continue;
                }

                Node materialNode = new Node(kvp.Key, kvp.Value);
                rootNode.Children.Add(materialNode);
            }

            // Add the material properties.
            foreach (KeyValuePair<string[], PersistentDataId> kvp in persistenceList)
            {
                if (kvp.Key[(int)DataEnum.Type] != "MaterialProperty")
                {
                    continue;
                }

                // Find the parent that the match up with.
                string name = kvp.Key[(int)DataEnum.Material];
                // Assumes the named material exists in the map; if it does not, parent is null and
                // Add throws.
                Node parent = rootNode.FindChild(name);

                // Create a node object to hold data and add to the parent.
                Node childNode = new Node(kvp.Key, kvp.Value);
                parent.Children.Add(childNode);
            }

            // Add the material property data.
            foreach (KeyValuePair<string[], PersistentDataId> kvp in persistenceList)
            {
                if (kvp.Key[(int)DataEnum.Type] != "MaterialPropertyData")
                {
                    continue;
                }

                // Find the parent that the match up with.
                string materialName = kvp.Key[(int)DataEnum.Material];
                Node materialNode = rootNode.FindChild(materialName);

                string propertyName = kvp.Key[(int)DataEnum.Property];
                Node propertyNode = materialNode.FindChild(propertyName);

                // Create a node object to hold data and add to the parent.
                Node childNode = new Node(kvp.Key, kvp.Value);
                propertyNode.Children.Add(childNode);
            }

            // Add the material variable data.
            foreach (KeyValuePair<string[], PersistentDataId> kvp in persistenceList)
            {
                if (kvp.Key[(int)DataEnum.Type] != "MaterialVariable")
                {
                    continue;
                }

                // Find the parent that the match up with.
                string materialName = kvp.Key[(int)DataEnum.Material];
                Node materialNode = rootNode.FindChild(materialName);

                string propertyName = kvp.Key[(int)DataEnum.Property];
                Node propertyNode = materialNode.FindChild(propertyName);

                string propertyDataName = kvp.Key[(int)DataEnum.PropertyData];
                string definition = kvp.Key[(int)DataEnum.DefinitionMethod];
                string behavior = kvp.Key[(int)DataEnum.Behavior];
                // A variable is attached using the name, definition and behavior of its data node,
                // because data nodes can share a name and differ only by these tags.
                Node propertyDataNode = propertyNode.FindChild(propertyDataName, definition, behavior);

                // Create a node object to hold data and add to the parent.
                Node childNode = new Node(kvp.Key, kvp.Value);
                propertyDataNode.Children.Add(childNode);
            }

            return rootNode;
        }

        /// <summary>
        /// Convert a graph tree back to a list which contains the key (type, name, definition, behavior, persistence GUID) pair.
        /// </summary>
        /// <param name="rootNode">The root node for the collection of data.</param>
        /// <returns>Return of a list which contains the key (type, name, definition, behavior, persistence GUID) pair.</returns>
        private List<KeyValuePair<string[], PersistentDataId>> FlattenHierarchy(Node rootNode)
        {
            List<KeyValuePair<string[], PersistentDataId>> persistenceList = new List<KeyValuePair<string[], PersistentDataId>>();
            foreach (Node materialNode in rootNode.Children)
            {
                // Create the key.
                string[] key = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
                key[(int)DataEnum.Type] = materialNode.Type;
                key[(int)DataEnum.Material] = materialNode.Name;

                // Add it to the collection.
                KeyValuePair<string[], PersistentDataId> pair = new KeyValuePair<string[], PersistentDataId>(key, materialNode.PersistenceGUID);
                persistenceList.Add(pair);

                foreach (Node propertyNode in materialNode.Children)
                {
                    // Create the key.
                    string[] keyProperty = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
                    keyProperty[(int)DataEnum.Type] = propertyNode.Type;
                    keyProperty[(int)DataEnum.Material] = materialNode.Name;
                    keyProperty[(int)DataEnum.Property] = propertyNode.Name;

                    // Add it to the collection.
                    KeyValuePair<string[], PersistentDataId> pairProperty = new KeyValuePair<string[], PersistentDataId>(keyProperty, propertyNode.PersistenceGUID);
                    persistenceList.Add(pairProperty);

                    foreach (Node propertyDataNode in propertyNode.Children)
                    {
                        // Create the key.
                        string[] keyPropertyData = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
                        keyPropertyData[(int)DataEnum.Type] = propertyDataNode.Type;
                        keyPropertyData[(int)DataEnum.Material] = materialNode.Name;
                        keyPropertyData[(int)DataEnum.Property] = propertyNode.Name;
                        keyPropertyData[(int)DataEnum.PropertyData] = propertyDataNode.Name;
                        keyPropertyData[(int)DataEnum.DefinitionMethod] = propertyDataNode.Definition;
                        keyPropertyData[(int)DataEnum.Behavior] = propertyDataNode.Behavior;

                        // Add it to the collection.
                        KeyValuePair<string[], PersistentDataId> pairPropertyData = new KeyValuePair<string[], PersistentDataId>(keyPropertyData, propertyDataNode.PersistenceGUID);
                        persistenceList.Add(pairPropertyData);

                        foreach (Node variableDataNode in propertyDataNode.Children)
                        {
                            // Create the key for the variable.
                            string[] keyVariableData = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
                            keyVariableData[(int)DataEnum.Type] = variableDataNode.Type;
                            keyVariableData[(int)DataEnum.Material] = materialNode.Name;
                            keyVariableData[(int)DataEnum.Property] = propertyNode.Name;
                            keyVariableData[(int)DataEnum.PropertyData] = propertyDataNode.Name;
                            // A variable takes its definition and behavior from its data node. Its
                            // key therefore follows any retagging done on that node.
                            keyVariableData[(int)DataEnum.DefinitionMethod] = propertyDataNode.Definition;
                            keyVariableData[(int)DataEnum.Behavior] = propertyDataNode.Behavior;
                            keyVariableData[(int)DataEnum.Variable] = variableDataNode.Name;

                            // Add it to the collection.
                            KeyValuePair<string[], PersistentDataId> pairVariableData = new KeyValuePair<string[], PersistentDataId>(keyVariableData, variableDataNode.PersistenceGUID);
                            persistenceList.Add(pairVariableData);
                        }
                    }
                }
            }

            return persistenceList;
        }

        /// <summary>
        /// This method gets a unique data identifier based on the specified data identifier. If the requested data identifier
        /// is not unique, then this method finds a new unique name appended with (1), (2), (3), etc until a unique data identifier is found.
        /// This method only works when the container already contains the specified data identifier.
        /// </summary>
        /// <param name="requestedDataIdentifier">The requested data identifier.</param>
        /// <param name="containerStorage">The container storage.</param>
        /// <returns>Return The unique data identifier based on the requested data identifier.</returns>
        private DataIdentifier GetUniqueDataIdentifier(DataIdentifier requestedDataIdentifier, IStorageObjectWriter containerStorage)
        {
            List<DataIdentifier> dataIdentifiers = new List<DataIdentifier>();

            foreach (IStorageObjectWriter dataStorage in containerStorage.Objects)
            {
                if (dataStorage.Name == "Object")
                {
                    // The SubName is the data identifier for this material object - parse it
                    DataIdentifier dataIdentifier = DataIdentifier.Parse(dataStorage.SubName);

                    // add it to the list of data ids in this container, but only if it is the same type
                    // as the data identifer that we last tried. if types don't match, then they cannot
                    // possibly be same data identifier name
                    if (
                        dataIdentifier.Type == requestedDataIdentifier.Type
                        )
                    {
                        dataIdentifiers.Add(dataIdentifier);
                    }
                }
            }

            // A name not yet used by this type is returned unchanged.
            if (!dataIdentifiers.Contains(requestedDataIdentifier))
            {
                return requestedDataIdentifier;
            }

            for (int index = 1; index <= int.MaxValue; index++)
            {
                // Example: if "Elasticity" is taken, this tries "Elasticity 1", then "Elasticity
                // 2", and so on. Each suffix is added to the requested name, not to a previous
                // attempt.
                DataIdentifier dataIdentifier = new DataIdentifier(requestedDataIdentifier.Container, requestedDataIdentifier.Type, requestedDataIdentifier.Name + " " + index);
                if (!dataIdentifiers.Contains(dataIdentifier))
                {
                    return dataIdentifier;
                }
            }

            return null;
        }

        /// <summary>
        /// Renames the given node.
        /// </summary>
        /// <param name="node">The node that contains the data.</param>
        /// <param name="name">The name to rename to.</param>
        /// <param name="containerStorage">The container storage.</param>
        private void RenameNode(Node node, string name, IStorageObjectWriter containerStorage)
        {
            // Rename the node object.
            node.Name = name;

            // This overload does not use or update _ProjectDataIdentifiers or _RenamedDataObjects.
            // Property-level renames therefore do not change suppressed names.
            DataReference dataReference = this.MigrationManager.GetUnboundDataReference(node.PersistenceGUID);
            if (dataReference == null)
            {
                // Must be suppressed data.
                return;
            }

            DataIdentifier previousPersistenceDataIdentifier = dataReference.DataIdentifier;
            // Only the name changes; the container and type are kept.
            DataIdentifier newPersistenceDataIdentifier = new DataIdentifier(previousPersistenceDataIdentifier.Container, previousPersistenceDataIdentifier.Type, name);

            // Check to ensure the rename is unique.
            newPersistenceDataIdentifier = this.GetUniqueDataIdentifier(newPersistenceDataIdentifier, containerStorage);

            foreach (IStorageObjectWriter dataStorage in containerStorage.Objects)
            {
                if (dataStorage.Name == "Object")
                {
                    // The SubName is the data identifier for this material object - parse it
                    DataIdentifier dataIdentifier = DataIdentifier.Parse(dataStorage.SubName);
                    if (dataIdentifier == previousPersistenceDataIdentifier)
                    {
                        // Found a matching data identifier - rename it
                        containerStorage.RenameSubObject(dataStorage.Name, previousPersistenceDataIdentifier.ToString(), dataStorage.Name, newPersistenceDataIdentifier.ToString());

                        dataStorage.DeleteValue("object-name");
                        dataStorage.WriteString("object-name", newPersistenceDataIdentifier.Name);

                        // Change the cache so the GetPersistableId method gets updated as intended.
                        this.MigrationManager.ChangeDataIdentifierForDataReferenceCache(
                            previousPersistenceDataIdentifier,
                            newPersistenceDataIdentifier);

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Renames the given node.
        /// </summary>
        /// <param name="node">The node that contains the data.</param>
        /// <param name="name">The name to rename to.</param>
        /// <param name="definition">The definition method to rename to.</param>
        /// <param name="behavior">The behavior to rename to.</param>
        /// <param name="containerStorage">The container storage.</param>
        private void RenameNode(Node node, string name, string definition, string behavior, IStorageObjectWriter containerStorage)
        {
            // Rename the node object.
            node.Name = name;
            node.Definition = definition;
            node.Behavior = behavior;

            // A null storage means the change is made to the tree only. Those tags still reach the
            // adapted entity map when it is rebuilt.
            if (containerStorage == null)
            {
                // This can be allowed for just changing the node object before any persistence changes occur.
                return;
            }

            DataReference dataReference = this.MigrationManager.GetUnboundDataReference(node.PersistenceGUID);
            if (dataReference == null)
            {
                DebugAssertHelper.Assert(false, "Unable to get a DataReference for the requested GUID.");

                // Must be suppressed data.
                return;
            }
            
            // Update the Node:ProjectDataIdentifier dictionary with the current DataReference object.
            DataIdentifier previousPersistenceDataIdentifier = dataReference.DataIdentifier;
            // The identifier is captured the first time a GUID is renamed, and later renames of
            // the same GUID start from it. Because the dictionary is cleared only by
            // ClearProjectDataIdentifiers, an entry can outlast one container.
            if (!this._ProjectDataIdentifiers.ContainsKey(node.PersistenceGUID))
            {
                this._ProjectDataIdentifiers.Add(node.PersistenceGUID, previousPersistenceDataIdentifier);
            }
            else
            {
                previousPersistenceDataIdentifier = this._ProjectDataIdentifiers[node.PersistenceGUID];
            }

            DataIdentifier newPersistenceDataIdentifier = new DataIdentifier(previousPersistenceDataIdentifier.Container, previousPersistenceDataIdentifier.Type, name);

            // Check to ensure the rename is unique.
            newPersistenceDataIdentifier = this.GetUniqueDataIdentifier(newPersistenceDataIdentifier, containerStorage);
            // An old name that was already renamed is refused. This keeps one suppressed name from
            // being mapped to two new identifiers, and the stored object is then left as it was.
            if (this._RenamedDataObjects.ContainsKey(previousPersistenceDataIdentifier.Name))
            {
                DebugAssertHelper.Assert(false, "Attempting to rename a DataReference which was already renamed.");
                return;
            }

            // The key is the old name only, while the value is the full new identifier string. The
            // suppressed-name rewrite in Visit relies on exactly these forms.
            this._RenamedDataObjects.Add(previousPersistenceDataIdentifier.Name, newPersistenceDataIdentifier.ToString());

            foreach (IStorageObjectWriter dataStorage in containerStorage.Objects)
            {
                if (dataStorage.Name == "Object")
                {
                    // The SubName is the data identifier for this material object - parse it
                    DataIdentifier dataIdentifier = DataIdentifier.Parse(dataStorage.SubName);
                    if (dataIdentifier == previousPersistenceDataIdentifier)
                    {
                        // Found a matching data identifier - rename it
                        containerStorage.RenameSubObject(dataStorage.Name, previousPersistenceDataIdentifier.ToString(), dataStorage.Name, newPersistenceDataIdentifier.ToString());

                        dataStorage.DeleteValue("object-name");
                        dataStorage.WriteString("object-name", newPersistenceDataIdentifier.Name);

                        // Change the cache so the GetPersistableId method gets updated as intended.
                        this.MigrationManager.ChangeDataIdentifierForDataReferenceCache(
                            previousPersistenceDataIdentifier,
                            newPersistenceDataIdentifier);

                        // At this point we can return, since we've successfully rename the data in the specified container.
                        // The caller is expected to hold on to the node object and use the name for this object,
                        // since when we serialize the new graph out, we'll be using the proper new name.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the given node to another parent.
        /// </summary>
        /// <param name="node">The node that contains the data.</param>
        /// <param name="oldParentNode">The old parent node.</param>
        /// <param name="newParent">The new node the node needs to get moved to.</param>
        private void MoveNode(Node node, Node oldParentNode, Node newParent)
        {
            // Only the tree changes. Stored objects are not keyed by parent, so nothing in storage
            // needs to move.
            oldParentNode.Children.Remove(node);
            newParent.Children.Add(node);
        }

        /// <summary>
        /// Deletes the given node.
        /// </summary>
        /// <param name="node">The node that contains the data.</param>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="containerStorage">The container storage.</param>        
        private void DeleteNode(Node node, Node parentNode, IStorageObjectWriter containerStorage)
        {
            // The node is taken out of the tree before the lookup. Even suppressed data with no
            // reference is left out of the rebuilt map.
            parentNode.Children.Remove(node);

            DataReference dataReference = this.MigrationManager.GetUnboundDataReference(node.PersistenceGUID);
            if (dataReference == null)
            {
                // No valid data object, which might be caused by suppressed data.
                return;
            }

            // Keep track of the data identifiers that need to get suppressed after the overall deletion process is finished.
            Dictionary<DataReference, PersistentDataId> suppressedDataIdentifiers = new Dictionary<DataReference, PersistentDataId>();

            // Find the data object within the container and remove it.
            foreach (IStorageObjectWriter dataStorage in ListOperations.Capture(containerStorage.Objects))
            {
                if (dataStorage.Name == "Object")
                {
                    string dataType = dataStorage.ReadString("class-type");
                    if (node.Type == dataType)
                    {
                        DataIdentifier dataIdentifier = DataIdentifier.Parse(dataStorage.SubName);
                        string name = dataIdentifier.Name;

                        // The match uses class type and name only, so any stored object of that
                        // type with the same name is deleted as well.
                        if (dataReference.Name == name)
                        {
                            // Remove the data object from storage.
                            containerStorage.DeleteSubObject("Object", dataStorage.SubName);

                            // Add it to the collection
                            suppressedDataIdentifiers.Add(dataReference, node.PersistenceGUID);

                            // Change the cache so the GetPersistableId method gets updated as intended.
                            this.MigrationManager.DeletePersistentIdFromDataReferenceCache(dataIdentifier);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits up the specified key into a string array.
        /// </summary>
        /// <param name="key">The key to parse.</param>
        /// <returns>Return a string array of the key.</returns>
        private string[] SplitKey(string key)
        {
            // Example key: "MaterialPropertyData:/Steel\Elasticity\Elasticity[Isotropic]". This
            // splits into the type "MaterialPropertyData" and the path
            // "Steel\Elasticity\Elasticity[Isotropic]".
            string[] colonArray = new[] { ":/" };
            string[] splitKey = key.Split(colonArray, StringSplitOptions.RemoveEmptyEntries);
            DebugAssertHelper.Assert(splitKey.Length == 2);

            string[] dataArray = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
            dataArray[0] = splitKey[0];

            // Check to see if an backslash contains.
            string[] backslashArray = new[] { "\\" };
            // Path depth picks the entity level: 1 is a material, 2 a property, 3 property data
            // and 4 a variable. Other depths leave the slots empty.
            string[] materialPropertiesString = splitKey[1].Split(backslashArray, StringSplitOptions.RemoveEmptyEntries);

            int size = materialPropertiesString.Length;
            switch (size)
            {
                case 1:
                {
                    dataArray[(int)DataEnum.Material] = materialPropertiesString[0];
                    break;
                }

                case 2:
                {
                    dataArray[(int)DataEnum.Material] = materialPropertiesString[0];
                    dataArray[(int)DataEnum.Property] = materialPropertiesString[1];
                    break;
                }

                case 3:
                {
                    dataArray[(int)DataEnum.Material] = materialPropertiesString[0];
                    dataArray[(int)DataEnum.Property] = materialPropertiesString[1];

                    // The 3rd element is the PropertyData.
                    string propertyData = materialPropertiesString[2];

                    // NOTE: there is no need to perform a check for potential old structures with this version
                    // of code, as this migration streght is handling old `Project.xml` files. This handler
                    // should be used to react to new data models.
                    string localStr = propertyData;
                    if (propertyData.Contains("["))
                    {
                        // Example: "Elasticity[Isotropic]" gives begIndex 10 and length 10. The
                        // substring "[Isotropic" trimmed of its brackets gives "Isotropic", and
                        // the data name becomes "Elasticity".
                        int begIndex = propertyData.IndexOf('[');
                        int endIndex = propertyData.IndexOf(']') - begIndex;
                        dataArray[(int)DataEnum.DefinitionMethod] = propertyData.Substring(begIndex, endIndex).Trim(new char[] { '[', ']' });
                        localStr = propertyData.Substring(0, begIndex);
                    }

                    if (localStr.Contains("{"))
                    {
                        // Braces are searched only in the text before any "[". Example:
                        // "Hardening{Bilinear}" gives the behavior "Bilinear" and the name
                        // "Hardening".
                        int begIndex = localStr.IndexOf('{');
                        int endIndex = localStr.IndexOf('}') - begIndex;
                        dataArray[(int)DataEnum.Behavior] = localStr.Substring(begIndex, endIndex).Trim(new char[] { '{', '}' });
                        // This cuts propertyData, not localStr. Both have the same prefix, so the
                        // cut at begIndex gives the same text.
                        localStr = propertyData.Substring(0, begIndex);
                    }

                    dataArray[(int)DataEnum.PropertyData] = localStr;
                    break;
                }

                case 4:
                {
                    dataArray[(int)DataEnum.Material] = materialPropertiesString[0];
                    dataArray[(int)DataEnum.Property] = materialPropertiesString[1];

                    // The 3rd element is the PropertyData.
                    string propertyData = materialPropertiesString[2];
                    string localStr = propertyData;

                    // NOTE: there is no need to perform a check for potential old structures with this version
                    // of code, as this migration streght is handling old `Project.xml` files. This handler
                    // should be used to react to new data models.
                    if (propertyData.Contains("["))
                    {
                        int begIndex = propertyData.IndexOf('[');
                        int endIndex = propertyData.IndexOf(']') - begIndex;
                        dataArray[(int)DataEnum.DefinitionMethod] = propertyData.Substring(begIndex, endIndex).Trim(new char[] { '[', ']' });
                        localStr = propertyData.Substring(0, begIndex);
                    }

                    if (localStr.Contains("{"))
                    {
                        int begIndex = localStr.IndexOf('{');
                        int endIndex = localStr.IndexOf('}') - begIndex;
                        dataArray[(int)DataEnum.Behavior] = localStr.Substring(begIndex, endIndex).Trim(new char[] { '{', '}' });
                        localStr = propertyData.Substring(0, begIndex);
                    }

                    dataArray[(int)DataEnum.PropertyData] = localStr;
                    // The fourth segment is taken whole as the variable name; it is not searched
                    // for brackets or braces.
                    dataArray[(int)DataEnum.Variable] = materialPropertiesString[3];
                    break;
                }

                default:
                    DebugAssertHelper.Assert(false);
                    break;
            }

            return dataArray;
        }

        /// <summary>
        /// Combines all of the key values into a string representation for storing in ADO-XML.
        /// </summary>
        /// <param name="key">The key values used to determine the type, name, definition, and behavior.</param>
        /// <returns>Return the combined string representation of the key.</returns>
        private string CombineKey(string[] key)
        {
            StringBuilder sb = new StringBuilder();

            // Required values.
            if (key[(int)DataEnum.Type] != string.Empty)
            {
                sb.Append(key[(int)DataEnum.Type]);
            }

            if (key[(int)DataEnum.Material] != string.Empty)
            {
                sb.Append(":/");
                sb.Append(key[(int)DataEnum.Material]);
            }

            // Optional values - once we encounter this case
            // we must enforce the preceeding items
            if (key[(int)DataEnum.Property] != string.Empty)
            {
                sb.Append("\\");
                sb.Append(key[(int)DataEnum.Property]);
            }

            if (key[(int)DataEnum.PropertyData] != string.Empty)
            {
                sb.Append("\\");
                sb.Append(key[(int)DataEnum.PropertyData]);
            }

            // The definition is written before the behavior. SplitKey reads both tags back in
            // either order, because it takes "[" from the full segment and "{" from the text
            // before "[".
            if (key[(int)DataEnum.DefinitionMethod] != string.Empty)
            {
                sb.Append("[");
                sb.Append(key[(int)DataEnum.DefinitionMethod]);
                sb.Append("]");
            }

            if (key[(int)DataEnum.Behavior] != string.Empty)
            {
                sb.Append("{");
                sb.Append(key[(int)DataEnum.Behavior]);
                sb.Append("}");
            }

            if (key[(int)DataEnum.Variable] != string.Empty)
            {
                sb.Append("\\");
                sb.Append(key[(int)DataEnum.Variable]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Converts a dictionary to a string object.
        /// </summary>
        /// <param name="dictionary">The dictionary to convert.</param>
        /// <returns>The string representing the dictionary.</returns>
        private string ConvertDictionaryToString(System.Collections.IDictionary dictionary)
        {
            StringBuilder sb = new StringBuilder();
            foreach (System.Collections.DictionaryEntry kv in dictionary)
            {
                sb.Append(kv.Key.ToString());
                sb.Append("::");
                sb.Append(kv.Value.ToString());
                sb.Append("$$");
            }

            // The trailing "$$" is trimmed. TrimEnd also strips any '$' that ends the last value,
            // while an empty dictionary gives an empty string.
            return sb.ToString().TrimEnd('$');
        }

        /// <summary>
        /// Converts a string to a dictionary object.
        /// </summary>
        /// <param name="dictionaryString">The string to convert.</param>
        /// <returns>The dictionary object.</returns>
        private Dictionary<string, string> ConvertStringToDictionary(string dictionaryString)
        {
            Dictionary<string, string> hash = new Dictionary<string, string>();
            string[] dictEntryArray = dictionaryString.Split(new[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string srcDictEntry in dictEntryArray)
            {
                // Split up the entry into the key and value.
                string[] splitEntry = srcDictEntry.Split(new[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
                DebugAssertHelper.Assert(splitEntry.Length == 2);
                hash.Add(splitEntry[0], splitEntry[1]);
            }

            return hash;
        }

        /// <summary>
        /// Handles filtering members out of a data object.
        /// </summary>
        /// <param name="containerStorage">The container storage.</param>
        /// <param name="entityType">The entity type.</param>
        /// <param name="propNames">The property names.</param>
        private void DeleteProperties(IStorageObjectWriter containerStorage, string entityType, string[] propNames)
        {
            foreach (IStorageObjectWriter dataStorage in containerStorage.Objects)
            {
                if (dataStorage.Name == "Object")
                {
                    string dataType = dataStorage.ReadString("class-type");
                    if (entityType == dataType)
                    {
                        // Found the specified type of metadata - now check to see if it contains the properties to remove.
                        var xmlStorageObject = dataStorage as XmlStorageObject;

                        // Get all data members in the this data object and check to see if any of them are in the filterMembersToDelete array.
                        // Parse out any specific members and names to delete from the memberData string.
                        Dictionary<string, string> currentMemberData = new Dictionary<string, string>(ProjectPersistDataHelper.GetDataObjectMembers(xmlStorageObject));
                        // Any Material object with no member data at all aborts the migration with
                        // a MigrationException, even if it had nothing to delete.
                        if (currentMemberData.Count == 0)
                        {
                            throw new MigrationException(Melmedex.Core.Locale.Message.Format("No object member data was found to delete property data for handler: {0}", this.FullyQualifiedHandlerName));
                        }

                        // Create a list to hold names to filter out, if any.
                        List<string> filterMembersToDeleteResults = new List<string>();

                        // Remove the entries in the filter list.
                        foreach (string currentMemberToFilter in propNames)
                        {
                            if (currentMemberData.ContainsKey(currentMemberToFilter))
                            {
                                currentMemberData.Remove(currentMemberToFilter);
                                filterMembersToDeleteResults.Add(currentMemberToFilter);
                            }
                            else
                            {
                                Console.WriteLine("No property named {0} was found from data object {1} in order to delete it.", currentMemberToFilter, xmlStorageObject.SubName);
                            }
                        }

                        // Only write the member data data back if filtering occurred.
                        if (filterMembersToDeleteResults.Count > 0)
                        {
                            // Write out the updated member data - this method allows filtering for specific entity types.
                            string memberDataString = ProjectPersistDataHelper.ConvertDictionaryToString(currentMemberData);
                            xmlStorageObject.WriteString("member-data", memberDataString);
                        }
                    }
                }
            }
        }

        #endregion

        #endregion
    }
}
