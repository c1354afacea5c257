/*
 * Retypes a visited solution settings object to the hidden polling solution settings entity and
 * type-spec under the Rsm.Data namespace. VisitObject checks the class-type and returns early for
 * objects that are already converted. Otherwise it rewrites the class-type, parses the type-spec
 * string into a dictionary, retypes it, edits the property specs chosen by the old class name and
 * stores the result. If either the class-type or the type-spec cannot be read, VisitObject throws
 * InvalidOperationException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Persistence;
using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.Migration
{
  /// <summary>
  /// Retypes solution settings objects to hidden polling solution settings. This migration handler
  /// will keep the External Data Node type, but update the Class type, and Properties that fit each use.
  /// </summary>
  public sealed class DefaultOrLocalOnlyToHiddenSolutionSettingsMigrationHandlerBeforeRelease15 : AddinMigrationHandlerBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="DefaultOrLocalOnlyToHiddenSolutionSettingsMigrationHandlerBeforeRelease15"/> class.
    /// </summary>
    /// <param name="fullyQualifiedHandlerName">Name of the fullyQualifiedHandler.</param>
    /// <param name="scope">The scope.</param>
    /// <param name="targetContainerType">Type of the target container.</param>
    /// <param name="targetFrameworkVersion">The target framework version.</param>
    /// <param name="targetPersistableModelVersion">The target persistable model version.</param>
    public DefaultOrLocalOnlyToHiddenSolutionSettingsMigrationHandlerBeforeRelease15(string fullyQualifiedHandlerName, PersistenceScope scope, string targetContainerType, Version targetFrameworkVersion, Version targetPersistableModelVersion)
        : base(fullyQualifiedHandlerName, scope, targetContainerType, targetFrameworkVersion, targetPersistableModelVersion)
    {
    }

    /// <inheritdoc/>
    public override void VisitObject(IStorageObjectWriter writerObject, XmlStorageVisitorContext context, string currentContainerType, string currentContainerName)
    {
      // Matches any SubName containing SolutionSettings, including the local-only and hidden
      // polling names, which the class-type tests below then separate.
      if (writerObject.SubName.Contains("SolutionSettings"))
      {
        var classTypeResult = writerObject.TryReadString("class-type");
        if (!classTypeResult.Success)
        {
          throw new InvalidOperationException("Could not read the class-type information");
        }

        // Already converted properly previously
        if (classTypeResult.ResultObject.Contains("HiddenPollingSolutionSettings"))
        {
          // Returning here means a second run over an already converted object leaves it as it is.
          return;
        }

        // Only the class-type is rewritten here. The class name tested by the branches below comes
        // from classTypeResult, which was read before this call.
        RetypeDynamicDataEntity(writerObject, "Melmedex.Addins.Infrastructure.Rsm.Data.HiddenPollingSolutionSettingsEntity, Melviren.Addins.Infrastructure", "HiddenPollingSolutionSettings", "SolutionSettings");

        var typeSpecResult = writerObject.TryReadString("type-spec");

        if (!typeSpecResult.Success)
        {
          throw new InvalidOperationException("Could not read the type-spec information");
        }

        System.Collections.IDictionary typeSpec = ScriptSyntaxHelper.ConvertStringToDictionary(typeSpecResult.ResultObject);

        typeSpec = RetypeTypeSpec(typeSpec, "Melmedex.Addins.Infrastructure.Rsm.Data.HiddenPollingSolutionSettingsTypeSpec, Melviren.Addins.Infrastructure", "solutionSettings", new string[] { "HiddenPollingSolutionSettings", "SolutionSettings", "DataEntity" });

        // Here we also need to change the type spec of the contained objects, mostly enabling possible values
        if (classTypeResult.ResultObject.Contains("LocalOnlySolutionSettingsEntity"))
        {
          // Local-only objects have their SolveManager and Queue specs made writable. This test
          // must come before the SolutionSettingsEntity test, because a
          // LocalOnlySolutionSettingsEntity name contains that text too.
          typeSpec = ChangePropertySpecValue(typeSpec, "SolveManager", "Access", "UserWritable");
          typeSpec = ChangePropertySpecValue(typeSpec, "SolveManager", "IsReadOnly", "False");
          // A null host list becomes an empty one, so both OptionLabels and Options receive an
          // empty list. The default host is localhost, and AllowArbitraryInput is True.
          IEnumerable<string> rsmHosts = Melmedex.JobManager.SolveManagerUtilities.GetSolveManagerHostsFromLocalRSM(true);
          if (rsmHosts == null)
          {
            rsmHosts = new List<string>();
          }

          typeSpec = ChangePropertySpecValue(typeSpec, "SolveManager", "OptionLabels", rsmHosts);
          typeSpec = ChangePropertySpecValue(typeSpec, "SolveManager", "Options", rsmHosts);
          typeSpec = ChangePropertySpecValue(typeSpec, "SolveManager", "Default", "localhost");
          typeSpec = ChangePropertySpecValue(typeSpec, "SolveManager", "AllowArbitraryInput", "True");

          typeSpec = ChangePropertySpecValue(typeSpec, "Queue", "Access", "UserWritable");
          typeSpec = ChangePropertySpecValue(typeSpec, "Queue", "IsReadOnly", "False");
          typeSpec = ChangePropertySpecValue(typeSpec, "Queue", "Default", "Local");
          // Queue names get the same null-to-empty handling. Queue receives OptionLabels but no
          // Options, and its Default is Local.
          IEnumerable<string> queues = Melmedex.JobManager.SolveManagerUtilities.GetRsmQueueNames();
          if (queues == null)
          {
            queues = new List<string>();
          }

          typeSpec = ChangePropertySpecValue(typeSpec, "Queue", "OptionLabels", queues);
          // Removing both limitation specs leaves local-only objects without
          // LimitationSolveManager and LimitationQueue.
          typeSpec = RemovePropertySpec(typeSpec, "LimitationSolveManager");
          typeSpec = RemovePropertySpec(typeSpec, "LimitationQueue");
        }
        else if (classTypeResult.ResultObject.Contains("SolutionSettingsEntity"))
        {
          // Other solution settings entities get System exposure on EnablePolling and
          // PollingInterval and a third UpdateOption entry. The labels match the options by index,
          // so "Submit to Remote Solve Manager" maps to RemoteSolveManager.
          typeSpec = ChangePropertySpecValue(typeSpec, "EnablePolling", "Exposure", "System");
          typeSpec = ChangePropertySpecValue(typeSpec, "PollingInterval", "Exposure", "System");
          typeSpec = ChangePropertySpecValue(typeSpec, "UpdateOption", "OptionLabels", new string[] { "Run in Foreground", "Run in Background", "Submit to Remote Solve Manager" });
          typeSpec = ChangePropertySpecValue(typeSpec, "UpdateOption", "Options", new string[] { "Foreground", "Background", "RemoteSolveManager" });
        }

        // Runs for either branch and also when no class check matched; in that last case the
        // stored spec carries only the retype.
        writerObject.WriteString("type-spec", FixedConvertDictionaryToString(typeSpec));
      }
    }
  }
}
