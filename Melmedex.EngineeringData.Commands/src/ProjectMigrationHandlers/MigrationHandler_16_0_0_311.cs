/*
 * Rewrites the AdaptedEntityMap string of each Engineering Data container so that Stress Limits,
 * Strain Limits and Puck Constants entries gain three extra field-variable qualifiers. Visit
 * returns true for the Containers node and passes every other non-Container node to the base
 * visitor. For a Container it reads container-type and the map, and leaves the container untouched
 * when either read fails or the type differs. Otherwise the map is split on "$$", each entry is
 * rewritten on its own, and the entries are joined back with "$$" before the old value is deleted
 * and the new one written.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    public class MigrationHandler_16_0_0_311 : MigrationHandlerBase
    {
        public const double DATUM_DEFAULT_VALUE = 7.888609052210118E-31;
        private const string EDA_PROJECT_CONTAINER_TYPE = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
        private const string ADAPTED_ENTITY_MAP = "AdaptedEntityMap";
        /// <summary>
        /// Appended qualifier text. It ends with its own [/qual], which restores the closing tag
        /// that processMatch strips from the match.
        /// </summary>
        private const string ADDITIONAL_FIELD_QUALIFIERS = "%$%$Field Variable Temperature%:%:Yes%:%:No%,%,Yes%$%$Field Variable _FVShearAngle%:%:No%:%:No%,%,Yes%$%$Field Variable _FVDegradationFactor%:%:No%:%:No%,%,Yes[/qual]";
        private const string TEMPERTURE_VARIABLE = "[var]Temperature[/var]";
        /// <summary>
        /// Replacement for the bare temperature variable, adding a Field Variable qualifier inside
        /// the [var] element.
        /// </summary>
        private const string TEMPERTURE_VARIABLE_QUALIFIED = "[var]Temperature[qual]Field Variable%:%:Temperature[/qual][/var]";
        /// <summary>
        /// The .* runs are greedy, so a match spans from the property tag to the last [/qual] in
        /// the entry, and the new qualifiers go into that final block.
        /// </summary>
        private const string STRENGTH_REG_EX = @"\[prp\]((Stress Limits|Strain Limits)|Puck Constants)\[/prp\].*\[qual\].*\[/qual\]";

        public MigrationHandler_16_0_0_311():  base("Melmedex.EngineeringData.Commands.Addin:Qualifier_16_0_0_311")
        {
            this.TargetPersistableModelVersion = VersionUtils.StringToVersion("16.0.0.311");
            this.TargetFrameworkVersion = new Version("16.0.258.0");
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

                StringBuilder winningEntityExpression = new StringBuilder();
                // Cuts the seven characters of the closing "[/qual]" from the match and appends
                // ADDITIONAL_FIELD_QUALIFIERS, so the new qualifiers land inside the block.
                // Example: "[prp]Puck Constants[/prp][qual]A%:%:1[/qual]" becomes "[prp]Puck
                // Constants[/prp][qual]A%:%:1%$%$Field Variable Temperature%:%:Yes...[/qual]".
                MatchEvaluator processMatch = match => match.ToString().Remove(match.Length - "[/qual]".Length) + ADDITIONAL_FIELD_QUALIFIERS;

                Melmedex.Utilities.MethodResult<string> adaptedEntitiesValue = storage.TryReadString(ADAPTED_ENTITY_MAP);
                if (!adaptedEntitiesValue.Success)
                {
                    return false;
                }

                // RemoveEmptyEntries drops empty pieces, so "a$$$$b" yields two entries and is
                // written back as "a$$b".
                string[] qualifierExpressions =
                    adaptedEntitiesValue.ResultObject.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string qualExp in qualifierExpressions)
                {
                    string result = Regex.Replace(qualExp, STRENGTH_REG_EX, processMatch);
                    // processMatch always adds text, so an unchanged result means no strength
                    // property matched, and the entry is copied as read.
                    if (result == qualExp)
                    {
                        winningEntityExpression.Append(qualExp);
                    }
                    else if (result.Contains(TEMPERTURE_VARIABLE))
                    {
                        // Only entries that gained the field qualifiers have their
                        // [var]Temperature[/var] qualified. The same variable in an unmatched
                        // entry is left alone.
                        winningEntityExpression.Append(result.Replace(TEMPERTURE_VARIABLE, TEMPERTURE_VARIABLE_QUALIFIED));
                    }
                    else
                    {
                        winningEntityExpression.Append(result);
                    }
                    winningEntityExpression.Append("$$");
                }
                // The map is deleted only after every entry has been rebuilt, so an exception in
                // the loop leaves the stored value as it was.
                storage.DeleteValue(ADAPTED_ENTITY_MAP);
                // Drops the trailing "$$" after the last entry. If the map had no entries the
                // builder is empty and an empty value is written.
                storage.WriteString(ADAPTED_ENTITY_MAP, winningEntityExpression.ToString(0, Math.Max(0, winningEntityExpression.Length - "$$".Length)));
            }

            // Every Container, whether rewritten or skipped, ends with false.
            return false;
        }
    }
}
