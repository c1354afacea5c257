/*
 * Adds a Debonding Interface Mode qualifier to AdaptedEntityMap entries for the two debonding
 * properties in Engineering Data containers. Visit returns true for Containers and hands
 * non-Container nodes to the base visitor. For a matching Container it splits the map on "$$",
 * runs a regex replacement on each entry, and writes the rejoined map back. Containers whose type
 * or map cannot be read, or whose type differs, are left unchanged.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.EngineeringData.Utilities;
using Melmedex.Utilities;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    public class MigrationHandler_16_0_0_382 : MigrationHandlerBase
    {
        public const double DATUM_DEFAULT_VALUE = 7.888609052210118E-31;
        private const string EDA_PROJECT_CONTAINER_TYPE = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
        private const string ADAPTED_ENTITY_MAP = "AdaptedEntityMap";
        /// <summary>
        /// Ends in the "%$%$" separator because it is inserted ahead of the existing first
        /// qualifier in the block, not after the last one.
        /// </summary>
        private const string ADDITIONAL_QUALIFIERS = @"Debonding Interface Mode%:%:Mixed%:%:Mixed%,%,Mode I%,%,Mode II%$%$";
        /// <summary>
        /// The greedy .* carries the match to the last "[qual]" in the entry, so the insertion goes
        /// at the start of that block.
        /// </summary>
        private const string DEBONDING_REG_EX = @"\[prp\](Separation-Distance based Debonding|Fracture-Energies based Debonding)\[/prp\].*\[qual\]";

        public MigrationHandler_16_0_0_382()
            : base("Melmedex.EngineeringData.Commands.Addin:Qualifier_16_0_0_382")
        {
            this.TargetPersistableModelVersion = VersionUtils.StringToVersion("16.0.0.382");
            this.TargetFrameworkVersion = new Version("16.0.324.0");
            this.PersistenceScope = Melmedex.Core.Persistence.PersistenceScope.Local;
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

                StringBuilder winningEntityExpression = new StringBuilder();
                // Keeps the whole match and adds the new qualifier right after its "[qual]".
                // Example: "[prp]Fracture-Energies based Debonding[/prp][qual]X%:%:1[/qual]"
                // becomes "[prp]Fracture-Energies based Debonding[/prp][qual]Debonding Interface
                // Mode%:%:Mixed%:%:Mixed%,%,Mode I%,%,Mode II%$%$X%:%:1[/qual]".
                MatchEvaluator processMatch = match => match.ToString() + ADDITIONAL_QUALIFIERS;

                Melmedex.Utilities.MethodResult<string> adaptedEntitiesValue = storage.TryReadString(ADAPTED_ENTITY_MAP);
                if (!adaptedEntitiesValue.Success)
                {
                    return false;
                }

                string[] qualifierExpressions =
                    adaptedEntitiesValue.ResultObject.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string qualExp in qualifierExpressions)
                {
                    // An entry without either debonding property comes back from Regex.Replace
                    // unchanged and is copied through.
                    string result = Regex.Replace(qualExp, DEBONDING_REG_EX, processMatch);
                    winningEntityExpression.Append(result);
                    winningEntityExpression.Append("$$");
                }
                // Deletion follows the full rebuild, so an exception during the loop leaves the
                // stored map as it was.
                storage.DeleteValue(ADAPTED_ENTITY_MAP);
                // Removes the trailing "$$". An empty map is written back empty.
                storage.WriteString(ADAPTED_ENTITY_MAP, winningEntityExpression.ToString(0, Math.Max(0, winningEntityExpression.Length - "$$".Length)));
            }

            return false;
        }
    }
}
