/*
 * Renames the Definition and Method qualifiers inside AdaptedEntityMap entries that mention Damage
 * Evolution Law, for Engineering Data containers only. Visit returns true for Containers and
 * delegates other non-Container nodes to the base visitor. For a Container of the expected type,
 * the map is split on "$$" and each entry is rewritten or copied. The rejoined map is then written
 * back in place of the old one. A container whose type or map cannot be read, or whose type
 * differs, is left as it is.
 */
using System.Text;
using System.Text.RegularExpressions;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;
using Melmedex.EngineeringData.Utilities;
using System;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    public class MigrationHandler_17_0_0_217 : MigrationHandlerBase
    {
        public const double DATUM_DEFAULT_VALUE = 7.888609052210118E-31;
        private const string EDA_PROJECT_CONTAINER_TYPE = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
        private const string ADAPTED_ENTITY_MAP = "AdaptedEntityMap";
        private const string DAMAGE_EVOLUTION_LAW = "Damage Evolution Law";
        /// <summary>
        /// The Definition and Table constants are qualifier-and-value pairs, so a Definition
        /// qualifier is renamed only when it holds one of these two values.
        /// </summary>
        private const string DEF_METHOD_MATERIAL_PROP = @"Definition%:%:Material Property Degradation";
        private const string TABLE_MATERIAL_PROP = @"Table%:%:Material Property Degradation";
        private const string DEF_METHOD_CONT_DAMAGE = @"Definition%:%:Continuum Damage Mechanics";
        private const string TABLE_CONT_DAMAGE = @"Table%:%:Continuum Damage Mechanics";
        /// <summary>
        /// Alternation is grouped: it matches "Method%:%:" after either "[qual]" or "%$%$".
        /// Replacing "Method" in the match renames the qualifier in both places.
        /// </summary>
        private const string METHOD = @"(\[qual\]|\%\$\%\$)Method\%:\%:";
        /// <summary>
        /// Replacement name for Method. The evaluator swaps only the word Method inside each match
        /// and keeps its "[qual]" or "%$%$" prefix.
        /// </summary>
        private const string ACTIVE_TABLE = "Active Table";

        public MigrationHandler_17_0_0_217() : 
            base("Melmedex.EngineeringData.Commands.Addin:Qualifier_17_0_0_217")
        {
            this.TargetPersistableModelVersion = VersionUtils.StringToVersion("17.0.0.217");
            this.TargetFrameworkVersion = new Version("17.0.171.0");
            this.PersistenceScope = Melmedex.Core.Persistence.PersistenceScope.Local;
            this.Description = "Change method qualifier to ActiveData and use Table instead of DefinitionMethod";
        }

        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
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

                Melmedex.Utilities.MethodResult<string> adaptedEntitiesValue = storage.TryReadString(ADAPTED_ENTITY_MAP);
                if (!adaptedEntitiesValue.Success)
                {
                    return false;
                }
                string[] qualExps = adaptedEntitiesValue.ResultObject.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var qualExp in qualExps)
                {
                    var val = qualExp;
                    // An ordinal substring test on the whole entry. Entries without it are copied
                    // unchanged.
                    if (qualExp.Contains(DAMAGE_EVOLUTION_LAW))
                    {
                        // Example: "[tbl]Damage Evolution Law[qual]Definition%:%:Material Property
                        // Degradation%$%$Method%:%:Continuum Damage Mechanics[/qual][/tbl]"
                        // becomes "[tbl]Damage Evolution Law[qual]Table%:%:Material Property
                        // Degradation%$%$Active Table%:%:Continuum Damage Mechanics[/qual][/tbl]".
                        Regex newValue = new Regex(METHOD);
                        // The Definition-to-Table renames run first, and then Method is renamed to
                        // Active Table in every qualifier that follows the opening tag or a separator.
                        val = newValue.Replace(qualExp.Replace(DEF_METHOD_MATERIAL_PROP, TABLE_MATERIAL_PROP).Replace(DEF_METHOD_CONT_DAMAGE, TABLE_CONT_DAMAGE), match => match.Value.Replace("Method", ACTIVE_TABLE));
                    }
                    winningEntityExpression.Append(val);
                    winningEntityExpression.Append("$$");
                }
                // The old value is removed only after every entry has been rebuilt.
                storage.DeleteValue(ADAPTED_ENTITY_MAP);
                // Removes the trailing "$$". An empty map is written back empty.
                storage.WriteString(ADAPTED_ENTITY_MAP, winningEntityExpression.ToString(0, Math.Max(0, winningEntityExpression.Length - "$$".Length)));
            }

            // Every Container ends with false, whether or not its map was rewritten.
            return false;
        }
    }
}
