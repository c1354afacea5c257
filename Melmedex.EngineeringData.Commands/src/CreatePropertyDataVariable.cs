using System;
using System.Collections.Generic;
using System.Globalization;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.EngineeringData.Core;
using static Melmedex.EngineeringData.Core.Util;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Commands
{
    using TabularData = Melviren.TabularData;

    /// <summary>
    /// <para>Include an additional variable in the property data for a material property.</para>
    /// </summary>
    /// <example>
    ///    <code>
    ///         material1 = engineeringData1.GetMaterial(Name="Structural Steel")
    ///         matlProp1 = material1.CreateProperty(
    ///             Name="Custom Model",
    ///             Qualifiers={"UserMat": "USER"},
    ///             CustomData={})
    ///         matlPropData1 = matlProp2.CreatePropertyData(
    ///             Name="Model State Variables",
    ///             Qualifiers={"UserMat": "STATE"},
    ///             CustomData={})
    ///         PropertyDataVariable1 = matlPropData1.CreateVariable(
    ///             Name="User Variable",
    ///             Qualifiers={"Display": "True", "UserMat Constant": "1"},
    ///             CustomData={"Quantity Type": "Dimensionless", "Data": "0", "Independent": "False"})
    ///    </code>
    /// </example>
    [Command]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialPropertyData", "CreateVariable")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "MaterialPropertyData", "CreateVariable")]
    public partial class CreatePropertyDataVariable : ICommand
    {
        /// <summary>
        /// <para>The PropertyData, in which, the new variable data will be added.</para>
        /// </summary>
        [Parameter]
        public DataReference PropertyData;

        /// <summary>
        /// <para>The new variable data name.</para>
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// <para>The optional dictionary of custom data. A non-null dictionary designates the material property as custom
        /// and not located in the Engineering Data Metadata. </para>
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public Dictionary<string, string> CustomData;

        /// <summary>
        /// <para>The optional dictionary of a qualifier name and it's corresponding value.</para>
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public Dictionary<string, string> Qualifiers;

        /// <summary>
        /// <para>The new variable data that was created.</para>
        /// </summary>
        [Parameter(IsReturnValue = true, IsOptional = true, ReturnValueVariableName = "PropertyDataVariable")]
        public Output<DataReference> PropertyDataVariable;

        public void Execute(IFullContext context)
        {
            // Before the addin is initialized the command does nothing, and PropertyDataVariable
            // stays unset.
            if (
                !Addin.hasInitialized)
            {
                return;
            }

            if (PropertyData == null)
            {
                throw new ArgumentNullException();
            }

            if (
                string.IsNullOrEmpty(Name))
            {
                throw new ArgumentNullException();
            }
            using (LockingHelper.ContainerWriteLockAndGC(context, PropertyData.Container))
            {
                                // The reference must bind to material property data; otherwise the
                                // command stops before any qualifier or variable is built.
                                if (Util.TryBind<IMaterialPropertyData>(
                        context, PropertyData) == null)
                {
                    throw new ArgumentException(Locale.InvalidPropertyDataVariable);
                }

                // create qualifier collection out of dictionary.
                IQualifierColl qualifierColl = QualifierCollHelper.CreateQualifierColl(Qualifiers, false);

                IDataVariable masterVariable;
                // If custom data is specified, create the variable from the custom data, otherwise find it in the metadata
                if (CustomData != null)
                {
                    masterVariable = CreateVariable(context);
                    // Custom variables take the given qualifiers as they stand, which may be null
                    // when none were passed.
                    masterVariable.QualifierColl = qualifierColl;
                }
                else
                {
                    // A null result is passed on unchanged; the creation step reads MaxOccurrences
                    // from it and fails there.
                    masterVariable = Util.GetVariable(Addin.masterMaterial, PropertyData, Name, qualifierColl);
                }

                // If qualifier coll wasn't specified but the variable was found, use the qualifiers on the variable
                if (masterVariable != null && qualifierColl == null)
                {
                    // With no qualifiers given, the found variable's own qualifiers are reused so
                    // they are copied onto the new variable.
                    qualifierColl = masterVariable.QualifierColl as QualifierCollClass;
                }
                
                DataReference drNewPropData = DoCreatePropertyDataVariable(context, PropertyData, masterVariable, qualifierColl);

                if (PropertyDataVariable != null)
                {
                    PropertyDataVariable.Set(drNewPropData);
                }
            }
        }

        private IDataVariable CreateVariable(IProtectedContext context)
        {
            string independent;
            if (!CustomData.TryGetValue("Independent", out independent))
            {
                independent = "False";
            }

            // A "Field Variable" qualifier key, whatever its value, makes the custom variable a
            // FieldVariableClass; later steps switch on that type and on the qualifier.
            IMaterialVariable masterVariable = Qualifiers != null && Qualifiers.ContainsKey("Field Variable") ? (IMaterialVariable) new FieldVariableClass() : new MaterialVariableClass();
            ((MaterialVariableClass)masterVariable).Dependent = independent == "False";
            masterVariable.TypeName = Name;
            masterVariable.InitialOccurrences = 1;
            masterVariable.MinEntries = 1;

            string quantityType;
            if (!CustomData.TryGetValue("Quantity Type", out quantityType))
            {
                quantityType = string.Empty;
            }

            string units = null;
            if (!CustomData.TryGetValue("Units", out units))
            {
                // For backward compatibility, we need to check for Temperature and set type accordingly since the
                // demo script species just an "Independent" K temperature in the custom data
                if (Name == "Temperature")
                {
                    quantityType = "Temperature";
                }

                // Units come from the user's unit system only for a recognised quantity type;
                // otherwise they end up as the empty string below.
                if (!string.IsNullOrEmpty(quantityType) && UnitsManagerWrapper.IsValidQuantityName(quantityType))
                {
                    units = UnitsManagerWrapper.GetUserUnitForQuantity(quantityType);
                }
            }
            units = units ?? string.Empty;
            masterVariable.DefaultUnits = units;

            // "Dimensionless" is never written as a quantity type, so such variables keep whatever
            // quantity type the new variable class starts with.
            if (quantityType != "Dimensionless")
            {
                ((Variable)masterVariable).QuantityType = quantityType;
            }

            string dataValue;
            if (!CustomData.TryGetValue("Data", out dataValue))
            {
                dataValue = string.Empty;
            }
            
            double dataDouble;
            // An empty or unparsable "Data" entry leaves the variable with no datum; the row
            // padding later fills it up to the table's row count.
            if (double.TryParse(dataValue,NumberStyles.Any, CultureInfo.CurrentCulture, out dataDouble))
            {
                // The datum is stored in DefaultUnits, so units must be settled before this line;
                // an empty units string stores the value unitless.
                masterVariable.AddDatum().SetValue(dataDouble, masterVariable.DefaultUnits);
            }

            string lowerLimit;
            if (!CustomData.TryGetValue("Lower Limit", out lowerLimit))
            {
                lowerLimit = string.Empty;
            }

            string upperLimit;
            // Both limits are parsed with the current culture, the same as the data value.
            if (!string.IsNullOrEmpty(lowerLimit) && double.TryParse(lowerLimit, NumberStyles.Any, CultureInfo.CurrentCulture, out dataDouble))
            {
                IDatum lowerBound = new DatumClass(dataDouble, masterVariable.DefaultUnits);
                masterVariable.LowerBound = lowerBound;
            }

            if (!CustomData.TryGetValue("Upper Limit", out upperLimit))
            {
                upperLimit = string.Empty;
            }

            if (!string.IsNullOrEmpty(upperLimit) && double.TryParse(upperLimit, NumberStyles.Any, CultureInfo.CurrentCulture, out dataDouble))
            {
                IDatum upperBound = new DatumClass(dataDouble, masterVariable.DefaultUnits);
                masterVariable.UpperBound = upperBound;
            }

            return masterVariable;
        }

        /// <summary>
        /// Counts the variables of the table that share the master variable's base name and have equal
        /// qualifiers, and gives the first free name for one more (the base name, then "name 2", "name 3", ...).
        /// </summary>
        internal static int GetUniqueName(IVariableTable variableTable, IDataVariable masterVariable, IQualifierColl qualifierColl, out string uniqueName)
        {
            string dummyAppend;
            string baseName = Melmedex.EngineeringData.Core.Util.GetTrimmedString(masterVariable.TypeName, " #", out dummyAppend);
            int count = 0;
            foreach (IDataVariable existing in variableTable.Variables)
            {
                if (Melmedex.EngineeringData.Core.Util.GetTrimmedString(existing.TypeName, " #", out dummyAppend) == baseName
                    && ((QualifierCollClass)QualifierCollHelper.CreateQualifierColl(existing.QualifierColl)).EqualsWithoutOptions(qualifierColl, true))
                {
                    count++;
                }
            }
            uniqueName = baseName;
            for (int n = 2; variableTable.GetVariableByType(uniqueName) != null; n++)
            {
                uniqueName = baseName + " " + n;
            }
            return count;
        }

        internal static DataReference DoCreatePropertyDataVariable(
            IFullContext context,
            DataReference drParentPropertyData,
            IDataVariable masterVariable,
            IQualifierColl qualifierColl = null)
        {
            MaterialPropertyDataDataObject mpdDO =
                Util.TryBind<MaterialPropertyDataDataObject>(
                    context, drParentPropertyData);
            IVariableTable variableTable = (IVariableTable)mpdDO.AdaptedObject;

            int maxLimit = masterVariable.MaxOccurrences;
            // Use a unique name for including more variables than necessary
            string newPropDataName;
            int existingVarCount = GetUniqueName(variableTable, masterVariable, qualifierColl, out newPropDataName);
            // The count comes back before anything is built, so a variable already at
            // MaxOccurrences is rejected without touching the table.
            if (existingVarCount >= maxLimit)
            {
                throw new IndexOutOfRangeException(
                    Locale.PropertyDataMaxOccurrencesReached(masterVariable.TypeName, existingVarCount));
            }

            DataReference drNewPropData = null;
            using (((EDBaseClass)variableTable).BeginBatchUpdate())
            {
                IDataVariable materialVariable =
                    masterVariable.GetQualifierByName("Field Variable") == null
                        ? (IDataVariable)new MaterialVariableClass(masterVariable)
                        : new FieldVariableClass(masterVariable);

                // legacy, 12.1 formats may have a problem here.
                if (materialVariable.DatumColl.Count < variableTable.RowsCount)
                {
                    int toAdd = variableTable.RowsCount - materialVariable.DatumColl.Count;
                    for (int i = 0; i < toAdd; i++)
                    {
                        materialVariable.AddDatum();
                    }
                }

                IDataVariable newVars;
                if (materialVariable is FieldVariableClass)
                {
                    // Field variables are copied once more and added whole to the table, so they
                    // do not get the unique name computed above.
                    FieldVariableClass field = new FieldVariableClass(materialVariable);

                    // bug2992109 fix: Ensure that the dependent variable units are correct
                    // when the field is cloned from another material.
                    // if the quantity type is valid, we can do this. otherwise skip it.
                    if (UnitsManagerWrapper.IsValidQuantityName(field.QuantityType))
                    {
                        field.DefaultUnits = UnitsManagerWrapper.GetUserUnitForQuantity(field.QuantityType);
                        field.FieldUnit = field.DefaultUnits;
                        field.DefaultData = field.DefaultData.GetConvertedDatum(field.DefaultUnits, field.QuantityType);
                        field.Unit = field.DefaultUnits;
                    }

                    newVars = field;
                    variableTable.AddVariable(newVars, false);
                }
                else
                {
                    newVars = ((VariableColl)variableTable.Variables).AddNew(
                        newPropDataName, materialVariable.Dependent, materialVariable.QuantityType);
                    newVars.Clone(materialVariable);
                    // Clone sets an occurrence suffix on TypeName; resetting it keeps the name
                    // chosen by GetUniqueName.
                    newVars.TypeName = newPropDataName; // don't add an occurrence suffix even though clone did.
                }
                
                // Given qualifiers overwrite matching ones on the new variable by name and add the
                // ones it lacks; qualifiers it already has are kept.
                if (qualifierColl != null)
                {
                    TabularData.IQualifierIter qualIter = qualifierColl.Iterator;
                    while (qualIter.MoveNext())
                    {
                        string name = qualIter.Current.Name;
                        string qualification = qualIter.Current.Qualification;
                        TabularData.IQualifier qual = newVars.QualifierColl.GetByName(name);
                        if (qual == null)
                        {
                            qual = newVars.QualifierColl.AddNew();
                            ((QualifierClass)qual).Name = name;
                        }
                        ((QualifierClass)qual).Qualification = qualification;
                    }
                }

                //in 12.1 EDU there will be some qualifiers with qual type "int"
                //replace with "1" for consistency
                TabularData.IQualifierIter qiter = newVars.QualifierColl.Iterator;
                // A qualification of exactly "int" is rewritten to "1" so all variables carry the
                // same value.
                while (qiter.MoveNext())
                {
                    if (qiter.Current.Qualification == "int")
                    {
                        ((QualifierClass)qiter.Current).Qualification = "1";
                    }
                }

                DataObjectContainer container = Util.GetEDContainer(
                    context.Project, drParentPropertyData.Container, false);
                VariableDataObject varDO = null;
                // Only material variables can be wrapped as data objects; any other master
                // variable type throws inside the batch update.
                if (masterVariable is IMaterialVariable)
                {
                    varDO = new MaterialVariableDataObject(newVars as IMaterialVariable, container);
                }
                else
                {
                    throw (new Exception("Unknown object type called for variable creation"));
                }
                drNewPropData = varDO.GetDataReference();
                Melmedex.EngineeringData.DataModel.Addin.AddParentRelation(drNewPropData, drParentPropertyData);
            }
            // Property values are refreshed after the batch update closes, so they reflect the
            // added column.
            mpdDO.RefreshPropertyValues();
            return drNewPropData;
        }
    }
}
