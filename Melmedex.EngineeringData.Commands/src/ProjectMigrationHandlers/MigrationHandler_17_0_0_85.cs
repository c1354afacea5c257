/*
 * Swaps the Damage Evolution Law table inside each AdaptedEntityMap entry of an Engineering Data
 * container for a fixed table holding Definition and Method qualifiers. Visit returns true for
 * Containers and passes other non-Container nodes to the base visitor. For a Container of the
 * expected type, it splits the map on "$$", applies one regex replacement per entry and writes the
 * rejoined map back. Unreadable maps, unreadable types and other container types leave the
 * container unchanged.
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
    public class MigrationHandler_17_0_0_85 : MigrationHandlerBase
    {
        public const double DATUM_DEFAULT_VALUE = 7.888609052210118E-31;
        private const string EDA_PROJECT_CONTAINER_TYPE = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
        private const string ADAPTED_ENTITY_MAP = "AdaptedEntityMap";
        private const string DAMAGE_EVOLUTION_LAW = "Damage Evolution Law";
        /// <summary>
        /// The Definition and Method qualifiers written here are the forms that
        /// MigrationHandler_17_0_0_217 matches with its Definition constants and its METHOD
        /// pattern.
        /// </summary>
        private const string ADDITIONAL_QUALIFIERS = @"[tbl]Damage Evolution Law[qual]Definition%:%:Material Property Degradation%$%$Method%:%:Material Property Degradation%:%:Continuum Damage Mechanics%,%,Material Property Degradation[/qual][/tbl]";
        /// <summary>
        /// The greedy .* spans from the Damage Evolution Law table tag to the last "[/tbl]" in the
        /// entry. Everything between them, including any tables after it in the same entry, is
        /// replaced by ADDITIONAL_QUALIFIERS.
        /// </summary>
        private const string REPLACE = @"\[tbl\]Damage Evolution Law.*\[/tbl\]";

        public MigrationHandler_17_0_0_85() : 
            base("Melmedex.EngineeringData.Commands.Addin:Qualifier_17_0_0_85")
        {
            this.TargetPersistableModelVersion = VersionUtils.StringToVersion("17.0.0.85");
            this.TargetFrameworkVersion = new Version("17.0.51.0");
            this.PersistenceScope = Melmedex.Core.Persistence.PersistenceScope.Local;
            this.Description =
                "Handles the changes to Isotropic Elasticity, Coefficient of Thermal Expansion, adding Behavior, and making Definition Method consistent.";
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
                
                Melmedex.Utilities.MethodResult<string> adaptedEntitiesValue = storage.TryReadString(ADAPTED_ENTITY_MAP);
                if (!adaptedEntitiesValue.Success)
                {
                    return false;
                }
                string[] qualExps = adaptedEntitiesValue.ResultObject.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var qualExp in qualExps)
                {
                    var val = qualExp;
                    // In a .NET replacement string, "$" is special only before characters such as
                    // a digit, "{", "$", "&", "`", "'", "_" or "+". No such character follows a
                    // "$" in ADDITIONAL_QUALIFIERS, so it is inserted literally. Example:
                    // "[tbl]Damage Evolution Law[qual]Old%:%:1[/qual][/tbl]" becomes
                    // ADDITIONAL_QUALIFIERS exactly. Entries without the table pass through
                    // unchanged.
                    val = Regex.Replace(qualExp, REPLACE, ADDITIONAL_QUALIFIERS);
                    winningEntityExpression.Append(val);
                    winningEntityExpression.Append("$$");
                }
                // Deleting only after the rebuild keeps the old map if a replacement throws.
                storage.DeleteValue(ADAPTED_ENTITY_MAP);
                // Removes the trailing "$$". An empty map is written back as an empty string.
                storage.WriteString(ADAPTED_ENTITY_MAP, winningEntityExpression.ToString(0, Math.Max(0, winningEntityExpression.Length - "$$".Length)));
            }

            return false;
        }
    }
}
