/*
 * Rewrites the saved AdaptedEntityMap of the Engineering Data container during project migration,
 * so that anisotropic Elasticity entries carry extra qualifiers. ProjectMigration returns a
 * ProjectHandler, whose constructor sets the target versions and the active-project scope. Its
 * Visit acts only on a Container node of the Engineering Data type. It splits that node's map on
 * "$$" and rewrites the Anisotropic Definition qualifier block of each Elasticity entry typed as
 * property data or variable. It then deletes the old value and writes the rejoined map in its
 * place.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Melmedex.Core.Persistence;
using Melmedex.Utilities;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.DataModel.ProjectSystem;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    internal class AddFormatAndDimensionQualifiersToAnisotropicElasticity
    {
        #region Constants

        private const string TARGET_ED_VERSION = "21.1.0.134";

        private const string TARGET_FW_VERSION = "21.1.131.0";

        #endregion

        #region Project Handler

        /// <summary>
        /// Method to migrate engineering data used in project.
        /// </summary>
        /// <returns>migrationHandlerBase</returns>
        internal static MigrationHandlerBase ProjectMigration()
        {
            return new ProjectHandler();
        }

        /// <summary>
        /// Project Handler
        /// </summary>
        private class ProjectHandler : MigrationHandlerBase
        {
            /// <summary>
            /// Ctor for Project Handler
            /// </summary>
            public ProjectHandler()
                : base(Owned.By<Addin>("AddFormatAndDimensionQualifiersToAnisotropicElasticityMigrationHandler"))
            {
                TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                PersistenceScope = PersistenceScope.ActiveProject;
                Description = "Migration called to add Format and Dimensions to Anisotropic Elasticity's definition method.";
            }

            /// <summary>
            /// Method to migrate engineering data
            /// </summary>
            /// <param name="storage">storage</param>
            /// <param name="context">context</param>
            /// <returns>bool</returns>
            public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
            {
                // The Containers parent and any node not named Container return true untouched. A
                // Container of another type, or one without an AdaptedEntityMap, returns false
                // with no change.
                if (storage.Name == "Containers")
                {
                    return true;
                }

                if (storage.Name != "Container")
                {
                    return true;
                }

                var containerNode = storage;

                var containerType = containerNode.TryReadString("container-type");

                if (!containerType.Success)
                {
                    return false;
                }
                if (containerType.ResultObject != "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                {
                    return false;
                }

                MethodResult<string> migrList = containerNode.TryReadString("AdaptedEntityMap");

                if (!migrList.Success)
                {
                    return false;
                }
                // RemoveEmptyEntries drops empty pieces, so a map such as "A$$$$B" is written back
                // as "A$$B".
                string[] adaptMap = migrList.ResultObject.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);

                var newAdaptMap = new StringBuilder();
                Regex rxData = new Regex(@"\[typ\]MaterialPropertyData\[/typ\]");
                Regex rxPropVar = new Regex(@"\[typ\]MaterialVariable\[/typ\]");
                Regex rxElasticity = new Regex(@"\[prp\]Elasticity\[/prp\]");
                // The trailing .* is greedy, so a match runs from the Anisotropic Definition
                // qualifier to the last [/qual] in the entry. That whole span is replaced by the
                // fixed qualifier text, including any qualifiers that came after it.
                Regex rxOldDefinitionQualifiers = new Regex(@"\[qual\]Definition\%:\%:\%\$\%\$Behavior\%:\%:Anisotropic.*\[/qual\]");

                foreach (string map in adaptMap)
                {
                    string localStr = map;
                    bool ok1 = rxData.Match(map).Success;
                    bool ok2 = rxPropVar.Match(map).Success;

                    // Only entries typed MaterialPropertyData or MaterialVariable that name the
                    // Elasticity property are touched. Among those, entries whose Definition is
                    // not the Anisotropic form pass through unchanged because the qualifier
                    // pattern does not match.
                    if ((ok2 || ok1) && rxElasticity.Match(map).Success)
                    {
                        localStr = Regex.Replace(localStr, rxOldDefinitionQualifiers.ToString(), "[qual]Definition%:%:%$%$" +
                            "Behavior%:%:Anisotropic%$%$Matrix Type%:%:Stiffness%:%:Compliance%,%,Stiffness%$%$Format%:%:" +
                            "MAPDL%:%:IEEE%,%,MAPDL[/qual]");
                    }
                    newAdaptMap.Append(localStr);
                    newAdaptMap.Append("$$");
                }

                // Remove the old adapted map
                storage.DeleteValue("AdaptedEntityMap");
                // Write the new adapted map
                storage.WriteString("AdaptedEntityMap", newAdaptMap.ToString(0, Math.Max(0, newAdaptMap.Length - "$$".Length)));

                return false;
            }
        }

        #endregion
    }
}
