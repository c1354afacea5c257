/*
 * Adjusts which elastic constants of an isotropic Elasticity property data are offered as inputs,
 * according to the active "Derive from" qualifier option. SetTypeSpec resolves the property data
 * from a reference to either the property or the data itself. It then turns the chosen option into
 * a map of four variable type names to a show-or-hide flag. SetVariableTypeSpec applies that map
 * to the matching variable data objects in the engineering-data container. Nothing changes unless
 * the reference names Elasticity, the data is Isotropic and the option is one of the six listed
 * pairs.
 */
namespace Melmedex.EngineeringData.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.EngineeringData.Material;
    using System.Collections.Generic;
    using DataModel;
    using Melmedex.Core.DataModel.DataObjects;

    /// <summary>
    /// Implementation of the business rules that are needed for the Isotropic Elasticity Hookes Law property data
    /// </summary>
    public static class IsotropicElasticityHookesLaw
    {
        /// <summary>
        /// Sets the type specification for the Isotropic Elasticity Hookes Law property data
        /// </summary>
        /// <param name="fullContext">The command context</param>
        /// <param name="drHookesLawData">The reference to the Hooke's Law of Elasticity</param>
        public static void SetTypeSpec(IFullContext fullContext, DataReference drHookesLawData)
        {
            // A null reference, or any reference whose base name is not exactly "Elasticity"
            // (case-sensitive Equals), leaves every type spec untouched.
            if (drHookesLawData == null || !drHookesLawData.BaseName.Equals("Elasticity"))
            {
                return;
            }

            var dataContainerReference = drHookesLawData.Container;
            // Both bindings are tried so that either a property reference or a property data
            // reference can be handled.
            var property = fullContext.Project.TryBind<IMaterialProperty>(drHookesLawData);
            var propertyData = fullContext.Project.TryBind<IMaterialPropertyData>(drHookesLawData);
            // When the reference binds as a property, that property's Isotropic Elasticity data
            // replaces whatever the data binding produced, so a property reference takes
            // precedence.
            if (property != null)
            {
                propertyData = property.GetMaterialPropertyDataByType("Elasticity", null, "Isotropic");
            }
            
            if (propertyData != null && propertyData.Behavior == "Isotropic")
            {
                Dictionary<string, bool> combinationSet;
                // The active "Derive from" option decides which pair of constants the user enters;
                // each case below marks that pair true and the other two false.
                string optionName = propertyData.GetQualifierActiveOptionByName("Derive from");
                switch (optionName)
                {
                    // For example, this option makes Young's Modulus and Poisson's Ratio optional
                    // parameterizable inputs and hides Bulk Modulus and Shear Modulus.
                    case "Young's Modulus and Poisson's Ratio":
                        combinationSet = new Dictionary<string, bool>
                            {
                                { "Young's Modulus", true },
                                { "Poisson's Ratio", true },
                                { "Bulk Modulus", false },
                                { "Shear Modulus", false }
                            };
                        break;
                    case "Bulk Modulus and Shear Modulus":
                        combinationSet = new Dictionary<string, bool>
                            {
                                { "Bulk Modulus", true },
                                { "Shear Modulus", true },
                                { "Young's Modulus", false },
                                { "Poisson's Ratio", false }
                            };
                        break;
                    case "Bulk Modulus and Young's Modulus":
                        combinationSet = new Dictionary<string, bool>
                            {
                                { "Bulk Modulus", true },
                                { "Young's Modulus", true },
                                { "Shear Modulus", false },
                                { "Poisson's Ratio", false }
                            };
                        break;
                    case "Bulk Modulus and Poisson's Ratio":
                        combinationSet = new Dictionary<string, bool>
                            {
                                { "Bulk Modulus", true },
                                { "Poisson's Ratio", true },
                                { "Shear Modulus", false },
                                { "Young's Modulus", false }
                            };
                        break;
                    case "Shear Modulus and Young's Modulus":
                        combinationSet = new Dictionary<string, bool>
                            {
                                { "Shear Modulus", true },
                                { "Young's Modulus", true },
                                { "Bulk Modulus", false },
                                { "Poisson's Ratio", false }
                            };
                        break;
                    case "Shear Modulus and Poisson's Ratio":
                        combinationSet = new Dictionary<string, bool>
                            {
                                { "Shear Modulus", true },
                                { "Poisson's Ratio", true },
                                { "Bulk Modulus", false },
                                { "Young's Modulus", false }
                            };
                        break;
                    // An unrecognised or empty option returns before any variable is touched, so
                    // the earlier visibility stays as it was.
                    default:
                        return;
                }

                // The container is the one holding the original reference, even when the data was
                // reached through a property.
                SetVariableTypeSpec(fullContext, dataContainerReference, propertyData, combinationSet);
            }
        }

        /// <summary>
        /// Applies one combination map: true entries become InputOutputOptional and
        /// parameterizable, and false entries become Hidden and not parameterizable. Each key is
        /// looked up as a variable type on the property data, so the keys must match the variable
        /// type names exactly.
        /// </summary>
        private static void SetVariableTypeSpec(
            IFullContext fullContext,
            DataContainerReference dataContainerReference,
            IMaterialPropertyData propertyData,
            Dictionary<string, bool> combinationSet)
        {
            foreach (var combination in combinationSet)
            {
                var dataReference = DataModel.Addin.GetVariableDataReference(propertyData.GetVariableByType(combination.Key));
                // The container lookup is repeated for every entry, and a null container skips
                // that entry without error.
                var edContainer = Util.GetEDContainer(fullContext, dataContainerReference, false);

                if (edContainer != null)
                {
                    var materialVariableDataObject =
                        edContainer.GetDataObject<MaterialVariableDataObject>(dataReference.DataIdentifier.Name);
                    
                    if (combination.Value)
                    {
                        materialVariableDataObject.TypeSpec.Usage = SpecUsage.InputOutputOptional;
                        materialVariableDataObject.TypeSpec.IsParameterizable = true;
                    }
                    else
                    {
                        materialVariableDataObject.TypeSpec.IsParameterizable = false;
                        materialVariableDataObject.TypeSpec.Usage = SpecUsage.Hidden;
                    }
                }
            }
        }
    }
}
