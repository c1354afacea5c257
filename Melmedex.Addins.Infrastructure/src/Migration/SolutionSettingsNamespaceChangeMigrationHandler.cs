/*
 * Moves stored SolutionSettings entities from the Rsm namespace to the Solving namespace. For an
 * object whose sub-name contains SolutionSettings, the class-type selects the new entity and
 * type-spec class names. The entity is retyped, and the type-spec dictionary is retyped and
 * written back. Class types outside the two listed are left unchanged, while a missing class-type
 * or type-spec throws InvalidOperationException.
 */
namespace Melmedex.Addins.Infrastructure.Migration
{
    using System;
    using Melmedex.Core.Addins;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Persistence;
    using Melmedex.Core.Persistence.Migration;
    using Melmedex.Utilities;

    public sealed class SolutionSettingsNamespaceChangeMigrationHandler : AddinMigrationHandlerBase
    {
        public SolutionSettingsNamespaceChangeMigrationHandler(
            string fullyQualifiedHandlerName,
            PersistenceScope scope,
            string targetContainerType,
            Version targetFrameworkVersion,
            Version targetPersistableModelVersion)
            : base(fullyQualifiedHandlerName, scope, targetContainerType, targetFrameworkVersion, targetPersistableModelVersion)
        {
        }

        public override void VisitObject(IStorageObjectWriter writerObject, XmlStorageVisitorContext context, string currentContainerType, string currentContainerName)
        {
            if (writerObject.SubName.Contains("SolutionSettings"))
            {
                var classTypeResult = writerObject.TryReadString("class-type");
                if (!classTypeResult.Success)
                {
                    throw new InvalidOperationException("Could not read the class-type information");
                }

                string newEntityTypeName;
                string newTypeSpecTypeName;
                // The match is exact on the full type name, assembly part included, and each case
                // maps to the same class name under Solving.
                switch (classTypeResult.ResultObject)
                {
                    case "Melmedex.Addins.Infrastructure.Rsm.Data.HiddenPollingSolutionSettingsEntity, Melviren.Addins.Infrastructure":
                        newEntityTypeName =
                            "Melmedex.Addins.Infrastructure.Solving.Data.HiddenPollingSolutionSettingsEntity, Melviren.Addins.Infrastructure";
                        newTypeSpecTypeName =
                            "Melmedex.Addins.Infrastructure.Solving.Data.HiddenPollingSolutionSettingsTypeSpec, Melviren.Addins.Infrastructure";
                        break;
                    case "Melmedex.Addins.Infrastructure.Rsm.Data.LocalOnlySolutionSettingsEntity, Melviren.Addins.Infrastructure":
                        newEntityTypeName =
                            "Melmedex.Addins.Infrastructure.Solving.Data.LocalOnlySolutionSettingsEntity, Melviren.Addins.Infrastructure";
                        newTypeSpecTypeName =
                            "Melmedex.Addins.Infrastructure.Solving.Data.LocalOnlySolutionSettingsTypeSpec, Melviren.Addins.Infrastructure";
                        break;
                    default:
                        // Any other class type, including one already in the Solving namespace,
                        // returns with the object untouched.
                        return;
                }

                RetypeDynamicDataEntity(writerObject, newEntityTypeName, "SolutionSettings", "SolutionSettings");

                // type-spec is read after RetypeDynamicDataEntity, so this step works on whatever
                // that call left there. A read failure throws after the entity has already been
                // retyped.
                var typeSpecResult = writerObject.TryReadString("type-spec");
                if (!typeSpecResult.Success)
                {
                    throw new InvalidOperationException("Could not read the type-spec information");
                }
                System.Collections.IDictionary typeSpecDict = ScriptSyntaxHelper.ConvertStringToDictionary(typeSpecResult.ResultObject);
                typeSpecDict = AddinMigrationHandlerBase.RetypeTypeSpec(typeSpecDict, newTypeSpecTypeName);

                // The retyped dictionary is turned back into text with
                // FixedConvertDictionaryToString and written over the old type-spec.
                writerObject.WriteString("type-spec", AddinMigrationHandlerBase.FixedConvertDictionaryToString(typeSpecDict));
            }
        }

    }
}
