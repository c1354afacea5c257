/*
 * Supplies the user-facing message text for the engineering-data commands as static members of a
 * class that cannot be instantiated. Each member passes an English template through
 * Message.Format, either with the caller's values as arguments or, for fixed text, with the shared
 * EmptyArgArray. Most getters format their text anew on every read, while InvalideQueryParameter
 * keeps its first result in _invalidQueryParameter. Several messages embed
 * DefaultProjectContainerName, so that one string feeds the file-type description and the reader,
 * writer, material-writing and master-material errors. MarkAsUserMat is the one member that builds
 * its text by concatenation instead of formatting.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.EngineeringData.UtilsHelper;


namespace Melmedex.EngineeringData.Commands
{

    #region Locale

    /// <summary>
    /// Locale strings.
    /// </summary>
    public sealed class Locale
    {
        /// <summary>
        /// Cache for InvalideQueryParameter; it stays null until that getter is first read, then
        /// holds the formatted text and is never cleared here.
        /// </summary>
        private static string _invalidQueryParameter;

        /// <summary>
        /// Private so no instance can be created; every member is reached through the type itself.
        /// </summary>
        private Locale()
        {
        }

        /// <summary>
        /// This returns a localized string.
        /// </summary>
        /// <param name="name">The name to localize.</param>
        static internal string LocalizeString(string name)
        {
            // Uses the name itself as the template, so each name is handed to Message.Format as
            // its own text; InvalidQuantityType relies on this to process the quantity type and
            // unit name before inserting them into its own message.
            return Message.Format(name, EmptyArgArray);
        }

        #region Internal

        static internal string IsNotEDType(string name)
        {
            // The item name fills {0}, e.g. "Beam1" gives "Beam1 is not a supported engineering
            // data item."
            return Message.Format("{0} is not a supported engineering data item.", name);
        }

        static internal string IsNotExpectedType(string objName, string expectedType)
        {
            // The object name fills {0} and the expected type fills {1}, e.g. ("Steel", "a
            // material") gives "Steel is not a material."
            return Message.Format("{0} is not {1}.", objName, expectedType);
        }

        public static string ParameterIsNull(string name)
        {
            return Message.Format("Parameter {0} is Null.", name);
        }

        static internal string FailedToFindInContainer(string name)
        {
            return Message.Format("Failed to find specified item {0} in contianer.", name);
        }

        #region Marks

        static internal string MarkAsBeta(string name)
        {
            return Message.Format("{0} (Beta)", name);
        }
        static internal string MarkAsUserMat(string name)
        {
            // Built by plain concatenation without Message.Format, so the suffix is appended as
            // written; a null name yields just " (UserMat)" because C# string concatenation treats
            // null as empty.
            return (name + " (UserMat)"); 
        }

        #endregion

        #region Material

        #region Exceptions
        #region Save / Create
        static internal string MaterialHasEmptyName()
        {
            // The template has no placeholder, so the single empty-string entry in EmptyArgArray
            // has no slot to fill.
            return Message.Format("The material name cannot be empty.", EmptyArgArray);
        }

        static internal string MaterialHasInvalidCharacter(string invalidCharacter)
        {
            return Message.Format("The material name cannot contain the {0} character.", invalidCharacter);
        }
        static internal string DuplicateMaterial(String name)
        {
            // The name is set off by commas in the output, e.g. "Steel" gives "A material with the
            // name, Steel, already exists."
            return Message.Format("A material with the name, {0}, already exists.", name);
        }

        /// <summary>
        /// A property rather than a method, so callers read it without parentheses; like most
        /// getters here it formats the text again on every read.
        /// </summary>
        static internal string FailToCreateNewMaterial
        {
            get
            {
                return Message.Format("Failed to create new material", EmptyArgArray);
            }
        }

        static internal string FailToCreateNewMaterialDataObject
        {
            get
            {
                return Message.Format("Failed to create new material data object", EmptyArgArray);
            }
        }

        #endregion

        #region Property

        static internal string MustBeSavedFirst(string name)
        {
            return Message.Format("{0} must be saved first.", name);
        }

        static internal string FailedToCreateNewProperty(string materialName)
        {
            return Message.Format("Failed to create new property in {0}.", materialName);
        }

        static internal string PropertyIDNotFound
        {
            get
            {
                return Message.Format("Property ID not found in property dictionary.", EmptyArgArray);
            }
        }

        static internal string PropertyDataIDNotFound
        {
            get
            {
                return Message.Format("PropertyData ID not found in propertyData dictionary.", EmptyArgArray);
            }
        }

		/// <summary>
		/// Public, unlike most of its neighbours, so code outside this assembly can read it as
		/// well.
		/// </summary>
		public static string VariableIDNotFound
		{
			get
			{
				return Message.Format("Variable ID not found in variable dictionary.", EmptyArgArray);
			}
		}

        #endregion

        #region Delete
        static internal string FailedToDeleteMaterial(string name)
        {
            return Message.Format("Failed to delete material {0}.", name);
        }

        static internal string FailedToUndoDeleteMaterial
        {
            get
            {
                return Message.Format("Failed to undo deleted material data object", EmptyArgArray);
            }
        }



		#endregion

        #region PropertyData
        static internal string PropertyDataMinOccurrenceReached(string propertyName, int minOccurrences, string propertyDataName)
        {
            // Arguments fill the template in order, e.g. ("Elasticity", 1, "Isotropic Data") gives
            // "Property Elasticity must have at least 1 Isotropic Data."
            return Message.Format("Property {0} must have at least {1} {2}.", propertyName, minOccurrences, propertyDataName);
        }
        
		static internal string FailedToRestorePropertyData(string name)
        {
            return Message.Format("Failed to restore property data {0}.", name);
        }

        static internal string NoRowSpecified
        {
            get
            {
                return Message.Format("No row is specified or failed to find specified row.", EmptyArgArray);
            }
        }

        #endregion
        #endregion
        #endregion

        #region Commands
        static internal string Materials
        {
            get
            {
                return Message.Format("Materials", EmptyArgArray);
            }
        }          
        
        static internal string Loads
        {
            get
            {
                return Message.Format("Loads", EmptyArgArray);
            }
        }  
   
        static internal string BeamSections
        {
            get
            {
                return Message.Format("BeamSections", EmptyArgArray);
            }
        }

        static internal string ExternalMaterials
        {
            get
            {
                return Message.Format("External Materials", EmptyArgArray);
            }
        }        
        
        static internal string ExternalLoads
        {
            get
            {
                return Message.Format("External Loads", EmptyArgArray);
            }
        }   
        
        static internal string ExternalBeamSections
        {
            get
            {
                return Message.Format("External BeamSections", EmptyArgArray);
            }
        }

        static internal string DefaultProjectContainerName
        {
            get
            {
                return Message.Format("Engineering Data", EmptyArgArray);
            }
        }
        static internal string InvalideQueryParameter
        {
            get
            {
                // Only the first read formats the text; later reads return the stored string
                // unchanged. Unlike most fixed messages here it passes a new empty array rather
                // than EmptyArgArray.
                if (_invalidQueryParameter == null)
                {
                    _invalidQueryParameter = Message.Format("The provided query parameter is not valid", new object[0]);
                }
                return _invalidQueryParameter;
            }
        }
        #endregion

        static internal string MaterialIDNotFound
        {
            get
            {
                return Message.Format("Material not found in dictionary.", EmptyArgArray);
            }
        }

        static internal string FailedToRetrieveMaterialDataObject
        {
            get
            {
                return Message.Format("The material data object was not found.", EmptyArgArray);
            }
        }
        
        static internal string FailedToFindRow(string rowIndex)
        {
            // The row index arrives as a string, so either a query text or an index can be
            // reported through the same message, e.g. "Failed to find a row with specified query
            // or row index: 7".
            return Message.Format("Failed to find a row with specified query or row index: {0}", rowIndex);
        }

        public static string InvalidVariableName(string name)
        {
            return Message.Format("Invalid variable name: {0}", name);
        }
        #endregion

        #region External

        static internal string NoMasterMaterial
        {
            get
            {
                // Reads DefaultProjectContainerName into {0}, so the text starts "Engineering Data
                // requires a material..."; the \n puts the configuration-file hint on its own
                // line.
                return Message.Format("{0} requires a material to be constructed from the MetaData information, it was not created.  \nPlease check EngineeringData.config in the installation for files that need to exist.", DefaultProjectContainerName);
            }
        }

        static internal string PropertyExist(string name)
        {
            return Message.Format("The property {0}, already exists.", name);
        }

        static internal string FailedToIncludeProperty(string name)
        {
            return Message.Format("Failed to include property {0}. Please check the MetaData information to see if it is available.", name);
        }

        static internal string InvalidCombination(string name1, string name2)
        {
            // Both names are wrapped in escaped double quotes, e.g. ("A", "B") gives "A" cannot be
            // combined with "B" with the quote marks kept in the text.
            return Message.Format("\"{0}\" cannot be combined with \"{1}\".", name1, name2);
        }

        static internal string InvalidMaterialProperty
        {
            get
            {
                return Message.Format("Unable to create the material property data, because the MaterialProperty reference is not valid.", EmptyArgArray);
            }
        }

        static internal string PropertyDataMaxOccurrencesReached(string name, int count)
        {
            // The count fills {0} even though it is the second parameter, e.g. ("Density", 3)
            // gives Only 3 occurrences of "Density" are allowed.
            return Message.Format("Only {0} occurrences of \"{1}\" are allowed.", count, name);
        }

        static internal string InvalidPropertyDataVariable
        {
            get
            {
                return Message.Format("Unable to create the variable, because the PropertyData reference is not valid.", EmptyArgArray);
            }
        }

        static internal string VariableMaxOccurrencesReached(string name, int count)
        {
            // Uses the same template and argument order as PropertyDataMaxOccurrencesReached, so
            // the two give identical text for identical arguments.
            return Message.Format("Only {0} occurrences of \"{1}\" are allowed.", count, name);
        }

        #endregion

        #region Graphing

        static internal string FailedtoInitializeEDContainer
        {
            get
            {
                return Message.Format("Cannot initialize Engineering Data container", EmptyArgArray);
            }
        }

        static internal string EDFileTypeDescription
        {
            get
            {
                // Built from DefaultProjectContainerName, giving "Engineering Data File" while
                // that name keeps its current text.
                return Message.Format("{0} File", DefaultProjectContainerName);
            }
        }

		public static string InvalideParameterizedItem
		{
			get
			{
				// Names the two accepted values, which correspond to the Offset and Scale entries
				// further down.
				return Message.Format("Invalid property name string.  Value must be \"Offset\" or \"Scale\"", new object[0]);
			}
		}

		public static string FailedToParameterize(string variableName, string propertyName)
		{
			// propertyName fills {0} and variableName fills {1}, the reverse of the parameter
			// order, e.g. ("E", "Offset") gives The "Offset" property for "E" is not paramterized.
			return Message.Format("The \"{0}\" property for \"{1}\" is not paramterized.", propertyName, variableName);
		}

		static internal string Offset
		{
			get
			{
				return Message.Format("Offset", EmptyArgArray);
			}
		}
		static internal string Scale
		{
			get
			{
				return Message.Format("Scale", EmptyArgArray);
			}
		}
		#endregion

        #region GraphingReader
        static internal string NoReaderSupport
        {
            get
            {
                // Prefixes the message with DefaultProjectContainerName, like the writer messages
                // below.
                return Message.Format("{0} was unable to find a reader which supports the supplied data format.", DefaultProjectContainerName);
            }
        }

        static internal string NoPropertyDataInProperty
        {
            get
            {
                return Message.Format("No property data exists in property.", EmptyArgArray);
            }
        }

        static internal string RowNotFound(string row)
        {
            return Message.Format("Failed to find a row at index: {0}", row);
        }

        static internal string VariableNameNotFound
        {
            get
            {
                return Message.Format("Failed to find a variable for the requested query", EmptyArgArray);
            }
        }

        static internal string InvalidIndices
        {
            get
            {
                return Message.Format("Invalid indices argument", EmptyArgArray);
            }
        }
        static internal string InvalidIndicesWithMultipleValue
        {
            get
            {
                return Message.Format("Indices values can not have multiple values.", EmptyArgArray);
            }
        }

        static internal string UnmatchedBracketPair(string name)
        {
            // The name is quoted in the output, e.g. "Stress" gives Unmatched [] pair for
            // "Stress".
            return Message.Format("Unmatched [] pair for \"{0}\"", name);
        }

        static internal string UnitNotInBracket
        {
            get
            {
                return Message.Format("Unit must be in a pair of []", EmptyArgArray);
            }
        }
        #endregion

        #region GraphingWriter
        static internal string FailedToWriteInFormat(string format)
        {
            return Message.Format("Writer failed to write format: {0}", format);
        }

        static internal string NotSupportedWriterFormat(string format)
        {
            // The container name fills {0} and the requested format fills {1}, e.g. "csv" gives
            // "Engineering Data was unable to find a writer for the requested format: csv".
            return Message.Format("{0} was unable to find a writer for the requested format: {1}", DefaultProjectContainerName, format);
        }

        static internal string NoMaterialToWrite()
        {
            // A parameterless method rather than a property, yet it likewise formats
            // DefaultProjectContainerName into {0} on each call.
            return Message.Format("{0} did not find any materials to write.", DefaultProjectContainerName);
        }
        #endregion

		#region Graphing command"

		static internal string CannotLoadGraphComponent
		{
			get
			{
				return Message.Format("Unable to load the appropriate component to create a chart.", EmptyArgArray);
			}
		}

		/// <summary>
		/// Public, so the "Data Set" label is readable outside this assembly.
		/// </summary>
		static public string DataSet
		{
			get
			{
				return Message.Format("Data Set", EmptyArgArray);
			}
		}
		#endregion

		#region CurveFit Committing
		public static string CustomModelAlreadyExists(string modelName)
		{
			return Message.Format("Model {0} already exists", modelName);
		}

        static internal string MaterialNotFound(string materialName)
        {
            return Message.Format("Material not found. Name = {0}", materialName);
        }

        static internal string MaterialDataReferenceNotFound(string materialName)
        {
            return Message.Format("Could not find DataReference for Material, {0}", materialName);
        }

        static internal string MaterialPropertyNotFound(string materialPropertyName)
        {
            return Message.Format("MaterialProperty not found. Name = {0}", materialPropertyName);
        }

        static internal string MaterialPropertyDataReferenceNotFound(string materialPropertyName)
        {
            return Message.Format("Could not find DataReference for MaterialProperty, {0}", materialPropertyName);
        }

        static internal string MaterialPropertyDataNotFound(string materialPropertyDataName)
        {
            return Message.Format("MaterialPropertyData not found. Name = {0}", materialPropertyDataName);
        }

        static internal string MaterialVariableNotFound(string materialVariableName)
        {
            return Message.Format("Material Variable not found. Name = {0}", materialVariableName);
        }

        static internal string InvalidDataMatPropData
        {
            get
            {
                return Message.Format("Unable to create the data provider, because the MaterialPropertyData reference is not valid.", EmptyArgArray);
            }
        }
		#endregion

        #region Tabular
        static internal string FailedToImportFile(string reason)
        {
            // The reason is appended after the colon, e.g. "file is empty" gives "Failed to import
            // file: file is empty".
            return Message.Format("Failed to import file: {0}", reason);
        }

        static internal string InvalidDataRef
        {
            get
            {
                // Passes a new empty array instead of EmptyArgArray; the template has no
                // placeholder either way.
                return Message.Format("Invalid Data Reference", new object[0]);
            }
        }

        static internal string InvalidMaterialPropertyData
        {
            get
            {
                return Message.Format("Invalid MaterialPropertyData", EmptyArgArray);
            }
        }
        #endregion

        #region Units

        static internal string InvalidQuantityType(string quantityType, string typeName)
        {
            // Both inputs go through LocalizeString before insertion, so each is first treated as
            // a template of its own.
            string localizedQuantityType = LocalizeString(quantityType);
            string localizedTypeName = LocalizeString(typeName);
            // The processed quantity type fills {0} and the processed unit name fills {1}, each
            // shown inside square brackets.
            return Message.Format("Invalid quantity type [{0}] used with unit [{1}]", localizedQuantityType, localizedTypeName);
        }

        static internal string InvalidColumnNames
        {
            get
            {
                return Message.Format("Invalid column names", EmptyArgArray);
            }
        }

        static internal string UnableToFindUnits
        {
            get
            {
                return Message.Format("Unable to find units", EmptyArgArray);
            }
        }

        static internal string UnableToParse
        {
            get
            {
                return Message.Format("Unable to Parse", EmptyArgArray);
            }
        }

        #endregion

        #region FEA

        /// <summary>
        /// Holds one empty string rather than zero elements and is shared by most fixed messages
        /// above; as a static readonly field with an initializer it is set before any of those
        /// members reads it, even though it is declared near the end of the class.
        /// </summary>
        static private readonly object[] EmptyArgArray = new object[] { string.Empty };

        public static string FieldVariableNotFound(string name)
        {
            // The name fills {0}, e.g. "Temperature" gives "Temperature does not exist".
            return Message.Format("{0} does not exist", name);
        }

        public static string MemberNotFound(string name)
        {
            // The name fills {0} after the words "Member name", e.g. "Beam1" gives "Member name
            // Beam1 does not exist".
            return Message.Format("Member name {0} does not exist", name);
        }
		#endregion

    }
    #endregion
}
