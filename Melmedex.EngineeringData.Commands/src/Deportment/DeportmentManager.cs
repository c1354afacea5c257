using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.EngineeringData.Commands.Deportment
{
    using Melmedex.EngineeringData.Core;
    using Melmedex.EngineeringData.Material;
    using Melmedex.EngineeringData.UtilsHelper;
    using System.Xml;
    using static Melmedex.EngineeringData.Utilities.FilterInformation;
    using System.IO;

    /// <summary>
    /// Holds the categories read from the configuration files and the display order index of every
    /// property key seen while reading them.
    /// </summary>
    public class DeportmentManager
    {
        private static DeportmentManager _instance;
        private List<Category> _categories;
        /// <summary>
        /// A dictionary of Property type and property. Could hold duplicate Property types.
        /// </summary>
        private Dictionary<MaterialPropertyKey, int> _propertyIndexes = new Dictionary<MaterialPropertyKey, int>(new MaterialPropertyKeyComparerNoQualifiers());

        /// <summary>
        /// Default Constructor. 
        /// </summary>
        internal DeportmentManager()
        {
            this._categories = new List<Category>();
        }

        /// <summary>
        /// Get the instance of the classname.
        /// </summary>
        public static DeportmentManager Instance
        {
            get
            {
                // The instance is created on first access. Load must be called before the lists
                // and indexes hold anything.
                if (_instance == null)
                {
                    _instance = new DeportmentManager();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Gets all the categories and sub categories.
        /// </summary>
        /// <returns>All the top level categories, which contain sub categories.</returns>
        public IList<Category> GetCategories()
        {
            // This returns the live internal list, so changes to it alter what every caller sees.
            return this._categories;
        }


        /// <summary>
        /// Gets all the categories and sub categories based on a filter.
        /// </summary>
        /// <param name="TargetFilter">A <see cref="FilterData"/> for the specified component type.</param>
        /// <returns>All the top level categories and subcategories, which contain sub categories based on the filter.</returns>
        public IList<Category> GetCategories(FilterData TargetFilter)
        {
            if (TargetFilter == null)
            {
                return GetCategories();
            }

            string AppSolverName = TargetFilter.Solver;

            List<Category> filteredCategories = new List<Category>();

            foreach (Category category in GetCategories())
            {
                // A category matches when its target list contains the solver. An empty or "Any"
                // solver matches every category except those targeting FLUX.
                if (category.Target.Contains(AppSolverName) || ((string.IsNullOrEmpty(AppSolverName) || AppSolverName == "Any") && !category.Target.Contains("FLUX")))
                {
                    filteredCategories.Add(category);
                }
            }

            return filteredCategories;
        }

        /// <summary>
        /// Gets the specified category .
        /// </summary>
        /// <param name="name">Name of the category.</param>
        /// <param name="target">Target application.</param>
        /// <returns>Null, if the name cannot be located, else the Category, target should match the Registered Target.</returns>
        public Category GetCategory(string name, string target)
        {
            foreach (Category category in GetCategories())
            {
                // Categories are searched in load order and the first name match wins. An empty or
                // "Any" target ignores the category's target list.
                if (category.Name == name)
                {
                    if (string.IsNullOrEmpty(target) || target == "Any")
                    {
                        return category;
                    }
                    else if (category.Target.Contains(target))
                    {
                        return category;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the material property <see cref="PropertyConstruct"/> key, from the given information.
        /// </summary>
        /// <param name="propName">Base Material Property Type Name.</param>
        /// <param name="propDataName">Property name.</param>
        /// <param name="definitionMethod">Definition name.</param>
        /// <param name="behavior">Behavior name.</param>
        /// <param name="qualifierColl">Qualifier collection, double "$$" delimited list, made up of singular Qualifier of format name::qualification.	</param>
        /// <returns>Found index or 9999.</returns>
        public int GetAddDefinitionIndex(string propName, string propDataName, string definitionMethod, string behavior, string qualifierColl)
        {
            MaterialPropertyKey propKey = new MaterialPropertyKey(propDataName, definitionMethod, behavior, qualifierColl);
            int dictIndex;

            // Indexes registered by Load take precedence. Only keys Load never saw fall through to
            // the position lookup below.
            if (!_propertyIndexes.TryGetValue(propKey, out dictIndex))
            {
                IMaterialProperty MatProp = Addin.MasterMaterial.GetPropertyByType(propName);

                if (MatProp == null)
                {
                    // The 9999 sentinel is not cached, so a later call retries the lookup.
                    return 9999;
                }

                // The index is the key's position among the property's data entries.
                dictIndex = 0;

                //this must match how the property data order is generated.
                foreach (IMaterialPropertyData currentData in MatProp.MaterialPropertyDatas)
                {
                    if (propKey.EqualsWithoutQualificationOption(new MaterialPropertyKey(currentData)))
                    {
                        this._propertyIndexes.Add(propKey, dictIndex);
                        return dictIndex;
                    }

                    dictIndex++;
                }

                // With no matching entry, the index is one past the last entry. For example, four
                // data entries give 4, and that value stays cached even if the property later
                // changes.
                this._propertyIndexes.Add(propKey, dictIndex);
            }

            return dictIndex;
        }

        /// <summary>
        /// Gets the material property <see cref="PropertyConstruct"/> key, from the given information.
        /// </summary>
        /// <param name="propName">Material Property Name.</param>
        /// <param name="defintionMethod">Definition Name.</param>
        /// <param name="behavior">Behavior Name.</param>
        /// <param name="qualifierColl">Qualifier Collection, double "$$" delimited list, made up of singular Qualifier of format name::qualification.	</param>
        /// <returns>Found index or 9999.</returns>
        public int GetDefinitionIndex(string propName, string defintionMethod, string behavior, string qualifierColl)
        {
            MaterialPropertyKey key = new MaterialPropertyKey(propName, defintionMethod, behavior, qualifierColl);
            return GetDefinitionIndex(key);
        }

        /// <summary>
        /// Gets the material property <see cref="PropertyConstruct"/> key, from the given information.
        /// </summary>
        /// <param name="materialPropertyKey">MaterialPropertyKey with within the Qualifiers will be ignored.</param>
        /// <returns>Found index or 9999.</returns>
        public int GetDefinitionIndex(MaterialPropertyKey materialPropertyKey)
        {
            // The key is built without qualifiers so that any qualifiers on the data are ignored
            MaterialPropertyKey key = new MaterialPropertyKey(materialPropertyKey.TypeName, materialPropertyKey.DefinitionMethod, materialPropertyKey.Behavior, "");

            if (this._propertyIndexes.ContainsKey(key))
            {
                return this._propertyIndexes[key];
            }

            // Keys that neither Load nor GetAddDefinitionIndex registered report 9999, which sorts
            // after any real index.
            return 9999;
        }

        /// <summary>
        /// Gets the material property <see cref="PropertyConstruct"/> key, from the given information.
        /// </summary>
        /// <param name="materialPropertyData">Data chunk, of defintion will be and added to return Construct.</param>
        /// <returns>Found index or 9999.</returns>
        public int GetDefinitionIndex(IMaterialPropertyData materialPropertyData)
        {
            return GetDefinitionIndex(new MaterialPropertyKey(materialPropertyData));
        }

        /// <summary>
        /// Loads the Deportment manager istance.
        /// </summary>
        public void Load()
        {
            XmlNode configureRoot = Preference.Instance.ConfigureRoot;
            XmlNode definitionType = configureRoot.SelectSingleNode("DefinitionMethods");

            if (definitionType == null)
            {
                return;
            }

            // Each enabled file is read in turn, and its categories are appended after those
            // already loaded.
            foreach (XmlNode nodeDefinitionMethod in Util.GetEnabledFiles("DefinitionMethod", definitionType))
            {
                if (nodeDefinitionMethod.Attributes["filename"] == null)
                {
                    continue;
                }

                string definitionMethodFilename = Util.CheckAbsoluteFilePath(nodeDefinitionMethod.Attributes["filename"].Value);
                // configureRoot is reused here for each file's document root. Files that are
                // missing or not rooted at EngineeringData are skipped.
                configureRoot = GetMetaDocument(definitionMethodFilename);
                if (configureRoot == null)
                {
                    continue;
                }

                foreach (XmlNode nodeCategories in configureRoot.SelectNodes("MaterialPropertyDefinitionCategories"))
                {
                    List<string> categoryTarget = new List<string>();
                    // The target attribute is required and holds '|'-separated solver names, so
                    // "A|B" becomes two entries.
                    categoryTarget.AddRange(nodeCategories.Attributes["target"].Value.Split(new char[] { '|' }));

                    this._categories.AddRange(ReadCategories(nodeCategories, "PhysicsCategory", categoryTarget));
                }
            }
        }

        /// <summary>
        /// Gets the Meta Document, from the <b>source</b> file.
        /// </summary>
        /// <param name="source">Source .ansmat file.</param>
        /// <returns>Meta Document.</returns>
        public XmlNode GetMetaDocument(string source)
        {
            XmlNode retVal = null;

            if (string.IsNullOrEmpty(source))
            {
                return retVal;
            }

            string fileName = Util.CheckAbsoluteFilePath(source);

            string directorySeparator = System.IO.Path.DirectorySeparatorChar.ToString();
            // Files are looked up relative to a Metadata folder two levels above.
            string relativeMetaDataPath = ".." + directorySeparator + ".." + directorySeparator + "Metadata";

            fileName = Util.CheckRelativeFilePath(source, relativeMetaDataPath);

            if (!File.Exists(fileName))
            {
                return retVal;
            }

            // Fetch the metaData file.
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            // Malformed XML still throws out of Load.
            doc.XmlResolver = null;
            doc.Load(fileName);
            retVal = doc.DocumentElement;
            // Only documents whose root element is EngineeringData are accepted.
            if (retVal == null || retVal.Name != "EngineeringData")
            {
                return null;
            }

            return retVal;
        }

        /// <summary>
        /// Reads the category.
        /// </summary>
        /// <param name="nodeCategories">The node categories.</param>
        /// <param name="nodeName">Name of the node.</param>
        /// <param name="categoryTarget">The category target.</param>
        /// <returns></returns>
        private List<Category> ReadCategories(XmlNode nodeCategories, string nodeName, List<string> categoryTarget)
        {
            List<Category> returnCategories = new List<Category>();

            foreach (XmlNode nodeCategory in nodeCategories.SelectNodes(nodeName))
            {
                Category currentCategory = new Category(nodeCategory.Attributes["name"].Value);
                // The same target list instance is shared by every category, subcategory and
                // property read from one file, so changing it affects them all.
                currentCategory.Target = categoryTarget;

                foreach (XmlNode nodeProperty in nodeCategory.SelectNodes("Property"))
                {
                    currentCategory.Properties.AddRange(ReadProperty(nodeProperty, categoryTarget));
                }

                // Both PropertyCategory and PropertySubcategory elements become subcategories,
                // read recursively with the same target. PropertyCategory entries come first.
                currentCategory.SubCategories.AddRange(ReadCategories(nodeCategory, "PropertyCategory", categoryTarget));
                currentCategory.SubCategories.AddRange(ReadCategories(nodeCategory, "PropertySubcategory", categoryTarget));

                returnCategories.Add(currentCategory);
            }

            return returnCategories;
        }

        /// <summary>
        /// This is an iterator, so the index bookkeeping below runs only while the caller
        /// enumerates it. ReadCategories enumerates it straight away through AddRange, which keeps
        /// indexes in file order during Load.
        /// </summary>
        private IEnumerable<ToolboxMaterialProperty> ReadProperty(XmlNode nodeProperty, List<string> categoryTarget)
        {
            MaterialPropertyKey materialPropertyKey = null;
            XmlNodeList nodeDefinitionMethods = nodeProperty.SelectNodes("DefinitionMethod");
            XmlNodeList nodeQualifiers = nodeProperty.SelectNodes("Qualifier");

            // if there are no qualifiers there shouldn't be any way that there are any specific named methods, but just in case...
            if (nodeDefinitionMethods.Count > 0)
            {
                foreach (XmlNode nodeMethod in nodeDefinitionMethods)
                {
                    string qualifierColl = string.Empty;
                    XmlNodeList qualifierCollection = nodeMethod.SelectNodes("Qualifier");
                    int innerIndex = 0;

                    // Deal with Method Qualifiers
                    foreach (XmlNode nodeQualifier in qualifierCollection)
                    {
                        // A separator goes only between entries. Two qualifiers give "a::x$$b::y",
                        // one gives "a::x", and none leave the string empty.
                        if (innerIndex++ > 0)
                        {
                            qualifierColl += "$$";
                        }

                        qualifierColl += nodeQualifier.Attributes["name"].Value;
                        qualifierColl += "::";
                        qualifierColl += nodeQualifier.Attributes["qualification"].Value;
                    }

                    // Deal with Method Behaviors
                    XmlNodeList nodeBehaviors = nodeMethod.SelectNodes("Behavior");

                    // A method without Behavior children yields a single key with an empty
                    // behavior. Otherwise each behavior yields its own key and property.
                    if (nodeBehaviors.Count == 0)
                    {
                        materialPropertyKey = new MaterialPropertyKey(nodeProperty.Attributes["name"].Value, nodeMethod.Attributes["name"].Value, string.Empty, qualifierColl);
                        if (!_propertyIndexes.ContainsKey(materialPropertyKey))
                        {
                            // The value is the count before insertion, so indexes follow
                            // first-seen order across all loaded files. For example, three new
                            // keys get 0, 1 and 2, and a key the dictionary already matches keeps
                            // its earlier index.
                            _propertyIndexes[materialPropertyKey] = _propertyIndexes.Count;
                        }

                        // Every DefinitionMethod element must carry an affix attribute, or reading
                        // it throws.
                        ToolboxMaterialProperty thisProperty = new ToolboxMaterialProperty(materialPropertyKey, nodeMethod.Attributes["affix"].Value, string.Empty);
                        thisProperty.Target = categoryTarget;
                        yield return thisProperty;
                    }
                    else
                    {
                        foreach (XmlNode nodeBehavior in nodeBehaviors)
                        {
                            materialPropertyKey = new MaterialPropertyKey(nodeProperty.Attributes["name"].Value, nodeMethod.Attributes["name"].Value, nodeBehavior.Attributes["name"].Value, qualifierColl);
                            if (!_propertyIndexes.ContainsKey(materialPropertyKey))
                            {
                                _propertyIndexes[materialPropertyKey] = _propertyIndexes.Count;
                            }

                            // Behavior elements also need name and affix attributes.
                            ToolboxMaterialProperty thisProperty = new ToolboxMaterialProperty(materialPropertyKey, nodeMethod.Attributes["affix"].Value, nodeBehavior.Attributes["affix"].Value);
                            thisProperty.Target = categoryTarget;
                            yield return thisProperty;
                        }
                    }
                }
            }
            else if (nodeQualifiers.Count > 0)
            {
                string qualifierColl = string.Empty;
                int innerIndex = 0;

                // Deal with Method Qualifiers
                foreach (XmlNode nodeQualifier in nodeQualifiers)
                {
                    if (innerIndex++ > 0)
                    {
                        qualifierColl += "$$";
                    }

                    qualifierColl += nodeQualifier.Attributes["name"].Value;
                    qualifierColl += "::";
                    qualifierColl += nodeQualifier.Attributes["qualification"].Value;
                }

                // Qualifiers without a method produce a key with empty method and behavior.
                materialPropertyKey = new MaterialPropertyKey(nodeProperty.Attributes["name"].Value, string.Empty, string.Empty, qualifierColl);
                if (!_propertyIndexes.ContainsKey(materialPropertyKey))
                {
                    _propertyIndexes[materialPropertyKey] = _propertyIndexes.Count;
                }

                ToolboxMaterialProperty propertyNoNameDefinition = new ToolboxMaterialProperty(materialPropertyKey, string.Empty, string.Empty);
                propertyNoNameDefinition.Target = categoryTarget;
                yield return propertyNoNameDefinition;
            }
            else
            {
                materialPropertyKey = new MaterialPropertyKey(nodeProperty.Attributes["name"].Value, string.Empty, string.Empty, "");
                ToolboxMaterialProperty propertyNoNameDefinition = new ToolboxMaterialProperty(materialPropertyKey);
                propertyNoNameDefinition.Target = categoryTarget;
                if (!_propertyIndexes.ContainsKey(materialPropertyKey))
                {
                    _propertyIndexes[materialPropertyKey] = _propertyIndexes.Count;
                }

                yield return propertyNoNameDefinition;
            }
        }
    }
}
