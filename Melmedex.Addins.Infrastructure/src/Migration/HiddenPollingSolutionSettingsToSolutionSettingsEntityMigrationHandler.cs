using System;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Persistence;
using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.Migration
{
  /// <summary>
  /// Retypes hidden polling solution settings objects to solution settings entities.
  /// This migration class will convert Hidden to real node name for storage.
  /// </summary>
  public sealed class HiddenPollingSolutionSettingsToSolutionSettingsEntityMigrationHandler : AddinMigrationHandlerBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="HiddenPollingSolutionSettingsToSolutionSettingsEntityMigrationHandler"/> class.
    /// </summary>
    /// <param name="fullyQualifiedHandlerName">Name of the fullyQualifiedHandler.</param>
    /// <param name="scope">The scope.</param>
    /// <param name="targetContainerType">Type of the target container.</param>
    /// <param name="targetFrameworkVersion">The target framework version.</param>
    /// <param name="targetPersistableModelVersion">The target persistable model version.</param>
    public HiddenPollingSolutionSettingsToSolutionSettingsEntityMigrationHandler(string fullyQualifiedHandlerName, PersistenceScope scope, string targetContainerType, Version targetFrameworkVersion, Version targetPersistableModelVersion)
        : base(fullyQualifiedHandlerName, scope, targetContainerType, targetFrameworkVersion, targetPersistableModelVersion)
    {
    }

    /// <inheritdoc/>
    public override void VisitObject(IStorageObjectWriter writerObject, XmlStorageVisitorContext context, string currentContainerType, string currentContainerName)
    {
      // Any sub-name containing "SolutionSettings" matches, including the hidden polling variant.
      if (writerObject.SubName.Contains("SolutionSettings"))
      {
        var classTypeResult = writerObject.TryReadString("class-type");
        if (!classTypeResult.Success)
        {
          throw new InvalidOperationException("Could not read the class-type information");
        }

        // Already converted properly previously
        if (classTypeResult.ResultObject.Contains("/SolutionSettings"))
        {
          return;
        }

        // The data entity is retyped before the type spec is edited; the class type read above is
        // still used for the polling branch.
        RetypeDynamicDataEntity(writerObject, "Melmedex.JobManager.Data.SolutionSettingsEntity, JobManager", "SolutionSettings", "SolutionSettings");

        var typeSpecResult = writerObject.TryReadString("type-spec");

        if (!typeSpecResult.Success)
        {
          throw new InvalidOperationException("Could not read the type-spec information");
        }

        System.Collections.IDictionary typeSpec = ScriptSyntaxHelper.ConvertStringToDictionary(typeSpecResult.ResultObject);

        // The base chain drops HiddenPollingSolutionSettings, leaving only SolutionSettings and
        // DataEntity.
        typeSpec = RetypeTypeSpec(typeSpec, "Melmedex.JobManager.Data.SolutionSettingsTypeSpec, JobManager", "solutionSettings", new string[] { "SolutionSettings", "DataEntity" });

        // Polling properties, which the hidden handlers set to System, are made visible to any
        // user again.
        if (classTypeResult.ResultObject.Contains("HiddenPollingSolutionSettings"))
        {
          typeSpec = ChangePropertySpecValue(typeSpec, "EnablePolling", "Exposure", "AnyUser");
          typeSpec = ChangePropertySpecValue(typeSpec, "PollingInterval", "Exposure", "AnyUser");
        }

        writerObject.WriteString("type-spec", FixedConvertDictionaryToString(typeSpec));
      }
    }
  }
}
