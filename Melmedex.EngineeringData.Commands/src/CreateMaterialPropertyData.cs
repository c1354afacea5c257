using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.UtilsHelper;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Commands
{
	/// <summary>
	/// <para>Include an additional property data for a material property.  Some properties may have more than one property data to describe the material property.</para>
	/// <para>The preferred method of adding a material property data is to use CreateMaterialProperty.</para>
	/// </summary>
	/// <example>
	/// <para>The following example creates the material property data Orthotropic Secant Coefficient of Thermal Expansion on
	/// the material property Coefficient of Thermal Expansion.  This example assumes the material Structural Steel has been obtained from the General Materials library.</para>
	/// <para>Get the material property we are going to create a new material property data on.</para>
	/// <code>
	/// thermExpansionMatProp = structuralSteel.GetMaterialProperty(Name="Coefficient of Thermal Expansion")
	/// </code>
	/// <para>Create the new material property data.</para>
	/// <code>
	/// orthoSecantThermExpansionMatPropData = thermExpansionMatProp.CreatePropertyData(
	///     Name="Coefficient of Thermal Expansion",
	///     Definition="Secant",
	///     Behavior="Orthotropic")
	/// </code>
	/// </example>
	[Command("CreateMaterialPropertyData", Exposure = ExposureLevel.Layout)]
	[DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialProperty", "CreatePropertyData")]
	[DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "MaterialProperty", "CreatePropertyData")]
	public class CreateMaterialPropertyData : ICommand, IUndoRedo
	{
		/// <summary>
		/// <para>The material property, in which, the new material property data will be added.</para>
		/// </summary>
		[Parameter]
		public DataReference MaterialProperty;
		/// <summary>
		/// <para>The new material property data name.</para>
		/// </summary>
		[Parameter]
		public string Name;
		/// <summary>
		/// <para>A string to identify how the new material property data will be defined.</para> 
		/// <para>Some material properties are defined in different ways, e.g., Thermal Expansion can be defined as 
		/// Secant Coefficient of Thermal Expansion and Instantaneous Coefficient of Thermal Expansion.</para>
		/// <para><see cref="Engineering Data :: 0 //  // Material Data // Material Property Support for the Mechanical Application // Special Considerations">Thermal Expansion</see></para>
		/// </summary>
		[Parameter(IsOptional = true, Default = null)]
		public string Definition;
		/// <summary>
		/// <para>A string to identify how the new material property data will behave.</para>
		/// <para>The behavior of some material properties can be specified in different ways, e.g., Elasticity can be specified 
		/// as Isotropic, Orthotropic or Anisotropic.</para>
		/// </summary>
		[Parameter(IsOptional = true, Default = null)]
		public string Behavior;
		/// <summary>
		/// <para>The optional dictionary of a qualifier name and it's corresponding value.</para>
		/// </summary>
		[Parameter(IsOptional = true, Default = null)]
		public Dictionary<string, string> Qualifiers;
		/// <summary>
		/// <para>The optional dictionary of custom data. A non-null dictionary designates the material property as custom
		/// and not located in the Engineering Data Metadata. </para>
		/// </summary>
		[Parameter(IsOptional = true, Default = null)]
		public Dictionary<string, string> CustomData;
		/// <summary>
		/// <para>The new material properly data that was created.</para>
		/// </summary>
		[Parameter(IsReturnValue = true, IsOptional = true, ReturnValueVariableName = "matlPropData", DeprecatedAlias = "CreatedPropertyData")]
		public Output<DataReference> MaterialPropertyData;

		/// <summary>
		/// Kept after Execute so that Redo can rebuild the entry from the same template.
		/// </summary>
		private IMaterialPropertyData masterPropData;
		/// <summary>
		/// The qualifiers Execute created the entry with, so that Redo uses them again.
		/// </summary>
		private IQualifierColl redoQualifierColl;
		/// <summary>
		/// The reference created by Execute. Undo deletes this entry.
		/// </summary>
		private DataReference undoPropDataRef;

		public void Execute(IFullContext context)
		{
			// Until the add-in has initialized, nothing is created and the MaterialPropertyData
			// output is left unset.
			if (!Addin.hasInitialized)
			{
				return;
			}
			//process the parameters
			if (this.MaterialProperty == null)
				throw new ArgumentNullException();

			// The container write lock covers binding, creating the entry and all the follow-up
			// suppression, chart and unit work. Undo and Redo take the same kind of lock.
			using (LockingHelper.ContainerWriteLockAndGC(context, this.MaterialProperty.Container))
			{
				IMaterialProperty parentProp = Util.TryBind<IMaterialProperty>(context, this.MaterialProperty);
				if (parentProp == null)
				{
					throw new ArgumentException(Locale.InvalidMaterialProperty);
				}
				//QualifierConsolidation ensures that MaterialProperty's QualifierColl is correct
				//In other words, if Definition and/or Behavior were not passed in, use MaterialProperty's values
				IQualifierColl qualifierColl = MaterialClass.QualifierConsolidation(null, Definition, Behavior,
							  Melmedex.EngineeringData.Core.QualifierCollHelper.CreateQualifierColl(Qualifiers, true));				
				// Any non-null CustomData, even an empty dictionary, builds the template here
				// instead of looking it up in the master material. It also fixes MinOccurrences at
				// 1.
				if (CustomData != null)
				{
					//Create a ghost source PropertyData element which will serve as the basis for the new PropertyData object
					masterPropData = new MaterialPropertyDataClass
					{
						TypeName = Name,
						Behavior = Behavior,
						DefinitionMethod = Definition,
						QualifierColl = qualifierColl,
						MinOccurrences = 1,
					};
				}
				else
				{
					//Ensure that the PropertyData to add comes from the Engineering Data Master
					masterPropData = Util.GetPropertyData(Addin.masterMaterial, this.MaterialProperty.BaseName, Name, qualifierColl);
				}
				// When no qualifiers were resolved, the template's own qualifiers are used for
				// naming and for copying.
				if (masterPropData != null && qualifierColl == null)
				{
					qualifierColl = masterPropData.QualifierColl as QualifierCollClass;
				}
				redoQualifierColl = qualifierColl;
				undoPropDataRef = DoCreateMaterialPropertyData(context, this.MaterialProperty, (IVariableTable)masterPropData, qualifierColl);
				if (MaterialPropertyData != null)
					MaterialPropertyData.Set(undoPropDataRef);
			}
		}
		/// <summary>
		/// Puts the name for the new entry in uniqueName. Returns how many existing siblings share
		/// its base name and have equal qualifiers. The caller compares that count against
		/// MaxOccurrences.
		/// </summary>
		internal static int GetUniqueName(IMaterialProperty parentProperty, IVariableTable srcVariableTable, IQualifierColl qualifierColl, out string uniqueName)
		{
			// Copy the base of the name over first and then validate that than name doesn't exist in the property collection
			// create uniqueness
			string append = srcVariableTable.AppendFormat;
			string dummyFirstAppend;
			// Removes the append suffix, so numbered siblings count against the same base name as
			// the template.
			string typeNameNumber = Melmedex.EngineeringData.Core.Util.GetTrimmedString(srcVariableTable.TypeName, append, out dummyFirstAppend);
			uniqueName = typeNameNumber;
			int previousVariableCount = 0;
			foreach (IVariableTable existingProp in parentProperty.MaterialPropertyDatas)
			{
				if (Melmedex.EngineeringData.Core.Util.GetTrimmedString(existingProp.TypeName, append, out dummyFirstAppend) == typeNameNumber)
				{
					//Check if the qualifier values match. If so, increment the previousVariableCount variable
					QualifierCollClass srcQualColl = existingProp.QualifierColl as QualifierCollClass;
					// Siblings with the same base name but different qualifiers are not counted.
					if (srcQualColl.EqualsWithoutOptions(qualifierColl, true))
					{
						previousVariableCount++;
					}
				}
			}
			// A MultiColumnTab should always have a valid AppendFormat
			if (srcVariableTable.MaxOccurrences > 1 && !String.IsNullOrEmpty(append))
			{
				bool resetCount = false;
				string appendFormat = Melmedex.EngineeringData.Core.Util.GetAppendFormat(append, ref resetCount);
				// This loop has no upper bound. It stops at the first candidate that has no
				// sibling with this name and these qualifiers.
				for (int count = 1; true; count++)
				{
					// When resetCount is set, the bare base name is tried first and numbering
					// starts at 2. Otherwise the first candidate is already numbered 1.
					if (count > 1 || !resetCount)
						uniqueName = String.Format(typeNameNumber + appendFormat, count);

					if ((parentProperty.MaterialPropertyDatas as MaterialPropertyDataCollClass)
						.GetByQualifier(uniqueName, qualifierColl, false, true) == null)
						break;
				}
			}
			else
			{
				// A single-occurrence template can be added only when no matching sibling exists.
				// A second match throws.
				if (previousVariableCount == 0)
					return previousVariableCount;
				throw new System.Exception("A unique name cannot be gotten for PropertyData: " + srcVariableTable.Name);
			}
			return previousVariableCount;
		}

		// Internal method called from the old CreateMaterialProperty and new CreateMaterialPropertyData. 
		// The masterPropData object will always be non-null.
		// The qualifierColl can be null if the Definition or Behavior are not specified
		internal static DataReference DoCreateMaterialPropertyData(IFullContext context, IVariableTable masterPropData, DataReference drParentProperty)
		{
			return DoCreateMaterialPropertyData(context, drParentProperty, masterPropData, masterPropData.QualifierColl as QualifierCollClass);
		}

		// Internal method called from the old CreateMaterialProperty and new CreateMaterialPropertyData 
		// The masterPropData object will always be non-null.
		// The qualifierColl can be null if the Definition or Behavior are not specified
		internal static DataReference DoCreateMaterialPropertyData(IFullContext context, DataReference drParentProperty, IVariableTable masterPropData, IQualifierColl qualifierColl)
		{
			// Create the new property data object
			MaterialPropertyDataObject parentPropertyDo = Util.TryBind<MaterialPropertyDataObject>(context, drParentProperty);
			IMaterialProperty parentProperty = parentPropertyDo.AdaptedObject;
			// Verify that the addition of the property data would not violate max occurrences
			string errorMsg = string.Empty;
			// The first limit check uses the property-data rules. The second check below uses the
			// count of siblings that match by name and qualifiers.
			if (PropertyDataRules.PropertyDataMaxOccurrencesReached(parentProperty, masterPropData.TypeName, qualifierColl, out errorMsg))
				throw new System.IndexOutOfRangeException(errorMsg);

			IMaterialPropertyDataColl propDataColl = parentProperty.MaterialPropertyDatas;
			string typeName;
			int count = GetUniqueName(parentProperty, masterPropData, qualifierColl, out typeName);
			// For example, with MaxOccurrences 3 and three matching siblings, count is 3 and the
			// add is refused.
			if (count >= masterPropData.MaxOccurrences)
			{
				throw new System.IndexOutOfRangeException(Locale.PropertyDataMaxOccurrencesReached(
					masterPropData.TypeName, count));
			}

			VariableTableDataObject propDataDo = null;
			DataReference propDataRef = null;
			IVariableTable newPropertyData;
			// All changes to the new entry and the parent are grouped into one batch update on the
			// parent.
			using ((parentProperty as EDBaseClass).BeginBatchUpdate())
			{
				// Set it's values then check to insure the values are valid for it's parent.
				newPropertyData = propDataColl.AddNew();
				// Clone also copies the template's TypeName, so the unique name has to be set
				// after it.
				newPropertyData.Clone(masterPropData);
				newPropertyData.TypeName = typeName;
				// The parent relation is read before the cloned variables are removed.
				DataReference parentRelation = Melmedex.EngineeringData.DataModel.Addin.GetParentRelation(drParentProperty);
				//Non Linear Bypass: Dependent Data
				FieldVariableHelper.SyncPropertyData(newPropertyData, parentRelation);
				// Non-Linear Bypass: Remove all Variables
				Utility.RemoveVariables(newPropertyData);

				// Set the style of the new property data equal to the definition style and behavior of the parent property.
				// If the definition style or behavior of the parent property isn't equal to the master then indicate that the 
				// user wants unsuppressed.
				if (parentProperty.DefinitionMethod != masterPropData.DefinitionMethod ||
					parentProperty.Behavior != masterPropData.Behavior)
				{
					// When the template's style differs from the parent's, the parent is
					// unsuppressed so the new data shows.
					parentPropertyDo.Suppressed = false;
				}

				// Reset qualifier coll either to the passed in values or the masterPropData collection (coming in, they will both be the same)
				(parentProperty as MaterialPropertyClass).SetActiveQualifierColl(masterPropData.QualifierColl);
				// Qualifiers passed in override the cloned values. Qualifier names missing on the
				// new entry are added.
				if (qualifierColl != null)
				{
					IQualifierIter qualIter = qualifierColl.Iterator;
					while (qualIter.MoveNext())
					{
						string qualName = qualIter.Current.Name;
						string qualifierValue = qualIter.Current.Qualification;
						IQualifier newPropQual = newPropertyData.QualifierColl.GetByName(qualName);
						if (newPropQual == null)
						{
							newPropQual = newPropertyData.QualifierColl.AddNew();
							(newPropQual as QualifierClass).Name = qualName;
						}
						(newPropQual as QualifierClass).Qualification = qualifierValue;
					}
				}

				// Make sure to replace any occurrences of {temperature} in the variable's format property with {staticTemperature}
				VariableTable.ReplaceNumericFormat(newPropertyData);

				// Construct the data model object for the new property data 
				DataObjectContainer dfContainer = Util.GetEDContainer(context.Project, drParentProperty.Container, false);
				// The data object and its parent relation are created inside the batch. The later
				// chart and owner lookups go through propDataRef.
				propDataDo = new MaterialPropertyDataDataObject(newPropertyData as IMaterialPropertyData, dfContainer);
				propDataRef = propDataDo.GetDataReference();
				Melmedex.EngineeringData.DataModel.Addin.AddParentRelation(propDataRef, drParentProperty);
			}
			// Restore suppression if necessary
			if (parentPropertyDo.Suppressed && propDataDo.Definition == parentPropertyDo.Definition && propDataDo.Behavior == parentPropertyDo.Behavior)
			{
				// The new entry is suppressed like its parent only when its definition and
				// behavior match the parent's. The nested command runs with locks suspended.
				using (LockHelper.SuspendLocks(context))
					SetSuppressionInvoker.InvokeAndWait(context, propDataRef, true);
			}

			// Restore suppression for mutual exclusions
			foreach (IVariableTable existingPropData in parentProperty.MaterialPropertyDatas)
			{
				// Only entries whose style differs from the parent's active style are checked
				// here. The loop also visits the new entry, which is suppressed unless its own
				// mutual exceptions list its style.
				if (existingPropData.DefinitionMethod != parentProperty.DefinitionMethod ||
						existingPropData.Behavior != parentProperty.Behavior)
				{
					bool suppress = true;
					foreach (MaterialPropertyKey key in DependencyManager.GetMutualExceptions(newPropertyData as IMaterialPropertyData,
						string.Empty))
					{
						if (key.DefinitionMethod == existingPropData.DefinitionMethod &&
							key.Behavior == existingPropData.Behavior)
						{
							// A style listed as a mutual exception of the new entry stays as it
							// is.
							suppress = false;
							break;
						}
					}
					if (suppress)
					{
						DataReference dr = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(existingPropData);
						SetSuppression.DoSuppression(context, dr, true);
					}
				}
			}
			// Create a graph if applicable
			Addin.GraphingManager.CreateGraphableDataObject(context, propDataRef);
			DataReference parentMatlRef = Util.GetOwnerMaterial(context, propDataRef);
			GraphingManager.Instance.RegenerateChartsForDependents(context, propDataRef, parentMatlRef, null);
			// Set the var ref for new data dependent on the active qualifier value
			IsotropicElasticityHookesLaw.SetTypeSpec(context, propDataDo.GetDataReference());
			// Refresh the UI
			parentPropertyDo.RefreshPropertyValues();

			// If this is being loaded from a "Table" material property then set it and it's qualifier as False (not user defined)
			// Do this after the propDataDo.RefreshPropertyValues() so that the old values for this qualifier are written to the database
			// before being overwritten by the .rmetadata values
			IQualifier tableQualifier = newPropertyData.GetQualifierByName("Table");
			if (tableQualifier != null)
			{
				Util.SetActiveTable(context, parentProperty, newPropertyData.TypeName, tableQualifier.Qualification);
			}

			// Set up suppression and unsuppression for data dependencies (for this property)
			Util.IncludeDataDependencies(context, parentProperty as MaterialPropertyClass, newPropertyData);

			// Determine and set the units based on the parent material's and then system defaults
			foreach (IMaterialVariable variable in newPropertyData.Variables)
			{
				// Only known quantity names get the user's unit. Other variables keep the units
				// cloned from the template.
				if (Melmedex.EngineeringData.Core.Util.UnitsManagerWrapper.IsValidQuantityName(variable.QuantityType))
					variable.DefaultUnits = Melmedex.EngineeringData.Core.Util.UnitsManagerWrapper.GetUserUnitForQuantity(variable.QuantityType);
			}

			return propDataDo.GetDataReference();
		}
		public void Redo(IFullContext context)
		{
			// Redo rebuilds the entry from the stored template with the qualifiers Execute used.
			using (LockingHelper.ContainerWriteLockAndGC(context, this.MaterialProperty.Container))
				undoPropDataRef = DoCreateMaterialPropertyData(context, this.MaterialProperty, (IVariableTable)masterPropData, redoQualifierColl);
		}
		public void Undo(IFullContext context)
		{
			// The lock is taken on the created entry's container, and that entry is deleted.
			using (LockingHelper.ContainerWriteLockAndGC(context, this.undoPropDataRef.Container))
				DeleteMaterialPropertyData.DoDeletePropertyData(context, undoPropDataRef, undoPropDataRef);
		}
	}
}
