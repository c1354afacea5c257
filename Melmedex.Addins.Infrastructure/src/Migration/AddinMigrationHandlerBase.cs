namespace Melmedex.Addins.Infrastructure.Migration
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;

    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Persistence;
    using Melmedex.Core.Persistence.Migration;
    using Melmedex.Utilities;

    #endregion

    /// <summary>
    /// Implements a common syntax for migration
    /// </summary>
    public abstract class AddinMigrationHandlerBase : MigrationHandlerBase
    {
        #region Fields

        /// <summary>
        /// The valid container type from which the object data is being extracted
        /// </summary>
        private readonly List<string> targetContainerTypes;

        /// <summary>
        /// Currently processed container type
        /// </summary>
        private string currentContainerType;

        /// <summary>
        /// Name of the container being  processed
        /// </summary>
        private string currentContainerName;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the AddinMigrationHandlerBase class
        /// </summary>
        protected AddinMigrationHandlerBase(string fullyQualifiedHandlerName, PersistenceScope scope, IEnumerable<string> targetContainerTypes)
            : base(fullyQualifiedHandlerName, scope)
        {

            // A null or empty list leaves targetContainerTypes null, which makes Visit skip all
            // container and object filtering and defer straight to the base visitor. The
            // parameterless-list constructor relies on this to mean "visit everything".
            if ((targetContainerTypes == null )|| (ListOperations.Count(targetContainerTypes) == 0))
            {
                // Null, not an empty list, is the marker Visit tests for; storing an empty list
                // instead would make Visit filter against nothing and never call VisitContainer.
                this.targetContainerTypes = null;
                return;
            }

            // The sequence is copied so later changes to the caller's collection cannot alter
            // which container types this handler matches.
            this.targetContainerTypes = new List<string>(targetContainerTypes);
        }

        /// <summary>
        /// Initializes a new instance of the AddinMigrationHandlerBase class
        /// </summary>
        /// <param name="fullyQualifiedHandlerName">
        /// Fully qualified name of the migration handler
        /// </param>
        /// <param name="scope">
        /// Persistence scope
        /// </param>
        /// <remarks>
        /// This constructor will cause the visitor to visit all objects in the persistability
        /// file, instead of just objects of a particular container type.
        /// </remarks>
        protected AddinMigrationHandlerBase(string fullyQualifiedHandlerName, PersistenceScope scope)
            : this(fullyQualifiedHandlerName, scope, new List<string>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the AddinMigrationHandlerBase class
        /// </summary>
        /// <param name="fullyQualifiedHandlerName">
        /// Fully qualified name of the migration handler
        /// </param>
        /// <param name="scope">
        /// Persistence scope
        /// </param>
        /// <param name="targetContainer">
        /// Indicates which type of container from which  the object data is being extracted
        /// </param>
        protected AddinMigrationHandlerBase(string fullyQualifiedHandlerName, PersistenceScope scope, string targetContainer)
            : this(fullyQualifiedHandlerName, scope, new string[] { targetContainer })
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the AddinMigrationHandlerBase class
        /// </summary>
        /// <param name="fullyQualifiedHandlerName">
        /// Fully qualified name of the migration handler
        /// </param>
        /// <param name="scope">
        /// Persistence scope
        /// </param>
        /// <param name="targetContainer">
        /// Indicates which type of container from which  the object data is being extracted
        /// </param>
        /// <param name="targetFrameworkVersion">
        /// Target framework version
        /// </param>
        /// <param name="targetPersistableModelVersion">
        /// Target persistable model version
        /// </param>
        protected AddinMigrationHandlerBase(string fullyQualifiedHandlerName, PersistenceScope scope, string targetContainer, Version targetFrameworkVersion, Version targetPersistableModelVersion)
            : this(fullyQualifiedHandlerName, scope, new string[] { targetContainer }, targetFrameworkVersion, targetPersistableModelVersion)
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the AddinMigrationHandlerBase class
        /// </summary>
        /// <param name="fullyQualifiedHandlerName">
        /// Fully qualified name of the migration handler
        /// </param>
        /// <param name="scope">
        /// Persistence scope
        /// </param>
        /// <param name="targetContainers">
        /// Indicates which type of container from which  the object data is being extracted
        /// </param>
        /// <param name="targetFrameworkVersion">
        /// Target framework version
        /// </param>
        /// <param name="targetPersistableModelVersion">
        /// Target persistable model version
        /// </param>
        protected AddinMigrationHandlerBase(string fullyQualifiedHandlerName, PersistenceScope scope, IEnumerable<string> targetContainers, Version targetFrameworkVersion, Version targetPersistableModelVersion)
            : this(fullyQualifiedHandlerName, scope, targetContainers)
        {
            // These are set after the chained constructor has already decided the container
            // filter, so the versions never affect filtering.
            TargetFrameworkVersion = targetFrameworkVersion;
            TargetPersistableModelVersion = targetPersistableModelVersion;
        }
        #endregion

        /// <summary>
        /// Visits the XML node containing the persistability information for an object in the
        /// details XML file
        /// </summary>
        /// <param name="writerObject">
        /// Holds the structure of XML node
        /// </param>
        /// <param name="context">
        /// Storage visitor context that describes the context in which the persistability
        /// file that is being visited has been created.
        /// </param>
        /// <returns>
        /// True if the action taken by the visitor was successful or false if the XML node
        /// could not be visited or could not be operated upon due to some invalid data structure
        /// in the XML node.
        /// </returns>
        public override bool Visit(IStorageObjectWriter writerObject, XmlStorageVisitorContext context)
        {
            // Filtering only happens when target types were given; otherwise every node goes
            // straight to the base handler with no container or object callbacks.
            if (targetContainerTypes != null)
            {
                // the root object container object. skip
                if (writerObject.Name == "Containers")
                {
                    // The root "Containers" node returns true here and never reaches base.Visit,
                    // so the base handler does not see it when a filter is active.
                    return true;
                }

                // A container node is only handed to VisitContainer when its container-type can be
                // read and is in the target list; any other container falls through to base.Visit.
                if (writerObject.Name == "Container")
                {
                    // Element is a container definition - check if the element is of the 
                    // container type that this migrator handles, only then proceed
                    MethodResult<string> containerTypeFetchResult = writerObject.TryReadString("container-type");

                    // Cleared for every container so that objects of a non-matching container are
                    // not reported against an earlier matching one.
                    currentContainerName = null;
                    currentContainerType = null;

                    // A container without a readable container-type is treated as not matching
                    // rather than as an error.
                    if (containerTypeFetchResult.Success)
                    {
                        string targetContainer = containerTypeFetchResult.ResultObject;
                        if (targetContainerTypes.Contains(targetContainer))
                        {
                            // The name and type are remembered so that following "Object" nodes
                            // are reported against this container. They are cleared when any
                            // other container starts.
                            currentContainerName = writerObject.SubName;
                            currentContainerType = targetContainer;

                            // A matching container returns VisitContainer's result directly and
                            // skips base.Visit; per the contract, returning false skips the
                            // objects inside it.
                            return VisitContainer(writerObject, context, currentContainerType, currentContainerName);
                        }
                    }
                }

                // Objects are passed to VisitObject and then still go on to base.Visit, unlike
                // matching containers.
                if (writerObject.Name == "Object" && currentContainerType != null)
                {
                    // VisitObject has no return value, so it cannot stop the base visit of the
                    // object.
                    VisitObject(writerObject, context, currentContainerType, currentContainerName);
                }
            }

            // Reached for unfiltered handlers, non-matching containers, objects, and every other
            // node name.
            return base.Visit(writerObject, context);
        }

        /// <summary>
        /// Performs an operation on the container of the target type during migration. 
        /// 
        /// Returning false skips all objects inside the container.
        /// </summary>
        /// <remarks>
        /// Implement this method in a derived type to modify a particular container during migration
        /// which is filtered out using the target container type
        /// </remarks>
        /// <param name="writerObject">
        /// Holds the structure of XML node
        /// </param>
        /// <param name="context">
        /// Storage visitor context that describes the context in which the persistability
        /// file that is being visited has been created.
        /// </param>
        /// <param name="currentContainerType">
        /// Current container type being modified
        /// </param>
        /// <param name="currentContainerName">
        /// Current container name being modified
        /// </param>
        /// <returns>
        /// true if started visiting next container
        /// </returns>
        public virtual bool VisitContainer(IStorageObjectWriter writerObject, XmlStorageVisitorContext context, string currentContainerType, string currentContainerName)
        {
            // The default accepts the container so its objects are still visited.
            return true;
        }

        /// <summary>
        /// Performs an operation on the object the given container during migration. 
        /// </summary>
        /// <remarks>
        /// Implement this method in a derived type to modify a particular object during migration
        /// within containers filtered  using target container type
        /// </remarks>
        /// <param name="writerObject">
        /// Holds the structure of XML node
        /// </param>
        /// <param name="context">
        /// Storage visitor context that describes the context in which the persistability
        /// file that is being visited has been created.
        /// </param>
        /// <param name="currentContainerType">
        /// Current container type being modified
        /// </param>
        /// <param name="currentContainerName">
        /// Current container name being modified
        /// </param>
        public virtual void VisitObject(IStorageObjectWriter writerObject, XmlStorageVisitorContext context, string currentContainerType, string currentContainerName)
        {
            
        }

        /// <summary>
        /// Change the persistability data so that the object it refers to has a modified type- and
        /// the data is modified appropriately for that type.
        /// </summary>
        /// <remarks>
        /// This is often necessary when the entire structure of the DataSpec for an object has been modified
        /// and legacy data is need for a particular object
        /// </remarks>
        /// <param name="rawDataDictionary">
        /// Dictionary containing the raw data of the object
        /// </param>
        /// <param name="newTypeSpecType">
        /// Fully qualified new type that the object maps to
        /// </param>
        /// <returns>
        /// Dictionary containing modified data 
        /// </returns>
        protected static IDictionary RetypeTypeSpec(IDictionary rawDataDictionary, string newTypeSpecType)
        {
            // An empty journal name and a null hierarchy mean only SpecType is rewritten.
            return RetypeTypeSpec(rawDataDictionary, newTypeSpecType, string.Empty, null);
        }

        /// <summary>
        /// Change the persistability data so that the object it refers to has a modified type- and
        /// the data is modified appropriately for that type.
        /// </summary>
        /// <remarks>
        /// This is often necessary when the entire structure of the DataSpec for an object has been modified
        /// and legacy data is need for a particular object
        /// </remarks>
        /// <param name="rawDataDictionary">
        /// Dictionary containing the raw data of the object
        /// </param>
        /// <param name="newTypeSpecType">
        /// Fully qualified type name that the object should be changed to
        /// </param>
        /// <param name="newJournalVariableName">
        /// Should the journal variable be changed? leave null to leave the journal variable unchanged
        /// </param>
        /// <param name="newDataTypeHierarchy">
        /// Should the DataTypeHierarchy be changed? leave null to leave the DataTypeHierarchy unchanged
        /// </param>
        /// <returns>
        /// Dictionary containing modified data 
        /// </returns>
        protected static IDictionary RetypeTypeSpec(IDictionary rawDataDictionary, Type newTypeSpecType, string newJournalVariableName, IEnumerable<string> newDataTypeHierarchy)
        {
            // The Type is reduced to "TypeName, AssemblyName" by GetQualifiedTypeNameForType
            // before the string overload runs.
            return RetypeTypeSpec(rawDataDictionary, GetQualifiedTypeNameForType(newTypeSpecType), newJournalVariableName, newDataTypeHierarchy);
        }

        /// <summary>
        /// Change the persistability data so that the object it refers to has a modified type- and
        /// the data is modified appropriately for that type.
        /// </summary>
        /// <remarks>
        /// This is often necessary when the entire structure of the DataSpec for an object has been modified
        /// and legacy data is need for a particular object
        /// </remarks>
        /// <param name="rawDataDictionary">
        /// Dictionary containing the raw data of the object
        /// </param>
        /// <param name="newTypeSpecQualifiedType">
        /// Fully qualified type name that the object should be changed to
        /// </param>
        /// <param name="newJournalVariableName">
        /// Should the journal variable be changed? leave null to leave the journal variable unchanged
        /// </param>
        /// <param name="newDataTypeHierarchy">
        /// Should the DataTypeHierarchy be changed? leave null to leave the DataTypeHierarchy unchanged
        /// </param>
        /// <returns>
        /// Dictionary containing modified data 
        /// </returns>
        protected static IDictionary RetypeTypeSpec(IDictionary rawDataDictionary, string newTypeSpecQualifiedType, string newJournalVariableName, IEnumerable<string> newDataTypeHierarchy)
        {
            // Checked here so a null dictionary fails with this parameter name rather than deeper
            // in the recursive helper.
            if (rawDataDictionary == null)
            {
                throw new ArgumentNullException("rawDataDictionary");
            }
            // An empty type name is rejected with the same exception type as null.
            if (string.IsNullOrEmpty(newTypeSpecQualifiedType))
            {
                throw new ArgumentNullException("newTypeSpecQualifiedType");
            }

            // SpecType must already exist as a top-level key; the replace path throws
            // InvalidOperationException if it does not.
            IDictionary d = ChangeTypeSpecSpecValue(rawDataDictionary, "SpecType", newTypeSpecQualifiedType);

            // Null or empty leaves JournalVariableName unchanged, so a journal name cannot be
            // cleared through this method.
            if (!string.IsNullOrEmpty(newJournalVariableName))
            {
                d = ChangeTypeSpecSpecValue(d, "JournalVariableName", newJournalVariableName);
            }

            // Null means leave the hierarchy alone; an empty sequence is an error, because it
            // would store an empty hierarchy string.
            if (newDataTypeHierarchy != null)
            {
                if (ListOperations.Count(newDataTypeHierarchy) == 0)
                {
                    // Thrown after SpecType and JournalVariableName were already changed on d, so
                    // the caller's dictionary may be partly modified when this fires.
                    throw new InvalidOperationException("At least one DataType in the hierarchy must be defined.  Or null can passed, which will leave the DataTypeHierarchy unchanged");
                }
                // The hierarchy is stored as one comma-joined string, so ["A","B"] is written as
                // "A,B".
                d = ChangeTypeSpecSpecValue(d, "DataTypeHierarchy", newDataTypeHierarchy);
            }

            return d;
        }

        /// <summary>
        /// Changes the spec (TypeSpec, name) for an object (TypeSpec) with data stored as a string
        /// in the persistability file.  Use when the referenced object is not a "member" of another type spec.
        /// ex: ChangeTypeSpecSpecValue(someRawDataFromPersistence, "SpecType", "[new type]")
        /// - or -
        /// ex: ChangeTypeSpecSpecValue(someRawDataFromPersistence, "DirectoryName", "[new name]")
        /// </summary>
        /// <param name="rawData">
        /// Starting string data from object persistability file.  Must
        /// only include a dictionary of properties "{Name=Value,  Name=Value ...}"
        /// </param>
        /// <param name="specName">
        /// Property name to modify
        /// </param>
        /// <param name="newValue">
        /// New value to set
        /// </param>
        /// <returns>
        /// Modified XML raw data for an object
        /// </returns>
        protected static string ChangeTypeSpecSpecValue(string rawData, string specName, string newValue)
        {
            // Arguments are reordered to match ChangeValueInTypeSpec, which takes the value before
            // the path.
            return ChangeValueInTypeSpec(rawData, newValue, specName);
        }

        /// <summary>
        /// Changes the spec (TypeSpec, name) for an object (TypeSpec) with data stored as a string
        /// in the persistability file.  Use when the referenced object is not a "member" of another type spec.
        /// ex: ChangeTypeSpecSpecValue(someRawDataFromPersistence, "Tags", "[new type]")
        /// </summary>
        /// <param name="rawData">
        /// Starting string data from object persistability file.  Must
        /// only include a dictionary of properties "{Name=Value,  Name=Value ...}"
        /// </param>
        /// <param name="specName">
        /// Property name to modify
        /// </param>
        /// <param name="newListValue">
        /// New value to set
        /// </param>
        /// <returns>
        /// Modified XML raw data for an object
        /// </returns>
        protected static string ChangeTypeSpecSpecValue(string rawData, string specName, IEnumerable<string> newListValue)
        {
            // The list is joined with commas, so ["X","Y"] is stored as "X,Y" and an empty list as
            // an empty string.
            return ChangeValueInTypeSpec(rawData, newListValue, specName);
        }

        /// <summary>
        /// Changes the spec value (TypeSpec, name) for an object (TypeSpec) with data stored as a string
        /// in the persistability file.  Use when the referenced object is not a "member" of another type spec.
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary contains mapping of properties and their associated value
        /// </param>
        /// <param name="specName">
        /// Property name to modify
        /// </param>
        /// <param name="newValue">
        /// New value to set
        /// </param>
        /// <returns>
        /// Dictionary containing modified XML raw data for an object
        /// </returns>
        protected static IDictionary ChangeTypeSpecSpecValue(IDictionary rawDataDictionary, string specName, string newValue)
        {
            // This edits a top-level key of the dictionary it is given and returns that same
            // dictionary.
            return ChangeValueInTypeSpec(rawDataDictionary, newValue, specName);
        }

        /// <summary>
        /// Changes the spec value (TypeSpec, name) for an object (TypeSpec) with data stored as a string
        /// in the persistability file.  Use when the referenced object is not a "member" of another type spec.
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary contains mapping of properties and their associated value
        /// </param>
        /// <param name="specName">
        /// Property name to modify
        /// </param>
        /// <param name="newListValue">
        /// New value to set
        /// </param>
        /// <returns>
        /// Dictionary containing modified XML raw data for an object
        /// </returns>
        protected static IDictionary ChangeTypeSpecSpecValue(IDictionary rawDataDictionary, string specName, IEnumerable<string> newListValue)
        {
            // An empty list becomes the empty string rather than removing the key.
            return ChangeValueInTypeSpec(rawDataDictionary, newListValue, specName);
        }

        /// <summary>
        /// Changes the spec value (PropertySpec, name) within a TypeSpec with data stored as a string in
        /// the persistability file.
        /// 
        /// ex: ChangePropertySpecValue(someRawDataFromPersistence, "EntityCountUpperBound", "AllowedValues",
        ///                             new List"[new value 1]", "[new value 2]"[});
        /// </summary>
        /// <param name="rawData">
        /// Starting string data from object persistability file.
        /// </param>
        /// <param name="propertyName">
        /// Property name to modify
        /// </param>
        /// <param name="specName">
        /// SpecItem name to modify
        /// </param>
        /// <param name="newListValue">
        /// New value to set
        /// </param>
        /// <returns>
        /// Modified XML raw data for an object
        /// </returns>
        protected static string ChangePropertySpecValue(string rawData, string propertyName, string specName, IEnumerable<string> newListValue)
        {
            // The path is Members -> propertyName -> specName; each level is a nested dictionary
            // stored as a string, and each level must already exist.
            return ChangeValueInTypeSpec(rawData, newListValue, "Members", propertyName, specName);
        }

        /// <summary>
        /// Changes the spec value (PropertySpec, name) within a TypeSpec with data stored as a string in
        /// the persistability file.
        /// 
        /// ex: ChangePropertySpecValue(someRawDataFromPersistence, "EntityCountUpperBound", "Description", "[new val]");
        /// </summary>
        /// <param name="rawData">
        /// Starting string data from object persistability file.
        /// </param>
        /// <param name="propertyName">
        /// Property name to modify
        /// </param>
        /// <param name="specName">
        /// SpecItem name to modify
        /// </param>
        /// <param name="newValue">
        /// New value to set
        /// </param>
        /// <returns>
        /// Modified XML raw data for an object
        /// </returns>
        protected static string ChangePropertySpecValue(string rawData, string propertyName, string specName, string newValue)
        {
            // The property and the spec item must both already exist, or InvalidOperationException
            // names the missing step.
            return ChangeValueInTypeSpec(rawData, newValue, "Members", propertyName, specName);
        }

        /// <summary>
        /// Changes the spec value (PropertySpec, name) within a TypeSpec with data stored as a string in
        /// the persistability file.
        /// 
        /// ex: ChangePropertySpecValue(someRawDataFromPersistence, "EntityCountUpperBound", "AllowedValues",
        ///                             new List"[new value 1]", "[new value 2]"[});
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary containing mapping of properties and their associated value
        /// </param>
        /// <param name="propertyName">
        /// Property name to modify
        /// </param>
        /// <param name="specName">
        /// SpecItem name to modify
        /// </param>
        /// <param name="newListValue">
        /// New value to set
        /// </param>
        /// <returns>
        /// Modified XML raw data for an object
        /// </returns>
        protected static IDictionary ChangePropertySpecValue(IDictionary rawDataDictionary, string propertyName, string specName, IEnumerable<string> newListValue)
        {
            // Every level but the last is turned back into a string before it is stored in its
            // parent, so Members stays a string value.
            return ChangeValueInTypeSpec(rawDataDictionary, newListValue, "Members", propertyName, specName);
        }

        /// <summary>
        /// Changes the spec value (PropertySpec, name) within a TypeSpec with data stored as a string in
        /// the persistability file.
        /// 
        /// ex: ChangePropertySpecValue(someRawDataFromPersistence, "EntityCountUpperBound", "Description", "[new val]");
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary containing mapping of properties and their associated value
        /// </param>
        /// <param name="propertyName">
        /// Property name to modify
        /// </param>
        /// <param name="specName">
        /// SpecItem name to modify
        /// </param>
        /// <param name="newValue">
        /// New value to set
        /// </param>
        /// <returns>
        /// Modified XML raw data for an object
        /// </returns>
        protected static IDictionary ChangePropertySpecValue(IDictionary rawDataDictionary, string propertyName, string specName, string newValue)
        {
            // Same path as the string overload, but the top-level dictionary is changed in place
            // and returned.
            return ChangeValueInTypeSpec(rawDataDictionary, newValue, "Members", propertyName, specName);
        }

        /// <summary>
        /// Add a new PropertySpec into an existing TypeSpec
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary containing mapping of properties and their associated value
        /// </param>
        /// <param name="propertyName">
        /// Property name to add
        /// </param>
        /// <param name="value">
        /// New value to set
        /// </param>
        /// <returns>
        /// Dictionary containing modified XML raw data for an object
        /// </returns>
        protected static IDictionary AddPropertySpec(IDictionary rawDataDictionary, string propertyName, IDictionary value)
        {
            // Adds the new property under Members; Members must exist and hold a dictionary
            // string, while propertyName must not already exist there or IDictionary.Add throws.
            return AddValueInTypeSpec(rawDataDictionary, value, (IEnumerable<string>)ListOperations.Create(
                "Members",
                propertyName));
        }

        /// <summary>
        /// Adds a value in TypeSpec at the path specified with the value supplied
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary contains mapping of property and its value
        /// </param>
        /// <param name="newValue">
        /// New value need to be added
        /// </param>
        /// <param name="pathToValue">
        /// Path to the value in the dictionary where the new value need to be added
        /// </param>
        /// <returns>
        /// Dictionary containing modified XML raw data for an object
        /// </returns>
        protected static IDictionary AddValueInTypeSpec(IDictionary rawDataDictionary, IDictionary newValue, params string[] pathToValue)
        {
            // The params array is cast so the IEnumerable overload is chosen instead of this one
            // calling itself.
            return AddValueInTypeSpec(rawDataDictionary, newValue, (IEnumerable<string>)pathToValue);
        }

        /// <summary>
        /// Adds a value in TypeSpec at the path specified with the value supplied
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary contains mapping of property and its value
        /// </param>
        /// <param name="newValue">
        /// New value need to be added
        /// </param>
        /// <param name="pathToValue">
        /// Path to the value in the dictionary where the new value need to be added
        /// </param>
        /// <returns>
        /// Dictionary containing modified XML raw data for an object
        /// </returns>
        protected static IDictionary AddValueInTypeSpec(IDictionary rawDataDictionary, IDictionary newValue, IEnumerable<string> pathToValue)
        {
            // The new dictionary is flattened to its string form first, since nested levels are
            // stored as strings.
            return AddToDataDictionary(rawDataDictionary, FixedConvertDictionaryToString(newValue), new List<string>(pathToValue), 0);
        }

        /// <summary>
        /// Adds a value in TypeSpec at the path specified with the value supplied
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary contains mapping of property and its value
        /// </param>
        /// <param name="newValue">
        /// New value need to be added
        /// </param>
        /// <param name="pathToValue">
        /// Path to the value in the dictionary where the new value need to be added
        /// </param>
        /// <returns>
        /// Dictionary containing modified XML raw data for an object
        /// </returns>
        protected static IDictionary AddValueInTypeSpec(IDictionary rawDataDictionary, string newValue, params string[] pathToValue)
        {
            // The cast selects the IEnumerable overload; without it this call would resolve back
            // to itself.
            return AddValueInTypeSpec(rawDataDictionary, newValue, (IEnumerable<string>)pathToValue);
        }

        /// <summary>
        /// Adds a value in TypeSpec at the path specified with the value supplied
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary contains mapping of property and its value
        /// </param>
        /// <param name="newValue">
        /// New value need to be added
        /// </param>
        /// <param name="pathToValue">
        /// Path to the value in the dictionary where the new value need to be added
        /// </param>
        /// <returns>
        /// Dictionary containing modified XML raw data for an object
        /// </returns>
        protected static IDictionary AddValueInTypeSpec(IDictionary rawDataDictionary, string newValue, IEnumerable<string> pathToValue)
        {
            // Adding skips the existence checks along the path; a missing intermediate key makes
            // the read at that level yield null and fail on conversion, and an existing final key
            // makes Add throw.
            return AddToDataDictionary(rawDataDictionary, newValue, new List<string>(pathToValue), 0);
        }

        /// <summary>
        /// Generic modification of the data in a TypeSpec.
        /// </summary>
        /// <param name="rawData">
        /// Starting string data from object persistability file.
        /// </param>
        /// <param name="newListValue">
        /// New value to set
        /// </param>
        /// <param name="pathToValue">
        /// Path to the value in the dictionary (can go multiple levels deep, ie:
        /// Members, [PropertyName], Editor)
        /// </param>
        /// <returns>
        /// Modified XML raw data for an object
        /// </returns>
        protected static string ChangeValueInTypeSpec(string rawData, IEnumerable<string> newListValue, params string[] pathToValue)
        {
            // Parses, replaces and reserializes in one call; the caller gets a new string and
            // rawData itself is left as it was.
            return ModifyDataDictionaryReturnAsString((IDictionary)ScriptSyntaxHelper.ConvertStringToDictionary(rawData), ListToStringValue(newListValue), new List<string>(pathToValue), ReplaceValueFunc);
        }

        /// <summary>
        /// Generic modification of the data in a TypeSpec.
        /// </summary>
        /// <param name="rawData">
        /// Starting string data from object persistability file.
        /// </param>
        /// <param name="newValue">
        /// New value to set
        /// </param>
        /// <param name="pathToValue">
        /// Path to the value in the dictionary (can go multiple levels deep, ie:
        /// Members, [PropertyName], Editor)
        /// </param>
        /// <returns>
        /// Modified XML raw data for an object
        /// </returns>
        protected static string ChangeValueInTypeSpec(string rawData, string newValue, params string[] pathToValue)
        {
            // The final key in the path must already exist; the replace never creates keys.
            return ModifyDataDictionaryReturnAsString((IDictionary)ScriptSyntaxHelper.ConvertStringToDictionary(rawData), newValue, new List<string>(pathToValue), ReplaceValueFunc);
        }

        /// <summary>
        /// Generic modification of the data in a TypeSpec.
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary contains mapping of property and its value
        /// </param>
        /// <param name="newListValue">
        /// New value to set
        /// </param>
        /// <param name="pathToValue">
        /// Path to the value in the dictionary (can go multiple levels deep, ie:
        /// Members, [PropertyName], Editor)
        /// </param>
        /// <returns>
        /// Dictionary containing modified XML raw data for an object
        /// </returns>
        protected static IDictionary ChangeValueInTypeSpec(IDictionary rawDataDictionary, IEnumerable<string> newListValue, params string[] pathToValue)
        {
            // The list is joined into one comma-separated string before the dictionary is changed.
            return ChangeValueInTypeSpec(rawDataDictionary, ListToStringValue(newListValue), pathToValue);
        }

        /// <summary>
        /// Generic modification of the data in a TypeSpec.
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary contains mapping of property and its value
        /// </param>
        /// <param name="newValue">
        /// New value to set
        /// </param>
        /// <param name="pathToValue">
        /// Path to the value in the dictionary (can go multiple levels deep, ie:
        /// Members, [PropertyName], Editor)
        /// </param>
        /// <returns>
        /// Dictionary containing modified XML raw data for an object
        /// </returns>
        protected static IDictionary ChangeValueInTypeSpec(IDictionary rawDataDictionary, string newValue, params string[] pathToValue)
        {
            // The cast selects the IEnumerable overload; without it this would call itself.
            return ChangeValueInTypeSpec(rawDataDictionary, newValue, (IEnumerable<string>)new List<string>(pathToValue));
        }

        /// <summary>
        /// Generic modification of the data in a TypeSpec.
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary contains mapping of property and its value
        /// </param>
        /// <param name="newValue">
        /// New value to set
        /// </param>
        /// <param name="pathToValue">
        /// Path to the value in the dictionary (can go multiple levels deep, ie:
        /// Members, [PropertyName], Editor)
        /// </param>
        /// <returns>
        /// Dictionary containing modified XML raw data for an object
        /// </returns>
        protected static IDictionary ChangeValueInTypeSpec(IDictionary rawDataDictionary, string newValue, IEnumerable<string> pathToValue)
        {
            // The recursion starts at path index 0, which is the top level of rawDataDictionary.
            return ModifyDataDictionary(rawDataDictionary, newValue, new List<string>(pathToValue), ReplaceValueFunc, 0);
        }

        /// <summary>
        /// Remove a whole PropertySpec in a TypeSpec
        /// </summary>
        /// <param name="rawDataDictionary">describes raw data for an object in the form of a string</param>
        /// <param name="propertyName">PropertySpec to remove</param>
        /// <returns>Formatted string with the desired data in the object</returns>
        protected static string RemovePropertySpec(string rawDataDictionary, string propertyName)
        {
            // Removes Members -> propertyName; the property has to exist or
            // InvalidOperationException is thrown.
            return RemoveValueInTypeSpec(rawDataDictionary, "Members", propertyName);
        }

        /// <summary>
        /// Generic method for removing a SpecItem or other "key" entry from a TypeSpec
        ///
        /// ex: RemoveValueInTypeSpec(someRawDataFromPersistence, "Members", domainVariableSpec.Name, "Domain");
        /// </summary>
        /// <param name="rawDataDictionary">describes raw data for an object in the form of a string</param>
        /// <param name="pathToValue">path to the value in the dictionary (can go multiple levels
        /// deep, ie "Members", [PropertyName], DescriptionSpec"</param>
        /// <returns>Formatted string with the desired data in the object</returns>
        protected static string RemoveValueInTypeSpec(string rawDataDictionary, params string[] pathToValue)
        {
            // string.Empty is a placeholder, because RemoveValueFunc ignores the value argument.
            return ModifyDataDictionaryReturnAsString((IDictionary)ScriptSyntaxHelper.ConvertStringToDictionary(rawDataDictionary), string.Empty, new List<string>(pathToValue), RemoveValueFunc);
        }

        /// <summary>
        /// Remove a whole PropertySpec in a TypeSpec
        /// </summary>
        /// <param name="rawDataDictionary">contains raw data for an object in the form of a dictionary</param>
        /// <param name="propertyName">PropertySpec to remove</param>
        /// <returns>Dictionary with the desired data in the object</returns>
        protected static IDictionary RemovePropertySpec(IDictionary rawDataDictionary, string propertyName)
        {
            // Members is reserialized after removal, so the returned dictionary holds the updated
            // Members string.
            return RemoveValueInTypeSpec(rawDataDictionary, "Members", propertyName);
        }

        /// <summary>
        /// Generic method for removing a SpecItem or other "key" entry from a TypeSpec
        ///
        /// ex: RemoveValueInTypeSpec(someRawDataFromPersistence, "Members", domainVariableSpec.Name, "Domain");
        /// </summary>
        /// <param name="rawDataDictionary">contains raw data for an object in the form of a dictionary</param>
        /// <param name="pathToValue">path to the value in the dictionary (can go multiple levels
        /// deep, ie "Members", [PropertyName], DescriptionSpec"</param>
        /// <returns>Dictionary with the desired data in the object</returns>
        protected static IDictionary RemoveValueInTypeSpec(IDictionary rawDataDictionary, params string[] pathToValue)
        {
            // The copy into a list plus the cast chooses the IEnumerable overload and avoids
            // calling this one again.
            return RemoveValueInTypeSpec(rawDataDictionary, (IEnumerable<string>)new List<string>(pathToValue));
        }

        /// <summary>
        /// Generic method for removing a SpecItem or other "key" entry from a TypeSpec
        ///
        /// ex: RemoveValueInTypeSpec(someRawDataFromPersistence, "Members", domainVariableSpec.Name, "Domain");
        /// </summary>
        /// <param name="rawDataDictionary">contains raw data for an object in the form of a dictionary</param>
        /// <param name="pathToValue">path to the value in the dictionary (can go multiple levels
        /// deep, ie "Members", [PropertyName], DescriptionSpec"</param>
        /// <returns>Dictionary with the desired data in the object</returns>
        protected static IDictionary RemoveValueInTypeSpec(IDictionary rawDataDictionary, IEnumerable<string> pathToValue)
        {
            // The value argument is unused for removal; every key along the path must exist.
            return ModifyDataDictionary(rawDataDictionary, string.Empty, new List<string>(pathToValue), RemoveValueFunc);
        }

        /// <summary>
        /// Common method for modifying a persistability data that describes an object in the form of a string
        /// and going from a dictionary therefore and returning it as a string again
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Starting string data from object persistability file.
        /// </param>
        /// <param name="newValue">
        /// New value to set
        /// </param>
        /// <param name="pathToValue">
        /// List of path containing the path to the entry to be modified
        /// </param>
        /// <param name="modifyDictionaryFunc">
        /// Callback describing how to modify the dictionary
        /// </param>
        /// <returns>
        /// Modified XML raw data for an object
        /// </returns>
        protected static string ModifyDataDictionaryReturnAsString(string rawDataDictionary, string newValue, List<string> pathToValue, ModifyDataDictionaryFunction modifyDictionaryFunc)
        {

            // The string is parsed into a dictionary, changed, and reserialized through the
            // multi-line-safe converter.
            return FixedConvertDictionaryToString(ModifyDataDictionary((IDictionary)ScriptSyntaxHelper.ConvertStringToDictionary(rawDataDictionary), newValue, pathToValue, modifyDictionaryFunc));
        }

        /// <summary>
        /// Common method for modifying a persistability data that describes an object in the form of a string
        /// and going from a dictionary therefore and returning it as a string again
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary containing mapping for properties and its values
        /// </param>
        /// <param name="newValue">
        /// New value to set
        /// </param>
        /// <param name="pathToValue">
        /// List of path containing the path to the entry to be modified
        /// </param>
        /// <param name="modifyDictionaryFunc">
        /// Callback describing how to modify the dictionary
        /// </param>
        /// <returns>
        /// Modified XML raw data for an object
        /// </returns>
        protected static string ModifyDataDictionaryReturnAsString(IDictionary rawDataDictionary, string newValue, List<string> pathToValue, ModifyDataDictionaryFunction modifyDictionaryFunc)
        {
            // FixedConvertDictionaryToString is used in place of a plain conversion so multi-line
            // entries survive being written back.
            return FixedConvertDictionaryToString(ModifyDataDictionary(rawDataDictionary, newValue, pathToValue, modifyDictionaryFunc));
        }



        /// <summary>
        /// Common method for modifying a persistability data that describes an object in the form of a string
        /// and going from a dictionary therefore and returning it as a dictionary therefore
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Starting string data from object persistability file.
        /// </param>
        /// <param name="newValue">
        /// New value to set
        /// </param>
        /// <param name="pathToValue">
        /// List of path containing the path to the entry to be modified
        /// </param>
        /// <param name="modifyDictionaryFunc">
        /// Callback describing how to modify the dictionary
        /// </param>
        /// <returns>
        /// Modified XML raw data for an object
        /// </returns>
        protected static IDictionary ModifyDataDictionary(string rawDataDictionary, string newValue, List<string> pathToValue, ModifyDataDictionaryFunction modifyDictionaryFunc)
        {
            // Parses the string form first so the dictionary overload can share the same
            // recursion.
            return ModifyDataDictionary((IDictionary)ScriptSyntaxHelper.ConvertStringToDictionary(rawDataDictionary), newValue, pathToValue, modifyDictionaryFunc);
        }

        /// <summary>
        /// Common method for modifying a persistability data that describes an object in the form of a IDictionary
        /// and going from a dictionary therefore and returning it as a dictionary therefore
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary containing mapping for properties and its values
        /// </param>
        /// <param name="newValue">
        /// New value to set
        /// </param>
        /// <param name="pathToValue">
        /// List of path containing the path to the entry to be modified
        /// </param>
        /// <param name="modifyDictionaryFunc">
        /// Callback describing how to modify the dictionary
        /// </param>
        /// <returns>
        /// Modified XML raw data for an object
        /// </returns>
        protected static IDictionary ModifyDataDictionary(IDictionary rawDataDictionary, string newValue, List<string> pathToValue, ModifyDataDictionaryFunction modifyDictionaryFunc)
        {
            // Runs with existence checks on; only AddToDataDictionary turns them off.
            return ModifyDataDictionary(rawDataDictionary, newValue, pathToValue, modifyDictionaryFunc, 0);
        }


        /// <summary>
        /// Check whether a given properties is defined inside a TypeSpec given by
        ///  a dictionary or not
        /// </summary>
        /// <param name="rawDataDictionary">dictionary containing mapping for properties and its values</param>
        /// <param name="propertyName">Property name to query</param>
        /// <returns>true if data spec exist else false</returns>
        protected static bool IsPropertyDefinedOnTypeSpec(IDictionary rawDataDictionary, string propertyName)
        {
            // A dictionary without Members is treated as not being a TypeSpec at all, which throws
            // instead of returning false.
            if (!rawDataDictionary.Contains("Members"))
            {
                throw new InvalidOperationException("The data dictionary does not correspond to a TypeSpec");
            }

            // Members is stored as a serialized dictionary string and has to be parsed before keys
            // can be looked up.
            IDictionary members = (IDictionary)ScriptSyntaxHelper.ConvertStringToDictionary((string)rawDataDictionary["Members"]);

            return members.Contains(propertyName);
        }

        /// <summary>
        /// Create an absolute dataReferenceIdentifier that is suitable for Project.GetDataObject().
        /// </summary>
        /// <param name="containerName">Name of the container among all DataObjects that must be searched (this name may be overridden
        /// to the root container after migration, so must take this into account)</param>
        /// <param name="entityName">Name/key for the entity in question.  Probably something like DefaultSolutionDirectoryName or DefaultMaterialLibrary</param>
        /// <param name="instanceName">Name of the individual object to find (can be empty string if the dynamic data is a collection)</param>
        /// <returns>Fully qualified path to use to find the dataobject</returns>
        protected static string CreateDataReferenceIdentifier(string containerName, string entityName, string instanceName)
        {
            // Example: ("Root", "Lib", "Steel") gives "/Root/Lib:Steel"; an empty instanceName
            // leaves a trailing colon.
            return ("/" + containerName + "/" + entityName + ":" + instanceName);
        }

        /// <summary>
        /// Used to fix problems with multi-line dictionary entries
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary containing mapping for properties and its values
        /// </param>
        /// <returns>
        /// String form of the dictionary
        /// </returns>
        protected static string FixedConvertDictionaryToString(IDictionary rawDataDictionary)
        {
            // Every write-back in this class goes through this one converter so nested strings are
            // serialized the same way.
            return ConvertDictionaryToStringHelper.FixedConvertDictionaryToString(rawDataDictionary);
        }

        /// <summary>
        /// Converts a Type to the fully qualified type name required for declaring TypeSpecs
        /// </summary>
        /// <param name="type">
        /// Type whose qualified name needs to be obtained
        /// </param>
        /// <returns>
        /// Fully qualified name
        /// </returns>
        protected static string GetQualifiedTypeNameForType(Type type)
        {
            // Checked before AssemblyQualifiedName is read, which would otherwise throw a
            // NullReferenceException.
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            // AssemblyQualifiedName can be null, for example for generic type parameters, and the
            // substring below needs it.
            if (type.AssemblyQualifiedName == null)
            {
                throw new ArgumentException("type.AssemblyQualifiedName can't be null");
            }
            return
                type.AssemblyQualifiedName.Substring(0, type.AssemblyQualifiedName.IndexOf(',', type.AssemblyQualifiedName.IndexOf(',') + 1));
        }
        
        /// <summary>
        /// Helper function created the raw data string out of a dictionary string list
        /// </summary>
        /// <param name="valueList">
        /// List containing string values
        /// </param>
        /// <returns>
        /// Comma separated string
        /// </returns>
        protected static string ListToStringValue(IEnumerable<string> valueList)
        {
            // Rejects null so callers are made to pass an empty sequence for an empty value.
            if (valueList == null)
            {
                throw new ArgumentNullException("valueList");
            }

            // Example: ["A","B"] builds "A,B," and the trim gives "A,B". Items are not escaped, so
            // a value that contains a comma cannot be told apart afterwards.
            string newValue = string.Empty;
            foreach (string s in valueList)
            {
                // Repeated concatenation is quadratic in length; that is acceptable for short spec
                // lists.
                newValue = newValue + s + ",";
            }

            // TrimEnd strips every trailing comma, including ones that belong to the last item or
            // come from trailing empty items.
            return newValue.TrimEnd(',');
        }

        /// <summary>
        /// Change the persistability data so that the object it refers to has a modified type-
        /// the data is modified appropriately for that type.
        /// </summary>
        /// <param name="writerObject">
        /// Persistable object whose fields need to be modified
        /// </param>
        /// <param name="newEntityTypeQualifiedType">
        /// Fully qualified type name that the object should be changed to
        /// </param>
        /// <param name="newEntityTypeName">
        /// For dynamic data object, the entity name needs to be changed. This is the Name that is a
        /// unique "key" used to look up a particular dynamic data type in a container. That way, old
        /// references to this Name can be persisted and find the referenced object even though the type
        /// changed from what was used in the past.
        /// </param>
        /// <param name="newEntityInstanceName">
        /// New instance name for the entity
        /// </param>
        protected void RetypeDynamicDataEntity(IStorageObjectWriter writerObject, string newEntityTypeQualifiedType, string newEntityTypeName, string newEntityInstanceName)
        {
            // All three names must be non-empty because each becomes part of the new identifier or
            // the written data.
            if (writerObject == null)
                throw new ArgumentNullException("writerObject");
            if (string.IsNullOrEmpty(newEntityTypeQualifiedType))
                throw new ArgumentNullException("newEntityTypeQualifiedType");
            if (string.IsNullOrEmpty(newEntityTypeName))
                throw new ArgumentNullException("newEntityTypeName");
            if (string.IsNullOrEmpty(newEntityInstanceName))
                throw new ArgumentNullException("newEntityInstanceName");

            // The entity name (a container into itself) is always the last level in DataIdentifier.Name, so it is simple
            // enough to parse out the container name and re-create the DataIdentifier with the new Instance name.
            DataIdentifier rdsDataId = DataIdentifier.Parse(writerObject.SubName);
            // Only the container is kept from the old identifier; the entity type name and the
            // instance name are both replaced.
            DataIdentifier newDataId = new DataIdentifier(rdsDataId.Container, newEntityTypeName, newEntityInstanceName);

            // The object's key is rewritten before the cache is updated, so the two stay in step.
            writerObject.WriteString("Object", newDataId.Name);

            // Re-maps existing references from the old identifier to the new one so they still
            // resolve after the rename.
            MigrationManager.ChangeDataIdentifierForDataReferenceCache(rdsDataId, newDataId);

            // Read the class-type information. This is not per-se necessary because only static types and dynamic data use the
            // class-type attribute. But to be safe an explicit read is done since the constant value used in the DataModel assembly may
            // differ from the one being used in the currently executing framework.
            if (!writerObject.TryReadString("class-type").Success)
            {
                // The read only checks that the attribute exists; an object without class-type is
                // rejected before it is overwritten.
                throw new InvalidOperationException("Could not read the class-type information");
            }
            // The class-type is always rewritten, even when the name does not change.
            writerObject.WriteString("class-type", newEntityTypeQualifiedType);

            // object-name and member-data are touched only when the full name changed, so a pure
            // retype leaves them as they are.
            if (rdsDataId.Name != newDataId.Name)
            {
                // Missing object-name is an error; it is not silently created.
                if (!writerObject.TryReadString("object-name").Success)
                {
                    throw new InvalidOperationException("Could not read the object-name information");
                }
                // The stored object-name takes the new instance name alone, without the entity
                // type name.
                writerObject.WriteString("object-name", newEntityInstanceName);

                // member-data holds the serialized spec dictionary, whose DisplayText has to match
                // the new instance name.
                MethodResult<string> rawDataKeyFetchResult = writerObject.TryReadString("member-data");
                if (!rawDataKeyFetchResult.Success)
                {
                    // At this point class-type and Object are already written, so an exception
                    // here leaves the writer partly updated.
                    throw new InvalidOperationException("Could not read the member-data information");
                }

                // If we are renaming the instance name of an object which has type-spec with DisplayText property (such as REVersionImpl or RERunImpl)
                // then we must also migrate the displayText property because the value in the instance name needs to appear in display text.
                IDictionary metaData;
                // DisplayText is only changed when member-data already has it.
                metaData = ScriptSyntaxHelper.ConvertStringToDictionary(rawDataKeyFetchResult.ResultObject);
                if (metaData != null && metaData.Contains("DisplayText"))
                {
                    metaData = ChangeValueInTypeSpec(metaData, newEntityInstanceName, "DisplayText");
                    // Written back through the fixed converter so multi-line values keep their form.
                    writerObject.WriteString("member-data", FixedConvertDictionaryToString(metaData));
                }
            }
        }

        /// <summary>
        /// Change the persistability data so that the object it refers to has a modified type-
        /// the data is modified appropriately for that type.
        /// </summary>
        /// <param name="writerObject">
        /// Persistable object whose fields need to be modified
        /// </param>
        /// <param name="newEntityType">
        /// New type the object should be changed to
        /// </param>
        /// <param name="newEntityTypeName">
        /// For dynamic data object, the entity name needs to be changed. This is the Name that is a
        /// unique "key" used to look up a particular dynamic data type in a container. That way, old
        /// references to this Name can be persisted and find the referenced object even though the type
        /// changed from what was used in the past.
        /// </param>
        /// <param name="newEntityInstanceName">
        /// New instance name for the entity
        /// </param>
        protected void RetypeDynamicDataEntity(IStorageObjectWriter writerObject, Type newEntityType, string newEntityTypeName, string newEntityInstanceName)
        {
            // The Type is reduced to "TypeName, AssemblyName" before the shared implementation
            // runs.
            RetypeDynamicDataEntity(writerObject, GetQualifiedTypeNameForType(newEntityType), newEntityTypeName, newEntityInstanceName);
        }

        /// <summary>
        /// This method is declared as a variation on ModifyDataDictionary, but it is purposely left very
        /// similar so that it is easy to compare for changes that need to be put in when pulling in
        /// changes to ModifyDataDictionary.
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary containing mapping for properties and its values
        /// </param>
        /// <param name="newValue">
        /// Newly added value to the dictionary
        /// </param>
        /// <param name="pathToValue">
        /// List of path containing the path to the entry to be modified
        /// </param>
        /// <param name="currentPathIndex">
        /// Used internally to access pathToValue
        /// </param>
        /// <returns>
        /// Dictionary containing modified data
        /// </returns>
        private static IDictionary AddToDataDictionary(IDictionary rawDataDictionary, string newValue, List<string> pathToValue, int currentPathIndex)
        {
            // Passing true skips the key checks, because the final key is supposed to be missing
            // when adding.
            return GenericModifyDataDictionary(rawDataDictionary, newValue, pathToValue, AddValueFunc, currentPathIndex, true);
        }

        /// <summary>
        /// This method crawls to the end of a rawDataDictionary, verifying every step allows for access
        /// and if there is an error, provides a reasonable error message.  
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary containing mapping for properties and its values
        /// </param>
        /// <param name="newValue">
        /// Newly added value to the dictionary
        /// </param>
        /// <param name="pathToValue">
        /// List of path containing the path to the entry to be modified
        /// </param>
        /// <param name="modifyDictionaryFunc">
        /// Callback describing how to modify the dictionary
        /// </param>
        /// <param name="currentPathIndex">
        /// Used internally to access pathToValue
        /// </param>
        /// <returns>
        /// Dictionary containing modified data
        /// </returns>
        private static IDictionary ModifyDataDictionary(IDictionary rawDataDictionary, string newValue, List<string> pathToValue, ModifyDataDictionaryFunction modifyDictionaryFunc, int currentPathIndex)
        {
            // Passing false makes every step on the path, including the final key, exist before
            // anything is changed.
            return GenericModifyDataDictionary(rawDataDictionary, newValue, pathToValue, modifyDictionaryFunc, currentPathIndex, false);
        }

        /// <summary>
        /// Recurssive function that modifies the value of a dictionary that represents persistence
        /// data for an object.  Provides a generic hook (function pointer) to perform the modification
        ///  -ie, ReplaceValueFunc or RemoveValueFunc
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary containing mapping for properties and its values
        /// </param>
        /// <param name="newValue">
        /// Newly added value to the dictionary
        /// </param>
        /// <param name="pathToValue">
        /// List of path containing the path to the entry to be modified
        /// </param>
        /// <param name="modifyDictionaryFunc">
        /// Callback describing how to modify the dictionary
        /// </param>
        /// <param name="currentPathIndex">
        /// Used internally to access pathToValue
        /// </param>
        /// <param name="skipExistsErrorCheckDuringAdd">
        /// Skip the check of whether the key exist or not while adding a new key-value pair
        /// </param>
        /// <returns>
        /// Dictionary containing modified data
        /// </returns>
        private static IDictionary GenericModifyDataDictionary(IDictionary rawDataDictionary, string newValue, List<string> pathToValue, ModifyDataDictionaryFunction modifyDictionaryFunc, int currentPathIndex, bool skipExistsErrorCheckDuringAdd)
        {
            // Checked at every level; a nested level that parses to null also fails here.
            if (rawDataDictionary == null)
            {
                throw new ArgumentNullException("rawDataDictionary");
            }

            if (pathToValue == null)
            {
                throw new ArgumentNullException("pathToValue");
            }
            if (modifyDictionaryFunc == null)
            {
                throw new ArgumentNullException("modifyDictionaryFunc");
            }

            // An empty path makes this index lookup throw ArgumentOutOfRangeException instead of a
            // descriptive error.
            if ((!skipExistsErrorCheckDuringAdd) && !rawDataDictionary.Contains(pathToValue[currentPathIndex]))
            {
                // Builds a trail such as "Members -> Foo -> Description" so the error names the
                // step that is missing.
                string dictItemDebugInfo = string.Empty;
                for (int i = 0; i < currentPathIndex; i++)
                {
                    dictItemDebugInfo = dictItemDebugInfo + pathToValue[i] + " -> ";
                }
                dictItemDebugInfo = dictItemDebugInfo + pathToValue[currentPathIndex];
                throw new InvalidOperationException("Could not locate dictionary item : " + dictItemDebugInfo);
            }

            // The callback runs only on the innermost dictionary; the outer levels are only parsed
            // and reserialized.
            if (currentPathIndex == pathToValue.Count -1)
            {
                //if this is the last item in the pathToValue, do the dictionary modification.
                return modifyDictionaryFunc(rawDataDictionary, pathToValue[currentPathIndex], newValue);
            }
            else
            {
                //pointing to an inner dictionary item, not the target -- recurse by going down the hierarchy of dictionaries.
                string pathToValueStep = pathToValue[currentPathIndex];
                // Each inner level is parsed, changed, reserialized, and then stored back into its
                // parent, so the changes carry up to the top.
                rawDataDictionary[pathToValueStep] = FixedConvertDictionaryToString(GenericModifyDataDictionary(ScriptSyntaxHelper.ConvertStringToDictionary((string)rawDataDictionary[pathToValueStep]), newValue, pathToValue, modifyDictionaryFunc, currentPathIndex + 1, skipExistsErrorCheckDuringAdd));
            }

            // The same top-level instance is returned, so callers and the return value share one
            // dictionary.
            return rawDataDictionary;
        }

        /// <summary>
        /// Replaces the value in a dictionary item. Returns the dictionary sent in except for the item value
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary containing mapping for properties and its values
        /// </param>
        /// <param name="key">
        /// Key inside dictionary whose value need to be replaced
        /// </param>
        /// <param name="value">
        /// Value replacing the old value
        /// </param>
        /// <returns>
        /// New dictionary created
        /// </returns>
        private static IDictionary ReplaceValueFunc(IDictionary rawDataDictionary, string key, object value)
        {
            // The indexer creates the key when it is missing; only the existence check before it
            // keeps a replace from adding.
            rawDataDictionary[key] = value;
            return rawDataDictionary;
        }

        /// <summary>
        /// Removes a value from a dictionary item. Returns the dictionary sent in except for the item value
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary containing mapping for properties and its values
        /// </param>
        /// <param name="key">
        /// Key inside dictionary whose value need to be removed
        /// </param>
        /// <param name="value">
        /// Value to be removed
        /// </param>
        /// <returns>
        /// New dictionary created
        /// </returns>
        private static IDictionary RemoveValueFunc(IDictionary rawDataDictionary, string key, object value)
        {
            // The value is ignored. Removing a missing key does nothing, but the check before it
            // throws first.
            rawDataDictionary.Remove(key);
            return rawDataDictionary;
        }

        /// <summary>
        /// Adds the given key-value pair into the dictionary. There is no checking on weather the
        /// key already exists. It is assumed that the user knows what he is doing
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary containing mapping for properties and its values
        /// </param>
        /// <param name="key">
        /// Key inside dictionary to which the value need to be added
        /// </param>
        /// <param name="value">
        /// Value to be added to the dictionary
        /// </param>
        /// <returns>
        /// Dictionary containing the added value
        /// </returns>
        private static IDictionary AddValueFunc(IDictionary rawDataDictionary, string key, object value)
        {
            // IDictionary.Add throws when the key already exists, so adding never overwrites.
            rawDataDictionary.Add(key, value);
            return rawDataDictionary;
        }
        
        #region Delegate
        
        /// <summary>
        /// Delegate used to replace inner functionality with some custom behavior
        /// </summary>
        /// <param name="rawDataDictionary">
        /// Dictionary containing mapping for properties and its values
        /// </param>
        /// <param name="key">
        /// Key inside the dictionary
        /// </param>
        /// <param name="value">
        /// Value to be modified depending on what operation is being affected
        /// </param>
        /// <returns>
        /// Modified dictionary
        /// </returns>
        internal protected delegate IDictionary ModifyDataDictionaryFunction(IDictionary rawDataDictionary, string key, object value);
        
        #endregion
    }
}
