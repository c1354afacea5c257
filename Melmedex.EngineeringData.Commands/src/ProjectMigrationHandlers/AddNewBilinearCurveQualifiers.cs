/*
 * Rewrites the AdaptedEntityMap of Engineering Data containers in stored projects so that each
 * Bilinear S-N Curve qualifier block gains a "Derive from" qualifier. ProjectHandler splits the
 * map on "$$" and replaces one fixed encoded block in every entry by plain text substitution. It
 * then joins the entries again and writes the map back in place of the old value.
 */
using System;
using System.Text;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.EngineeringData.Commands;
using Melmedex.Utilities;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    internal class AddNewBilinearCurveQualifiers
    {
        private const string TARGET_ED_VERSION = "18.1.0.132";
        private const string TARGET_FW_VERSION = "18.1.433.0";
        private const string EDA_PROJECT_CONTAINER_TYPE = @"Melmedex.EngineeringData.Commands.Addin:Engineering Data";
        private const string ADAPTED_ENTITY_MAP = @"AdaptedEntityMap";
        /// <summary>
        /// REPLACE is the exact Bilinear S-N Curve block with an empty Behavior, in the escaped
        /// form stored in the map. ADDITIONAL_QUALIFIERS is the same block with a "Derive from"
        /// qualifier appended after Behavior.
        /// </summary>
        private const string ADDITIONAL_QUALIFIERS = @"[tbl]S-N Curve[qual]Definition%:%:Bilinear%$%$Behavior%:%:%$%$Derive from%:%:Coefficients and Exponents%:%:Coefficients and Exponents%,%,Transition Point[/qual][/tbl]";
        private const string REPLACE = @"[tbl]S-N Curve[qual]Definition%:%:Bilinear%$%$Behavior%:%:[/qual][/tbl]";

        private class ProjectHandler : MigrationHandlerBase
        {
            public ProjectHandler() : base(Owned.By<Addin>(@"AddNewBilinearCurveQualifiers"))
            {
                this.TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                this.TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                this.PersistenceScope = PersistenceScope.Project;
                this.Description = "Migration called to include new Qualifier 'Derive From' to Bilinear SN Curve property";
            }

            /// <summary>
            /// The Containers node returns true, and other non-Container nodes go to the base
            /// Visit. A Container returns false in every case: when it has a different type, when
            /// it has no map, and after its map is rewritten.
            /// </summary>
            public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
            {
                if (storage.Name == @"Containers")
                {
                    return true;
                }
                else if (storage.Name == @"Container")
                {
                    MethodResult<string> containerType = storage.TryReadString(@"container-type");
                    if (!containerType.Success || containerType.ResultObject != EDA_PROJECT_CONTAINER_TYPE) 
                    {
                        return false;
                    }

                    StringBuilder newAdaptedEntityMapStr = new StringBuilder();
                    MethodResult<string> mapping = storage.TryReadString(ADAPTED_ENTITY_MAP);
                    if (!mapping.Success)
                    {
                        return false;
                    }

                    const string CHARS_SEP = @"$$";
                    string[] entities = mapping.ResultObject.Split(new[] { CHARS_SEP }, StringSplitOptions.RemoveEmptyEntries);
                    
                    foreach (string entity in entities)
                    {
                        // Replace matches the whole block ordinally, so an entry that differs in
                        // any character, including a non-empty Behavior, is kept unchanged. A
                        // migrated entry no longer contains REPLACE, so running the handler again
                        // leaves it alone.
                        string newEntity = entity.Replace(REPLACE, ADDITIONAL_QUALIFIERS);
                        newAdaptedEntityMapStr.Append(newEntity);
                        newAdaptedEntityMapStr.Append(CHARS_SEP);
                    }
                    // The old value is deleted before the rebuilt string is written under the same
                    // name.
                    storage.DeleteValue(ADAPTED_ENTITY_MAP);
                    // Drops the final "$$". An empty map leaves the builder empty and an empty
                    // string is written.
                    storage.WriteString(ADAPTED_ENTITY_MAP, newAdaptedEntityMapStr.ToString(0, Math.Max(0, newAdaptedEntityMapStr.Length - CHARS_SEP.Length)));
                    return false;
                }
                return base.Visit(storage, context);
            }
        }

        /// <summary>
        /// Each call returns a new handler instance.
        /// </summary>
        internal static MigrationHandlerBase ProjectMigration()
        {
            return new ProjectHandler();
        }
    }
}
