/*
 * Replaces the Temperature, _FVShearAngle and _FVDegradationFactor field-variable qualifiers in an
 * Engineering Data container's AdaptedEntityMap with a single Field Variable Compatible block per
 * entry. Visit returns true for Containers and passes other non-Container nodes to the base
 * visitor. For a Container of the expected type, it splits the map on "$$" and splits each entry
 * on the "%$%$" qualifier separator. It then rebuilds each entry and writes the rejoined map back.
 * Unreadable or differently typed containers are left unchanged.
 */
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;
using Melmedex.EngineeringData.Utilities;
using System;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    public class MigrationHandler_17_0_0_166 : MigrationHandlerBase
    {
        public const double DATUM_DEFAULT_VALUE = 7.888609052210118E-31;
        private const string EDA_PROJECT_CONTAINER_TYPE = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
        private const string ADAPTED_ENTITY_MAP = "AdaptedEntityMap";
        private const string REMOVE_FIELD_QUALIFIERS = @"%\$%\$Field Variable Temperature%:%.*\[/qual\]\[/tbl\]";
        /// <summary>
        /// Starts with "%$%$" so it can be appended like any other separated qualifier.
        /// </summary>
        private const string FIELD_VARIABLE_COMPATIBLE = 
            "%$%$Field Variable Compatible%:%:True%$%$AlgorithmType%:%:Linear%$%$Normalized%:%:False%$%$Quantized%:%:False%$%$Cached%:%:False";

        /// <summary>
        /// Matched with Contains, so any qualifier piece that holds one of these names anywhere is
        /// treated as a field-variable qualifier.
        /// </summary>
        private readonly List<string> RemoveQualifers = new List<string>{"Field Variable Temperature", "Field Variable _FVShearAngle", "Field Variable _FVDegradationFactor"};

        public MigrationHandler_17_0_0_166():  base("Melmedex.EngineeringData.Commands.Addin:Qualifier_17_0_0_166")
        {
            this.TargetPersistableModelVersion = VersionUtils.StringToVersion("17.0.0.169");
            this.TargetFrameworkVersion = new Version("17.0.123.0");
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
                    // Regex.Split needs the "$" characters escaped. The pieces lose their "%$%$"
                    // separators, which are added back below.
                    var result = Regex.Split(res, "%\\$%\\$");
                    var processed = new StringBuilder();
                    // Makes the replacement block appear once per entry, at the position of the
                    // first field-variable qualifier.
                    bool replaced = false;
                    foreach (var qualifier in result)
                    {
                        if (RemoveQualifers.Any(fieldQual => qualifier.Contains(fieldQual)))
                        {
                            if (!replaced)
                            {
                                processed.Append(FIELD_VARIABLE_COMPATIBLE);
                                replaced = true;
                            }
                            // A field-variable piece is otherwise dropped. Its closing
                            // "[/qual][/tbl]" and anything after it are kept so the entry stays
                            // closed.
                            var idx = qualifier.IndexOf("[/qual][/tbl]", StringComparison.Ordinal);
                            if (idx > 0)
                                processed.Append(qualifier.Substring(idx));
                        }
                        else
                        {
                            processed.Append("%$%$");
                            processed.Append(qualifier);
                        }
                    }
                    // Each path writes the first piece with a leading "%$%$": a kept piece gets it
                    // explicitly and a replaced one gets it through FIELD_VARIABLE_COMPATIBLE.
                    // Regex.Split yields at least one piece, so stripping four characters is
                    // always valid. Example: the pieces "[tbl]T[qual]A%:%:1", "Field Variable
                    // Temperature%:%:Yes%:%:No%,%,Yes" and "Field Variable
                    // _FVShearAngle%:%:No%:%:No%,%,Yes[/qual][/tbl]" give
                    // "[tbl]T[qual]A%:%:1%$%$Field Variable
                    // Compatible%:%:True...Cached%:%:False[/qual][/tbl]".
                    winningEntityExpression.Append(processed.ToString().Substring("%$%$".Length));
                    winningEntityExpression.Append("$$");
                }
                // The old value is removed only after every entry is rebuilt.
                storage.DeleteValue(ADAPTED_ENTITY_MAP);
                // Removes the trailing "$$". An empty map is written back empty.
                storage.WriteString(ADAPTED_ENTITY_MAP, winningEntityExpression.ToString(0, Math.Max(0, winningEntityExpression.Length - "$$".Length)));
            }

            return false;
        }
    }
}
