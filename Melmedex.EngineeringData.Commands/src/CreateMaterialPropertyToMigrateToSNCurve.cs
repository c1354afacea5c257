using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Create Material Property Command
    /// </summary>
    [Command("CreateMaterialPropertyToMigrateToSNCurve", Exposure = ExposureLevel.Advanced)]
    // These annotations tell ACT/WBDO how to record this command command
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Material", "CreateMaterialPropertyToMigrateToSNCurve")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "Material", "CreateMaterialPropertyToMigrateToSNCurve")]
    public class CreateMaterialPropertyToMigrateToSNCurve: ICommand
    {
        /// <summary>
        /// The material in which new material property will be added.
        /// </summary>
        [Parameter]
        public DataReference Material;

        /// <summary>
        /// The new material property name.
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// The optional string to identify the way in which new material property will be defined. 
        /// Some material properties are defined in different ways, e.g., Thermal Expansion can be defined as 
        /// Secant Coefficient of Thermal Expansion and Instantaneous Coefficient of Thermal Expansion.
        /// <see cref="Engineering Data :: 0 //  // Material Data // Material Property Support for the Mechanical Application // Special Considerations">Thermal Expansion</see>
        /// </summary>
        [Parameter(IsOptional = true, Default = "")]
        public string Definition;

        /// <summary>
        /// The optional string to identify the way in which a new material property will behave.
        /// Behavior of some material properties can be specified in different ways, e.g., Elasticity can be specified 
        /// as Isotropic, Orthotropic or Anisotropic.
        /// </summary>
        [Parameter(IsOptional = true, Default = "")]
        public string Behavior;

        /// <summary>
        /// The optional dictionary of a qualifier name and it's corresponding value.
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public Dictionary<string, string> Qualifiers;

        /// <summary>
        /// The optional dictionary of custom data. A non-null dictionary designates the material property as custom
        /// and not located in the Engineering Data Metadata. 
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public Dictionary<string, string> CustomData;

        /// <summary>
        /// Created material properly.
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true, ReturnValueVariableName = "matlProp", DeprecatedAlias = "IncludedProperty")]
        public Output<DataReference> MaterialProperty;

        // flag is to check new property or not and undo correaspondingly
        private bool isNewProperty = true;

        // undo and redo variables
        private DataReference undoPropertyRef;      /// undo property reference
        /// <summary>
        /// This holds the data variable reference returned when the field variable is created.
        /// </summary>
        private DataReference undoPropertyRef2;     /// undo property data reference
        /// <summary>
        /// This holds a copy of the property from before Execute ran; it is set only when the
        /// property already existed.
        /// </summary>
        private IMaterialProperty undoProperty;    /// undo property

        /// <summary>
        /// Implementation of Execute command
        /// </summary>
        /// <param name="context"> IFullContext context data</param>
        /// <exception cref="System.ArgumentNullException">Thrown if context or specific nodes are not found.</exception>
        /// <exception cref="System.ArgumentException">Thrown if context or specific nodes are not valid.</exception>
        public void Execute(IFullContext context)
        {
            //check license
            if (!Addin.hasInitialized)
            {
                //UI context - since IsFullyAccessibleInContext did not check the license
                return;
            }

            if (Material == null)
            {
                throw new ArgumentNullException();
            }

            if (Addin.masterMaterial == null)
            {
                throw new ArgumentNullException(Locale.NoMasterMaterial);
            }

            // The write lock on the material's container covers every read and change below, so
            // the existence check and the creation see the same state.
            using (LockingHelper.ContainerWriteLockAndGC(context, this.Material.Container))
            {
                IMaterial material = Util.TryBind<IMaterial>(context, Material);

                // throw exceptions
                if (material == null)
                {
                    // The reference may resolve to a non-material entity, in which case the bind
                    // gives null.
                    throw new ArgumentNullException();
                }

                // Check if entity is suppressed
                if (Util.IsEntitySuppressedForEditing(context, Material))
                {
                    // A suppressed material ends the command quietly, with nothing changed; no
                    // exception is raised.
                    return;
                }

                // new property or not
                isNewProperty = material.MaterialProperties.GetByType(Name) == null;

                // check existence of Material Property for undo
                if (!isNewProperty)
                {
                    // The existing property is copied before it is recreated, so Undo can restore
                    // its earlier state instead of excluding it.
                    undoProperty = new MaterialPropertyClass();
                    // create a copy of existing material property
                    undoProperty.Clone(material.MaterialProperties.GetByType(Name));
                }

                // call command to create material property
                if (Qualifiers == null)
                {
                    // Without qualifiers, the property is created from Behavior alone, with an
                    // empty definition string, and CustomData marks it as custom when it is not
                    // null.
                    undoPropertyRef = CreateMaterialProperty.DoCreateMaterialProperty(context, this.Material, this.Name, string.Empty, Behavior, CustomData);
                }
                else
                {
                    // With qualifiers, Behavior is not passed, so the qualifier dictionary alone
                    // describes the property.
                    undoPropertyRef = CreateMaterialProperty.DoCreateMaterialProperty(context, this.Material, this.Name, Qualifiers, CustomData);
                }

                // set output
                if (MaterialProperty != null)
                {
                    // The output is optional, so it is filled only when the caller asked for a
                    // return variable.
                    MaterialProperty.Set(undoPropertyRef);
                }

                // create qualifiers to look for sheetinfo of property data
                IMaterialProperty materialProperty = context.Project.TryBind<IMaterialProperty>(undoPropertyRef);
                if (materialProperty == null)
                {
                    throw new ArgumentException("MaterialProperty must be of type MaterialProperty");
                }

                // A null Qualifiers dictionary is passed through here as well, so this step runs
                // in both of the creation paths above.
                IQualifierColl qc = QualifierCollHelper.CreateQualifierColl(Qualifiers, false);
                Dictionary<string, string> dict = QualifierCollHelper.ActiveQualifierColl(MaterialClass.QualifierConsolidation(materialProperty, string.Empty, Behavior, qc).Iterator);

                // check for respective data variables to determine if the property data is created or not
                DataReference propertyDataRef = null;
                // The sheet is found with the consolidated qualifiers for the new property, so it
                // must be looked up after the property has been created, not before.
                ISheetInfo propertyData = Melviren.TabularData.Utils.GetSheetByQualifiers(materialProperty, Name, dict);
                if (propertyData != null)
                {
                    propertyDataRef = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(propertyData as IVariableTable);
                }

                // Both a missing sheet and a sheet that yields no data reference end here, after
                // the property has already been created or replaced.
                if (propertyDataRef == null)
                {
                    throw new Exception(Locale.MaterialPropertyDataNotFound(Name));
                }

                // Only the "Mean Stress" definition gets units of Pa and a default of 0; any other
                // definition gets no units and a default of -1.
                string units = (Definition == "Mean Stress") ? "Pa" : string.Empty;
                string defaultValue = (Definition == "Mean Stress") ? "0" : "-1";
                QualifierCollClass qualifiersMean = new QualifierCollClass
                {
                    new QualifierClass()                 // Field Variable
                    {
                        Name = "Field Variable",
                        Qualification = Definition
                    },
                    new QualifierClass()                 // Default Data
                    {
                        Name = "Default Data",
                        Qualification = defaultValue
                    },
                    new QualifierClass()                 // Field Units
                    {
                        Name = "Field Units",
                        Qualification = units
                    },
                    new QualifierClass()                 // Upper Limit
                    {
                        Name = "Upper Limit",
                        Qualification = "Program Controlled"
                    },
                    new QualifierClass()                 // Lower Limit
                    {
                        Name = "Lower Limit",
                        Qualification = "Program Controlled"
                    }
                };
                // The field variable is looked up on the master material, which is why a missing
                // master material is rejected before any lock is taken or any change is made.
                IDataVariable fieldVariable = Util.GetVariable(Addin.masterMaterial, propertyDataRef, Definition, qualifiersMean);

                // call Create PropertyDataVariable command
                undoPropertyRef2 = CreatePropertyDataVariable.DoCreatePropertyDataVariable(context, propertyDataRef, fieldVariable, qualifiersMean);
                
            }
        }

        /// <summary>
        /// Redo
        /// </summary>
        /// <param name="context"> IFullContext context data</param>
        /// <exception cref="System.ArgumentNullException">Thrown if context or specific nodes are not found.</exception>
        /// <exception cref="System.ArgumentException">Thrown if context or specific nodes are not valid.</exception>
        public void Redo(IFullContext context)
        {
            // Redo runs Execute again, which takes the container write lock itself and recreates
            // the property with its Qualifiers, CustomData and field variable.
            Execute(context);
        }

        /// <summary>
        /// Undo
        /// </summary>
        /// <param name="context"> IFullContext context data</param>
        /// <exception cref="System.ArgumentNullException">Thrown if context or specific nodes are not found.</exception>
        /// <exception cref="System.ArgumentException">Thrown if context or specific nodes are not valid.</exception>
        public void Undo(IFullContext context)
        {
            using (LockingHelper.ContainerWriteLockAndGC(context, this.Material.Container))
            {
                // isNewProperty is set during Execute, so Undo depends on Execute having run to
                // that point.
                if (isNewProperty)
                {
                    // exclude material property
                    DeleteMaterialProperty.DoExcludeMaterialProperty(context, undoPropertyRef, null);
                }
                else
                {
                    // The existing property is restored in place by cloning the saved copy back
                    // into it, so references to it stay valid.
                    IMaterial material = Util.TryBind<IMaterial>(context, Material);
                    IMaterialProperty materialProperty = material.MaterialProperties.GetByType(this.Name);
                    materialProperty.Clone(undoProperty);
                }
            }
        }
    }
}
