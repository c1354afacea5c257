/*
 * Decides whether a new property data of a given type may be added to a material property,
 * returning true with a localized error message when it may not. Two property types first apply
 * mutual-exclusion rules. In a Gasket Model, each numbered data set allows only one member of each
 * exclusive pair, and a Gurson Model allows only one nucleation control. Every other request, and
 * any that passes those rules, falls through to a count of existing sheets against the type's
 * MaxOccurrences.
 */
namespace Melmedex.EngineeringData.Commands
{
    using Melmedex.EngineeringData.Material;
    using Melmedex.EngineeringData.Core;

    public static class PropertyDataRules
    {
        public static bool PropertyDataMaxOccurrencesReached(IMaterialProperty parentProperty, string propertyDataTypeName, IQualifierColl qualifierColl, out string errorMessage)
        {
            // The message stays empty whenever the method returns false.
            errorMessage = string.Empty;
            if (parentProperty.TypeName == "Gasket Model")
            {
                var tabularDataPairCount = 0;
                // The number of data sets is the number of tables named "Temperature"; for
                // example, two such tables lead to data sets "1" and "2" being checked.
                foreach (IVariableTable dataTable in parentProperty.MaterialPropertyDatas)
                {
                    if (dataTable.Name == "Temperature")
                    {
                        tabularDataPairCount++;
                    }
                }

                for (var i = 0; i < tabularDataPairCount; i++)
                {
                    var newPair = new QualifierClass();
                    newPair.Name = "Data Set";
                    newPair.Qualification = (i + 1).ToString();
                    var qColl = new QualifierCollClass();
                    qColl.Add(newPair);

                    var nonlinearProperty = parentProperty.GetMaterialPropertyDataByQualifier("Nonlinear Unloading", qColl);
                    var linearProperty = parentProperty.GetMaterialPropertyDataByQualifier("Linear Unloading", qColl);
                    // && binds tighter than ||, so this reads as (adding Linear while Nonlinear
                    // exists) or (adding Nonlinear while Linear exists) in the same data set.
                    if ("Linear Unloading" == propertyDataTypeName && nonlinearProperty != null || "Nonlinear Unloading" == propertyDataTypeName && linearProperty != null)
                    {
                        errorMessage = Locale.InvalidCombination("Nonlinear Unloading", "Linear Unloading");
                        return true;
                    }

                    // membraneStiffnessProperty holds the "Transverse Shear" data and
                    // membraneProperty holds the combined type; adding either is refused while the
                    // other exists.
                    var membraneStiffnessProperty = parentProperty.GetMaterialPropertyDataByQualifier("Transverse Shear", qColl);
                    var membraneProperty = parentProperty.GetMaterialPropertyDataByQualifier("Transverse Shear and Membrane Stiffness", qColl);
                    if ("Transverse Shear" == propertyDataTypeName && membraneProperty != null || "Transverse Shear and Membrane Stiffness" == propertyDataTypeName && membraneStiffnessProperty != null)
                    {
                        errorMessage = Locale.InvalidCombination("Transverse Shear and Membrane Stiffness", "Transverse Shear");
                        return true;
                    }
                }
            }
            if (parentProperty.TypeName == "Gurson Model")
            {
                // Gurson data are looked up with an empty qualifier collection, so these checks do
                // not depend on any data set.
                var gurssonStressDataProperty = parentProperty.GetMaterialPropertyDataByQualifier("Nucleation Stress Controlled", new QualifierCollClass());
                var gurssonStrainDataProperty = parentProperty.GetMaterialPropertyDataByQualifier("Nucleation Strain Controlled", new QualifierCollClass());

                if ("Nucleation Stress Controlled" == propertyDataTypeName && gurssonStrainDataProperty != null)
                {
                    errorMessage = Locale.InvalidCombination("Nucleation Strain Controlled", "Nucleation Stress Controlled");
                    return true;
                }
                if ("Nucleation Strain Controlled" == propertyDataTypeName && gurssonStressDataProperty != null)
                {
                    errorMessage = Locale.InvalidCombination("Nucleation Strain Controlled", "Nucleation Stress Controlled");
                    return true;
                }
            }
            var propertyData = parentProperty.GetMaterialPropertyDataByQualifier(propertyDataTypeName, qualifierColl);
            // With no existing data of this type and qualifiers there is nothing to count, so
            // adding is allowed.
            if (propertyData == null)
            {
                return false;
            }
            var maxOccurrences = propertyData.MaxOccurrences;
            // The limit counts as reached when the matching sheet count is at least
            // MaxOccurrences; for example, with MaxOccurrences 1 and one existing sheet, 1 < 1 is
            // false and the limit message is returned.
            if ((parentProperty.MaterialPropertyDatas as MaterialPropertyDataCollClass).GetSheetCollByType(propertyDataTypeName, qualifierColl, string.Empty, false, false).Count < maxOccurrences)
            {
                return false;
            }
            
            errorMessage = Locale.PropertyDataMaxOccurrencesReached(propertyData.TypeName, maxOccurrences);
            return true;
        }
    }
}
