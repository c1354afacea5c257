using System;
using System.Collections;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Persistence;
using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.Migration
{
  /// <summary>
  /// Adds the RsmUserString parameter to the type spec of solution settings and hidden polling solution settings objects,
  /// or updates its context and label when it is already present.
  /// </summary>
  public class AddRsmUserStringSpecToSolutionSettingsAndHiddenPollingObjects : AddinMigrationHandlerBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AddRsmUserStringSpecToSolutionSettingsAndHiddenPollingObjects"/> class.
    /// </summary>
    /// <param name="fullyQualifiedHandlerName">Name of the fullyQualifiedHandler.</param>
    /// <param name="scope">The scope.</param>
    /// <param name="targetContainerType">Type of the target container.</param>
    /// <param name="targetFrameworkVersion">The target framework version.</param>
    /// <param name="targetPersistableModelVersion">The target persistable model version.</param>
    public AddRsmUserStringSpecToSolutionSettingsAndHiddenPollingObjects(string fullyQualifiedHandlerName, PersistenceScope scope, string targetContainerType, Version targetFrameworkVersion, Version targetPersistableModelVersion)
      : base(fullyQualifiedHandlerName, scope, targetContainerType, targetFrameworkVersion, targetPersistableModelVersion)
    {
    }

    /// <summary>
    /// Object creation method.
    /// </summary>
    /// <typeparam name="TAddinType">The addin type.</typeparam>
    /// <param name="targetContainerType">Type of the target container.</param>
    /// <param name="targetFrameworkVersion">The target framework version.</param>
    /// <param name="targetPersistableModelVersion">The target persistable model version.</param>
    public static MigrationHandlerBase NewInstance<TAddinType>(string targetContainerType, Version targetFrameworkVersion, Version targetPersistableModelVersion) where TAddinType : Core.Addins.PersistableAddinBase
    {
      return new AddRsmUserStringSpecToSolutionSettingsAndHiddenPollingObjects(
      Melmedex.Utilities.Owned.By<TAddinType>(typeof(AddRsmUserStringSpecToSolutionSettingsAndHiddenPollingObjects).Name), PersistenceScope.Shared, targetContainerType, targetFrameworkVersion, targetPersistableModelVersion);
    }

    /// <inheritdoc/>
    public override void VisitObject(IStorageObjectWriter writerObject, XmlStorageVisitorContext context, string currentContainerType, string currentContainerName)
    {
      // Substring matching means any object whose sub-name contains "SolutionSettings" qualifies,
      // so the first and third tests are already covered by the second.
      if (writerObject.SubName.Contains("LocalOnlySolutionSettings") || writerObject.SubName.Contains("SolutionSettings") || writerObject.SubName.Contains("HiddenPollingSolutionSettings"))
      {
        // The class-type value is only checked for presence; a missing value aborts the migration
        // of the whole file rather than skipping the object.
        if (!writerObject.TryReadString("class-type").Success)
        {
          throw new InvalidOperationException("Could not read the class-type information");
        }

        var typeSpecResult = writerObject.TryReadString("type-spec");

        if (!typeSpecResult.Success)
        {
          throw new InvalidOperationException("Could not read the type-spec information");
        }
        // The type spec is stored as a script-syntax string, so it is parsed into a dictionary,
        // edited, and serialized back.
        System.Collections.IDictionary typeSpec = ScriptSyntaxHelper.ConvertStringToDictionary(typeSpecResult.ResultObject);
        // A type spec without a Members entry is left untouched and nothing is written back.
        if (typeSpec.Contains("Members"))
        {
          var members = ScriptSyntaxHelper.ConvertStringToDictionary((string)typeSpec["Members"]);
          // Running the handler twice is harmless: the second pass takes the else branch and
          // rewrites Context and Label to the same values.
          if (!members.Contains("RsmUserString"))
          {
            // Add PropertySpec for RSM User String
            var rsmUserStringPropertySpec = CreateRsmUserStringDictionary();
            // The new property spec carries null entries; they are turned into "None" on
            // serialization, since null values are not accepted in a type spec.
            typeSpec = AddPropertySpec(typeSpec, "RsmUserString", rsmUserStringPropertySpec);
            // The write must go through the fixing converter so string values get quoted and nulls
            // replaced before storage.
            writerObject.WriteString("type-spec", FixedConvertDictionaryToString(typeSpec));
          }
          else
          {
            // change UpdateOptionInContext
            var context1contextList = new List<string> { "Members", "RsmUserString", "Context" };
            // The Context and Label set here must match the values in
            // CreateRsmUserStringDictionary, so new and existing objects end up with the same
            // spec.
            typeSpec = ChangeValueInTypeSpec(typeSpec, "UpdateOption == 'RemoteSolveManager'", context1contextList);
            var context1labelList = new List<string> { "Members", "RsmUserString", "Label" };
            typeSpec = ChangeValueInTypeSpec(typeSpec, "User String (Beta)", context1labelList);
            writerObject.WriteString("type-spec", FixedConvertDictionaryToString(typeSpec));
          }
        }
      }
    }

    /// <summary>
    /// Creates the rsm user string dictionary.
    /// </summary>
    private static IDictionary CreateRsmUserStringDictionary()
    {
      // All values are strings; "True" and "False" stay unquoted when serialized, every other
      // non-null value gets wrapped in double quotes.
      var dictionary = new Dictionary<string, string>()
          {
            { "SpecType", "Melmedex.Core.DataSpecs.StringSpec" },
            { "Access", "UserWritable" },
            { "Constraints", null },
            { "Exposure", "AnyUser" },
            { "Group", "Solution Process" },
            { "IsOptional", "True" },
            { "Label", "User String (Beta)" },
            { "Usage", "Extrinsic" },
            { "Context", "UpdateOption == 'RemoteSolveManager'" },
            { "Presentation", null },
            { "IsReadOnly", "False" },
            { "IsPersistent", "True" }
          };

      return dictionary;
    }
  }
}
