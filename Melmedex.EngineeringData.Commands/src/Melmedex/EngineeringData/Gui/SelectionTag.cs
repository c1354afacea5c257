using System;
using System.Collections.Generic;
using Melviren.TabularData;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Gui
{
    /// <summary>
    /// This class is used to help define a workflow of commands.
    /// </summary>
    public class SelectionTag
    {
        #region Data Members

        private Melmedex.Core.DataModel.DataReference _propertyDataReference;
        private Melmedex.Core.DataModel.DataReference _propertyDataDataReference;
        private Melmedex.Core.DataModel.DataReference _variableDataReference;
        private int _definitionIndex = 9999;
        private int _dataSetIndex = -1;
        private string _definitionMethod;
        private string _behavior;
        private ESelectionType _selectionType;
        private CurveFitRegistry _curveFitRegistry;
        private string _qualifierName;
        private SourceKey _sourceKey;
        private Melmedex.Core.DataModel.DataReference _responseFunctionDataReference;
        private IQualifierColl _qualifierColl;
        #endregion

        /// <summary>
        /// ESelection Types
        /// </summary>
        public enum ESelectionType
        {
            /// <summary>
            /// Undefined
            /// </summary>
            eUndefined,
            /// <summary>
            /// Property Type
            /// </summary>
            eProperty,
            /// <summary>
            /// Property Data Type
            /// </summary>
            ePropertyData,
            /// <summary>
            /// Qualifiers for property data
            /// </summary>
            eHiddenProperty,
            /// <summary>
            /// Definition Method
            /// </summary>
            eDefinitionMethodCategory,
            /// <summary>
            /// Data Set Type
            /// </summary>
            eCurveFit,
            /// <summary>
            /// Data Set  dependent type
            /// </summary>
            eCurveFitDependent,
            /// <summary>
            /// Qualifiers for data set
            /// </summary>
            eCurveFitQualifier,
            /// <summary>
            /// Response function type
            /// </summary>
            eResponseFunction,
            /// <summary>
            /// Response function dependent type
            /// </summary>
            eResponseFuntionDependent,
            /// <summary>
            /// Response function variable type
            /// </summary>
            eVariable,
            /// <summary>
            /// Qualifier
            /// </summary>
            eQualifier,
            /// <summary>
            /// This is used for Scaling in DS Source Data
            /// </summary>
            eScale,
            /// <summary>
            /// This is used for Offset in DS Source Data
            /// </summary>
            eOffset,
            /// <summary>
            /// This is used for Data Sets for dependetns
            /// </summary>
            eDataSet,
            /// <summary>
            /// Inserted here to show that all values coming in from this selection type are for quantities dumped in
            /// </summary>
            eQuantity,
            /// <summary>
            /// This is used for EM tables because of a hack for quantities.
            /// </summary>
            eFieldVariable,
            /// <summary>
            /// To handle options data cells for field variables like symmetric tensors, kinematic etc.,
            /// </summary>
            eOptionsVariable
        }

        /// <summary>
        /// This constructor handles Property Data or Hidden Properties.
        /// </summary>
        /// <param name="readContext"></param>
        /// <param name="propertyDataReference">This is the Engineering Data IMaterialProperty</param>
        /// <param name="propertyDataDataReference">This is the Engineering Data IMaterialPropertyData</param>
        /// <param name="qualifierColl">The IQualifierColl is needed to retrieve the child qualifiers and it's qualification string.</param>
        /// <param name="selectionType">This will define that which boxes may appear.</param>
        public SelectionTag(IProtectedContext readContext,
                            Melmedex.Core.DataModel.DataReference propertyDataReference,
                            Melmedex.Core.DataModel.DataReference propertyDataDataReference, IQualifierColl qualifierColl,
                            ESelectionType selectionType)
        {
            // Source keys are looked up before taking ClassLock, so the graphing query never runs
            // while the lock is held. The true flag is passed to every lookup in this class.
            List<SourceKey> sourceKeys = GraphingManager.Instance.GetSourceKeysForSourceData(readContext, propertyDataDataReference, true);

            // If an empty list is found in the temporary data store, ensure that you don't have a property data readily defined.
            if (sourceKeys.Count == 0 && propertyDataReference != null)
            {
                IMaterialProperty materialProperty = readContext.Project.TryBind<IMaterialProperty>(propertyDataReference);

                if (materialProperty != null)
                {
                    foreach (IMaterialPropertyData materialPropertyData in materialProperty.MaterialPropertyDatas)
                    {
                        // If this test gets passed, the property is simply defined - it has no references to other data objects.
                        if (materialPropertyData.PrimaryIndependent != null && materialPropertyData.Independents.Count == 0 && materialPropertyData.Dependents.Count == 0)
                        {
                            sourceKeys = GraphingManager.Instance.GetSourceKeysForSourceData(readContext, propertyDataReference, true);
                            break;
                        }
                    }
                }
            }

            // ClassLock is static, so construction of any tag excludes every other tag's reads and
            // writes until the assignments below are done.
            lock (ClassLock)
            {
                PropertyDataReference = propertyDataReference;
                PropertyDataDataReference = propertyDataDataReference;
                // With no qualifier collection, or no "Definition" or "Behavior" qualifier, both
                // strings become empty rather than null. Equals and GetHashCode then treat them as
                // ordinary values.
                IQualifier definitionMethod = qualifierColl != null ? qualifierColl.GetByName("Definition") : null;
                DefinitionMethod = definitionMethod != null ? definitionMethod.Qualification : string.Empty;
                IQualifier behavior = qualifierColl != null ? qualifierColl.GetByName("Behavior") : null;
                Behavior = behavior != null ? behavior.Qualification : string.Empty;
                QualifierColl = qualifierColl;
                SelectionType = selectionType;
                // Only the first key is kept. With no keys SourceKey stays null.
                if (sourceKeys.Count > 0)
                {
                    _sourceKey = sourceKeys[0];
                }
            }
        }

        /// <summary>
        /// This consructor handles data sets.
        /// </summary>
        /// <param name="readContext"></param>
        /// <param name="selectionTag"></param>
        /// <param name="curveFitRegistry">This is the registry which contains a lot of information.</param>
        public SelectionTag(IProtectedContext readContext, SelectionTag selectionTag, CurveFitRegistry curveFitRegistry)
        {
            // Unlike the other constructors, this one looks up keys for the curve fit's data, not
            // for the property data. A null curveFitRegistry fails here, before any field is set.
            List<SourceKey> sourceKeys = GraphingManager.Instance.GetSourceKeysForSourceData(readContext, curveFitRegistry.CurveFittedDataReference, true);

            lock (ClassLock)
            {
                PropertyDataReference = selectionTag.PropertyDataReference;
                PropertyDataDataReference = selectionTag.PropertyDataDataReference;
                VariableDataReference = selectionTag.VariableDataReference;
                QualifierName = selectionTag.QualifierName;
                DefinitionMethod = selectionTag.DefinitionMethod;
                DataSetIndex = selectionTag.DataSetIndex;
                // Behavior and QualifierColl are not copied, so they stay null for a data set tag.
                // SelectionType is forced to eCurveFit whatever the source tag held.
                SelectionType = ESelectionType.eCurveFit;
                CurveFitRegistry = curveFitRegistry;

                if (sourceKeys.Count > 0)
                {
                    _sourceKey = sourceKeys[0];
                }
            }
        }

        /// <summary>
        /// This consructor handles Variables, Scales, Offsets and Options
        /// </summary>
        /// <param name="readContext"></param>
        /// <param name="selectionTag"></param>
        /// <param name="variableDataReference"></param>
        /// <param name="selectionType">ESelectionType.eVariable, eScale, eOffset, eFieldVariable or eOptionsVariable.</param>
        public SelectionTag(IProtectedContext readContext, SelectionTag selectionTag,
                            Melmedex.Core.DataModel.DataReference variableDataReference, ESelectionType selectionType)
        {
            // Keys come from the parent's property data. The variable is matched against them
            // below.
            List<SourceKey> sourceKeys = GraphingManager.Instance.GetSourceKeysForSourceData(readContext, selectionTag.PropertyDataDataReference, true);

            lock (ClassLock)
            {
                // If it's a variable, there must be a source key for it.
                switch (selectionType)
                {
                    case ESelectionType.eFieldVariable:
                        break;
                    case ESelectionType.eVariable:
                        break;
                    case ESelectionType.eScale:
                        break;
                    case ESelectionType.eOffset:
                        break;
                    case ESelectionType.eOptionsVariable:
                        break;
                    default:
                        throw new ArgumentException();
                }

                SelectionType = selectionType;
                PropertyDataReference = selectionTag.PropertyDataReference;
                PropertyDataDataReference = selectionTag.PropertyDataDataReference;
                VariableDataReference = variableDataReference;
                DefinitionMethod = selectionTag.DefinitionMethod;
                DataSetIndex = selectionTag.DataSetIndex;
                QualifierName = selectionTag.QualifierName;
                CurveFitRegistry = selectionTag.CurveFitRegistry;

                // Bug 317534.Sometimes the Source key not properly set especially when the X axis variable for DS is from another side of the relation.
                foreach (var variableReference in sourceKeys)
                {
                    if (variableReference.DependentVariable == variableDataReference)
                    { 
                       _sourceKey = variableReference;
                       break;
                    }
                                      
                }

                //if there is no source key with same dependent variable then set the source key with null dependent variable
                // This is required for setting the domain for DS and Response Fn dependeny.
                if (_sourceKey == null)
                {
                    foreach (var variableReference in sourceKeys)
                    {
                        if (variableReference.DependentVariable == null)
                        {
                            _sourceKey = variableReference;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This is used for qualifier types
        /// </summary>
        /// <param name="selectionTag"></param>
        /// <param name="qualifierName"></param>
        public SelectionTag(SelectionTag selectionTag, string qualifierName)
        {
            // A qualifier tag copies the parent's SourceKey as it stands, rather than looking one
            // up again. No read context is needed here.
            lock (ClassLock)
            {
                SelectionType = ESelectionType.eQualifier;
                PropertyDataReference = selectionTag.PropertyDataReference;
                PropertyDataDataReference = selectionTag.PropertyDataDataReference;
                VariableDataReference = selectionTag.VariableDataReference;
                DefinitionMethod = selectionTag.DefinitionMethod;
                DataSetIndex = selectionTag.DataSetIndex;
                CurveFitRegistry = selectionTag.CurveFitRegistry;
                SourceKey = selectionTag.SourceKey;
                QualifierName = qualifierName;
            }
        }

        #region Data Members

        /// <summary>
        /// This is the Engineering Data IMaterialProperty
        /// </summary>
        public Melmedex.Core.DataModel.DataReference PropertyDataReference
        {
            get { lock (ClassLock) { return _propertyDataReference; } }
            set { lock (ClassLock) { _propertyDataReference = value; } }
        }

        /// <summary>
        /// This is the Engineering Data IMaterialPropertyData
        /// </summary>
        public Melmedex.Core.DataModel.DataReference PropertyDataDataReference
        {
            get { lock (ClassLock) { return _propertyDataDataReference; } }
            set { lock (ClassLock) { _propertyDataDataReference = value; } }
        }

        /// <summary>
        /// This is the Engineering Data IVariant
        /// </summary>
        public Melmedex.Core.DataModel.DataReference VariableDataReference
        {
            get { lock (ClassLock) { return _variableDataReference; } }
            set { lock (ClassLock) { _variableDataReference = value; } }
        }

        /// <summary>
        /// This is the definition method, which is a string based qualification on the independent and dependent qualifier.
        /// </summary>
        public string DefinitionMethod
        {
            get { lock (ClassLock) { return _definitionMethod; } }
            set { lock (ClassLock) { _definitionMethod = value; } }
        }

        /// <summary>
        /// This is used for primarily properties.  If Linear, this will show the behaviors within the property data object.  If Tabular or Thermal Conductivity, 
        /// this will be used inside the associated coordinates.
        /// </summary>
        public string Behavior
        {
            get { lock (ClassLock) { return _behavior; } }
            set { lock (ClassLock) { _behavior = value; } }
        }

        /// <summary>
        /// This is the qualifier collection for the slection type
        /// </summary>
        public IQualifierColl QualifierColl
        {
            get { lock (ClassLock) { return _qualifierColl; } }
            set { lock (ClassLock) { _qualifierColl = value; } }
        }

        /// <summary>
        /// Name of the qualifier in case it's a qualifier.
        /// </summary>
        public string QualifierName
        {
            get { lock (ClassLock) { return _qualifierName; } }
            set { lock (ClassLock) { _qualifierName = value; } }
        }

        /// <summary>
        /// This is used to define the selection type.
        /// </summary>
        public ESelectionType SelectionType
        {
            get { lock (ClassLock) { return _selectionType; } }
            set { lock (ClassLock) { _selectionType = value; } }
        }

        /// <summary>
        /// This is the data set.
        /// </summary>
        public CurveFitRegistry CurveFitRegistry
        {
            get { lock (ClassLock) { return _curveFitRegistry; } }
            set { lock (ClassLock) { _curveFitRegistry = value; } }
        }

        /// <summary>
        /// This is the named source key.  A source key has the definition of a dependent property data and an associated independent set of variables.
        /// </summary>
        public SourceKey SourceKey
        {
            get { lock (ClassLock) { return _sourceKey; } }
            set { lock (ClassLock) { _sourceKey = value; } }
        }

        /// <summary>
        /// This represents the response function data.
        /// </summary>
        public Melmedex.Core.DataModel.DataReference ResponseFunction
        {
            get { lock (ClassLock) { return _responseFunctionDataReference; } }
            set { lock (ClassLock) { _responseFunctionDataReference = value; } }
        }

        /// <summary>
        /// Index values for Properties
        /// </summary>
        public int DefinitionIndex
        {
            get { lock (ClassLock) { return _definitionIndex; } }
            set { lock (ClassLock) { _definitionIndex = value; } }
        }

        /// <summary>
        /// The index values For Data Sets
        /// </summary>
        public int DataSetIndex
        {
            get { lock (ClassLock) { return _dataSetIndex; } }
            set { lock (ClassLock) { _dataSetIndex = value; } }
        }
        #endregion
        #region Equals and Hash
        /// <summary>
        /// Compares two objects
        /// </summary>
        /// <param name="obj">Object to compare with</param>
        /// <returns>True of false if Equal or not</returns>
        public override bool Equals(object obj)
        {
            // Equality covers every field that GetHashCode combines. CurveFitRegistry,
            // QualifierColl and ResponseFunction are not compared.
            if (obj == null || !(obj is SelectionTag))
            {
                return false;
            }
            var other = obj as SelectionTag;

            // Strings are compared by value. DataReference members are compared with the ==
            // operator of that type.
            if (other.Behavior != Behavior)
            {
                return false;
            }
            if (other.DataSetIndex != DataSetIndex)
            {
                return false;
            }
            if (other.DefinitionIndex != DefinitionIndex)
            {
                return false;
            }
            if (other.DefinitionMethod != DefinitionMethod)
            {
                return false;
            }
            if (other.PropertyDataDataReference != PropertyDataDataReference)
            {
                return false;
            }
            if (other.PropertyDataReference != PropertyDataReference)
            {
                return false;
            }
            if (other.QualifierName != QualifierName)
            {
                return false;
            }
            if (other.SelectionType != SelectionType)
            {
                return false;
            }
            // The source key is checked only when the other tag has one. A.Equals(B) can therefore
            // be true while B.Equals(A) is false: for example, A holds a key and B has none.
            if (other.SourceKey != null && !other.SourceKey.Equals(SourceKey))
            {
                return false;
            }
            if (other.VariableDataReference != VariableDataReference)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compute the hash code for the selection tag.
        /// </summary>
        /// <returns>Hash Code</returns>
        public override int GetHashCode()
        {
            // A null SourceKey hashes as the empty string. Otherwise its ToString() text is used,
            // so equal keys must produce equal text for hashing to agree with Equals.
            string sourceKeyStr = string.Empty;
            if (SourceKey != null)
            {
                sourceKeyStr = SourceKey.ToString();
            }

            return Melmedex.Utilities.CombineHashCodes.Combine(
                Behavior,
                DataSetIndex,
                DefinitionIndex,
                DefinitionMethod,
                PropertyDataDataReference,
                PropertyDataReference,
                QualifierName,
                SelectionType,
                sourceKeyStr,
                VariableDataReference);
        }
        #endregion

        #region Lock Object
        /// <summary>
        /// Lock object to protect data member setting
        /// </summary>
        public static readonly object ClassLock = new object();
        #endregion
    }
}
