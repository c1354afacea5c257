/*
 * Reshapes field-variable qualifiers in the AdaptedEntityMap of Engineering Data containers. The
 * Field Variable Compatible block collapses to one qualifier, and each of the three named field
 * variables gains default-data, units and limit qualifiers. Visit returns true for Containers and
 * passes other non-Container nodes to the base visitor. For a Container of the expected type, it
 * splits the map on "$$", applies four replacements to each entry in a fixed order, and writes the
 * rejoined map back. Containers that fail a read or have another type are left untouched.
 */
using System.Text;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;
using Melmedex.EngineeringData.Utilities;
using System;
using System.Text.RegularExpressions;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    public class MigrationHandler_17_0_0_245 : MigrationHandlerBase
    {
        public const double DATUM_DEFAULT_VALUE = 7.888609052210118E-31;
        private const string EDA_PROJECT_CONTAINER_TYPE = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
        private const string ADAPTED_ENTITY_MAP = "AdaptedEntityMap";
        /// <summary>
        /// The greedy .* runs to the last "Cached%:%:True" or "Cached%:%:False" in the entry. The
        /// whole block written by MigrationHandler_17_0_0_166, from Field Variable Compatible
        /// through its Cached qualifier, therefore becomes the single NEW_FIELD_QUALIFIERS
        /// qualifier.
        /// </summary>
        private const string OLD_FIELD_QUALIFIERS = @"Field Variable Compatible.*Cached%:%:(True|False)";
        private const string NEW_FIELD_QUALIFIERS = @"Field Variable Compatible%:%:True";
        private const string OLD_TEMPERATURE_QUALIFIER = @"Field Variable%:%:Temperature";
        /// <summary>
        /// Each NEW_ constant starts with its OLD_ text, so the variable name stays where it was
        /// and the added qualifiers follow it.
        /// </summary>
        private const string NEW_TEMPERATURE_QUALIFIERS = @"Field Variable%:%:Temperature%$%$Default Data%:%:22%$%$Field Units%:%:C";
        private const string OLD_SHEAR_ANGLE_QUALIFIER = @"Field Variable%:%:_FVShearAngle";
        private const string NEW_SHEAR_ANGLE_QUALIFIERS = @"Field Variable%:%:_FVShearAngle%$%$Default Data%:%:0%$%$Field Units%:%:degree";
        private const string OLD_DEGRADATION_FACTOR_QUALIFIER = @"Field Variable%:%:_FVDegradationFactor";
        private const string NEW_DEGRADATION_FACTOR_QUALIFIERS = @"Field Variable%:%:_FVDegradationFactor%$%$Default Data%:%:1%$%$Field Units%:%:";
        /// <summary>
        /// Begins with the "%$%$" separator so it can be appended directly after any NEW_ constant.
        /// </summary>
        private const string OTHER_QUALIFIERS = @"%$%$Resolution%:%:Program Controlled%$%$Upper Limit%:%:Program Controlled%$%$Lower Limit%:%:Program Controlled";

        public MigrationHandler_17_0_0_245():  base("Melmedex.EngineeringData.Commands.Addin:Qualifier_17_0_0_245")
        {
            this.TargetPersistableModelVersion = VersionUtils.StringToVersion("17.0.0.245");
            this.TargetFrameworkVersion = new Version("17.0.201.0");
            this.PersistenceScope = PersistenceScope.Local;
            this.Description = "Handles the changes to Isotropic Elasticity, Coefficient of Thermal Expansion, adding Behavior, and making Definition Method consistent.";
        }

        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            //All containers icluding nested containers
            if (storage.Name == "Containers")
            {
                return true;
            }

            if (storage.Name != "Container")
            {
                return base.Visit(storage, context);
            }

            if (storage.Name == "Container")
            {
                Melmedex.Utilities.MethodResult<string> containerType = storage.TryReadString("container-type");
                if (!containerType.Success)
                {
                    return false;
                }

                if (containerType.ResultObject != EDA_PROJECT_CONTAINER_TYPE)
                {
                    return false;
                }

                Melmedex.Utilities.MethodResult<string> adaptedEntitiesValue = storage.TryReadString(ADAPTED_ENTITY_MAP);
                if (!adaptedEntitiesValue.Success)
                {
                    return false;
                }

                string[] qualifierExpressions =
                    adaptedEntitiesValue.ResultObject.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);

                var winningEntityExpression = new StringBuilder();

                foreach (var res in qualifierExpressions)
                {
                    // NEW_FIELD_QUALIFIERS contains no "$", so the regex inserts it literally.
                    var result = Regex.Replace(res, OLD_FIELD_QUALIFIERS, NEW_FIELD_QUALIFIERS);
                    // These are plain ordinal replacements, and the three field-variable forms
                    // differ after "%:%:", so they do not affect one another. They also match the
                    // "[qual]Field Variable%:%:Temperature[/qual]" form that
                    // MigrationHandler_16_0_0_311 writes. Example: "Field
                    // Variable%:%:_FVShearAngle" gains "%$%$Default Data%:%:0%$%$Field
                    // Units%:%:degree" followed by the three Program Controlled limit qualifiers.
                    result = result.Replace(OLD_TEMPERATURE_QUALIFIER, NEW_TEMPERATURE_QUALIFIERS + OTHER_QUALIFIERS);
                    result = result.Replace(OLD_SHEAR_ANGLE_QUALIFIER, NEW_SHEAR_ANGLE_QUALIFIERS + OTHER_QUALIFIERS);
                    result = result.Replace(OLD_DEGRADATION_FACTOR_QUALIFIER, NEW_DEGRADATION_FACTOR_QUALIFIERS + OTHER_QUALIFIERS);
                    winningEntityExpression.Append(result);
                    winningEntityExpression.Append("$$");
                }
                // Deletion waits until every entry is rebuilt, so an exception in the loop keeps
                // the old value.
                storage.DeleteValue(ADAPTED_ENTITY_MAP);
                // Removes the trailing "$$". An empty map is written back empty.
                storage.WriteString(ADAPTED_ENTITY_MAP, winningEntityExpression.ToString(0, Math.Max(0, winningEntityExpression.Length - "$$".Length)));
            }

            return false;
        }
    }
}
