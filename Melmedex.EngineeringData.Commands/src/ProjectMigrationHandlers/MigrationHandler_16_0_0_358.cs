/*
 * For each Engineering Data container, renames "ln(Volumetric Strain)" to "Volumetric Strain"
 * inside AdaptedEntityMap entries that mention Crushable Foam. Visit returns true for the
 * Containers node and defers other non-Container nodes to the base visitor. For a Container it
 * checks container-type, reads the map, rewrites it entry by entry and writes it back under the
 * same key. A failed read or a different container type returns false with nothing changed.
 */
using System.Text;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;
using Melmedex.EngineeringData.Utilities;
using System;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    public class MigrationHandler_16_0_0_358 : MigrationHandlerBase
    {
        public const double DATUM_DEFAULT_VALUE = 7.888609052210118E-31;
        private const string EDA_PROJECT_CONTAINER_TYPE = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
        private const string ADAPTED_ENTITY_MAP = "AdaptedEntityMap";
        private const string VOLUMETRIC_STRAIN_NEW = "Volumetric Strain";
        private const string VOLUMETRIC_STRAIN_OLD = "ln(Volumetric Strain)";

        /// <summary>
        /// Passes this migration's qualifier name to the base handler, then sets the target model
        /// version, framework version, local scope and description.
        /// </summary>
        public MigrationHandler_16_0_0_358() 
            : base("Melmedex.EngineeringData.Commands.Addin:Qualifier_16_0_0_344")
        {
            this.TargetPersistableModelVersion = VersionUtils.StringToVersion("16.0.0.344");
            this.TargetFrameworkVersion = new Version("16.0.301.0");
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

                Melmedex.Utilities.MethodResult<string> adaptedEntitiesValue = storage.TryReadString(ADAPTED_ENTITY_MAP);
                if (!adaptedEntitiesValue.Success)
                {
                    return false;
                }

                StringBuilder winningEntityExpression = new StringBuilder();

                // Entries are the "$$"-separated pieces. Empty pieces are dropped, so repeated
                // separators collapse to one when the map is written.
                string[] qualifierExpressions = adaptedEntitiesValue.ResultObject.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string qualExp in qualifierExpressions)
                {
                    // The test is an ordinal substring check on the whole entry, and every
                    // "ln(Volumetric Strain)" in a matching entry is renamed. For example,
                    // "...Crushable Foam...ln(Volumetric Strain)%:%:..." becomes "...Crushable
                    // Foam...Volumetric Strain%:%:...". Other entries are copied unchanged.
                    winningEntityExpression.Append(qualExp.Contains("Crushable Foam")
                        ? qualExp.Replace(VOLUMETRIC_STRAIN_OLD, VOLUMETRIC_STRAIN_NEW)
                        : qualExp);
                    winningEntityExpression.Append("$$");
                }
                // The old value is deleted only after all entries are rebuilt, so an exception in
                // the loop leaves it in place.
                storage.DeleteValue(ADAPTED_ENTITY_MAP);
                // Removes the trailing "$$". An empty map leaves nothing to trim and is written
                // back empty.
                storage.WriteString(ADAPTED_ENTITY_MAP, winningEntityExpression.ToString(0, Math.Max(0, winningEntityExpression.Length - "$$".Length)));
            }

            // Every Container, rewritten or skipped, ends with false.
            return false;
        }
    }
}
