/*
 * In Engineering Data containers, renames Reference Temperature to Zero-Thermal-Strain Reference
 * Temperature inside AdaptedEntityMap entries that mention Coefficient of Thermal Expansion. Visit
 * returns true for Containers and sends other non-Container nodes to the base visitor. For a
 * Container of the expected type, it rewrites the "$$"-separated map entry by entry and writes it
 * back under the same key. A failed read or a different container type returns false and leaves
 * the container unchanged.
 */
using System.Text;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;
using Melmedex.EngineeringData.Utilities;
using System;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    public class MigrationHandler_17_0_0_50 : MigrationHandlerBase
    {
        private const string EdaProjectContainerType = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
        private const string AdaptedEntityMap = "AdaptedEntityMap";
        private const string ReferenceTemperature = "Reference Temperature";
        private const string ZeroThermalStrainReferenceTemperature = "Zero-Thermal-Strain Reference Temperature";
        private const string CoefficientOfThermalExpansion = "Coefficient of Thermal Expansion";

        public MigrationHandler_17_0_0_50() :
            base("Melmedex.EngineeringData.Commands.Addin:Qualifier_17_0_0_71")
        {
            this.TargetPersistableModelVersion = VersionUtils.StringToVersion("17.0.0.71");
            this.TargetFrameworkVersion = new Version("17.0.7.0");
            this.PersistenceScope = Melmedex.Core.Persistence.PersistenceScope.Local;
            this.Description =
                "Engineering Data migration called to change name from Reference Temperature to Zero-thermal-strain reference temperature";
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

                if (containerType.ResultObject != EdaProjectContainerType)
                {
                    return false;
                }

                Melmedex.Utilities.MethodResult<string> adaptedEntitiesValue = storage.TryReadString(AdaptedEntityMap);
                if (!adaptedEntitiesValue.Success)
                {
                    return false;
                }

                StringBuilder winningEntityExpression = new StringBuilder();

                // Empty pieces between separators are dropped, so the rewritten map has only
                // single separators.
                var qualExps = adaptedEntitiesValue.ResultObject.Split(new[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var qualExp in qualExps)
                {
                    // Both calls are ordinal substring operations, and every occurrence of
                    // Reference Temperature in a matching entry is renamed. For example,
                    // "...Coefficient of Thermal Expansion[qual]Reference Temperature%:%:..."
                    // becomes "...Coefficient of Thermal Expansion[qual]Zero-Thermal-Strain
                    // Reference Temperature%:%:...". Other entries are copied as read.
                    winningEntityExpression.Append(qualExp.Contains(CoefficientOfThermalExpansion)
                        ? qualExp.Replace(ReferenceTemperature, ZeroThermalStrainReferenceTemperature)
                        : qualExp);
                    winningEntityExpression.Append("$$");
                }
                // Deleting only after the loop keeps the stored map intact if rebuilding throws.
                storage.DeleteValue(AdaptedEntityMap);
                // Removes the trailing "$$". An empty map is written back empty.
                storage.WriteString(AdaptedEntityMap, winningEntityExpression.ToString(0, Math.Max(0, winningEntityExpression.Length - "$$".Length)));
            }

            // False is returned for every Container.
            return false;
        }
    }
}
