/*
 * Supplies two migration handlers that give Specific Heat a Constant Pressure definition in
 * Engineering Data projects. The project handler works on saved storage. For each Engineering Data
 * container it splits the AdaptedEntityMap string on "$$", rewrites entries for a Specific Heat
 * property or variable table whose Definition value is empty, and writes the rejoined map back.
 * The script handler works on recorded commands instead: tabular-data commands on the Specific
 * Heat table get a SheetName and a Definition sheet qualifier, and property commands named
 * Specific Heat get an empty Definition qualifier filled. Both handlers share the version
 * constants and are created through the static factories at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using IronPython.Runtime;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    internal class AddConstantPressureDefinitionMethodToSpecificHeat
    {
        /// <summary>
        /// Both constructors assign these as the persistable model and framework versions that the
        /// migration targets.
        /// </summary>
        private const string TARGET_ED_VERSION = "18.2.0.34";
        private const string TARGET_FW_VERSION = "18.2.28.0";

        /// <summary>
        /// Persistence-side handler that edits the saved AdaptedEntityMap text of Engineering Data
        /// containers.
        /// </summary>
        private class ProjectHandler : MigrationHandlerBase
        {
            public ProjectHandler()
                : base(Owned.By<Addin>("AddConstantPressureDefinitionMethodToSpecificHeatPropertyMigrationHandler"))
            {
                TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                PersistenceScope = PersistenceScope.WBProject;
                Description = "Migration called to assign Constant Pressure to Specific Heat material property's definition method.";
            }

            /// <summary>
            /// Returns true for the Containers node and defers to the base class for any node other
            /// than Container. It returns false for every Container, whether the container was
            /// rewritten or skipped.
            /// </summary>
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
                if (storage.Name != "Container")
                {
                    return false;
                }
                // A container with no readable container-type, or with any other type, is left
                // untouched.
                MethodResult<string> containerType = storage.TryReadString("container-type");
                if (!containerType.Success)
                {
                    return false;
                }
                if (containerType.ResultObject != "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                {
                    return false;
                }
                // AdaptedEntityMap is one string holding many entries separated by "$$"; a
                // container without it is skipped.
                MethodResult<string> adaptedEntityMapData = storage.TryReadString("AdaptedEntityMap");
                if (!adaptedEntityMapData.Success)
                {
                    return false;
                }
                // RemoveEmptyEntries drops empty pieces, so a map like "a$$$$b" yields two entries
                // and is written back as "a$$b".
                string[] adaptedEntityList = adaptedEntityMapData.ResultObject.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);
                var newAdaptedEntityMapData = new StringBuilder();

                // Bracketed tags such as [typ], [prp] and [tbl] mark fields inside one entry. An
                // entry qualifies when it is a MaterialPropertyData or MaterialVariable entry for
                // the Specific Heat property that also has a Specific Heat table.
                var matchMaterialPropertyData = new Regex("\\[typ\\]MaterialPropertyData\\[/typ\\]");
                var matchMaterialVariableData = new Regex("\\[typ\\]MaterialVariable\\[/typ\\]");
                var matchJustPropertyData = new Regex("\\[prp\\]Specific Heat\\[/prp\\]");
                var matchTable = new Regex("\\[tbl\\]Specific Heat(.*)\\[/tbl\\]");
                // Entries that already say Constant Volume are excluded; matchNothing finds a
                // Definition field whose value between the %:%: and %$%$ markers is empty.
                var matchConstantVolum = new Regex("Definition%:%:Constant Volume\\%\\$\\%\\$");
                var matchNothing = new Regex("Definition\\%:\\%:\\%\\$\\%\\$");

                foreach (string p in adaptedEntityList)
                {
                    string newString = p;

                    bool propertyData = matchMaterialPropertyData.Match(p).Success;
                    bool variableData = matchMaterialVariableData.Match(p).Success;

                    if ((variableData || propertyData) &&
                        matchJustPropertyData.Match(p).Success &&
                        matchTable.Match(p).Success &&
                        (!matchConstantVolum.Match(p).Success)
                       )
                    {
                        // The pattern text is reused with Regex.Replace, so every empty Definition
                        // field in the entry becomes Definition%:%:Constant Pressure%$%$. An entry
                        // whose Definition already holds another value has no empty field to match
                        // and stays as it is.
                        newString = Regex.Replace(p, matchNothing.ToString(), "Definition%:%:Constant Pressure%$%$");
                    }
                    // Every entry is appended, changed or not, followed by a delimiter; the last
                    // delimiter is trimmed when the map is written.
                    newAdaptedEntityMapData.Append(newString);
                    newAdaptedEntityMapData.Append("$$");
                }
                // The old value is removed and the rebuilt map is written under the same key. The
                // Math.Max guard keeps an empty map at length zero: with no entries, 0 minus 2
                // would be -2.
                storage.DeleteValue("AdaptedEntityMap");
                storage.WriteString("AdaptedEntityMap", newAdaptedEntityMapData.ToString(0, Math.Max(0, newAdaptedEntityMapData.Length - "$$".Length)));      //so also need to remove last delimiter of one element of array
                return false;
            }
        }

        /// <summary>
        /// Script-side handler. Recorded commands reach MigrateCommandArgumentValue, which tries
        /// the tabular-data rewrite and then the property rewrite; bound members pass through
        /// unchanged.
        /// </summary>
        private class ScriptHandler : MigrationHandlerBase, IScriptBoundMemberMigrationHandler, IScriptCommandArgumentValueMigrationHandler
        {
            public ScriptHandler()
                : base(Owned.By<Addin>("AddConstantPressureDefinitionMethodToSpecificHeatPropertyScriptHandler"))
            {
                TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                PersistenceScope = PersistenceScope.WBProject;
                Description = "Migration called to include Constant Pressure Definition to Specific Heat.";
            }

            /// <summary>
            /// Resolves the entity that a command argument refers to and returns false outside a
            /// command context. If the argument's spec names an owning entity and the argument
            /// value equals the member path, the owning entity's argument is converted to a
            /// DataReference. If the spec is exactly a DataReferenceSpec, the value is used
            /// directly, or text is parsed as "/type/text:id" and looked up in the project.
            /// </summary>
            public static bool TryGetEntityForMember(CommandInvokeArgumentInfo commandInvokeArgInfo, string memberPath, out DataReference dataReference)
            {
                dataReference = null;
                if (!CurrentContext.IsCommandContext)
                    return false;
                DataSpec spec = commandInvokeArgInfo.GetSpecForArgument(memberPath);
                if (!string.IsNullOrEmpty(spec.PropertyOfEntity) && commandInvokeArgInfo.ArgumentDictionary[memberPath] as string == memberPath)
                {
                    var par = commandInvokeArgInfo.ArgumentDictionary[spec.PropertyOfEntity];
                    dataReference = new DataReferenceSpec().ConvertToImplementationType(par, CurrentContext.AsCommandContext) as DataReference;
                }
                else if (typeof(DataReferenceSpec) == spec.GetType())
                {
                    dataReference = commandInvokeArgInfo.ArgumentDictionary[memberPath] as DataReference;
                    if (dataReference == null)
                    {
                        string parameter = commandInvokeArgInfo.ArgumentDictionary[memberPath].ToString();
                        if (!string.IsNullOrEmpty(parameter))
                        {
                            // Example: "/A/B:C" gives the groups A, B and C. Because the first
                            // group is greedy, extra slashes stay in the type part, and a string
                            // that does not match yields empty groups.
                            string patt = @"\/(.*)\/(.*)\:(.*)";
                            Match ma = Regex.Match(parameter, patt);
                            string type = ma.Groups[1].ToString();
                            string txt = ma.Groups[2].ToString();
                            string i = ma.Groups[3].ToString();
                            // Any exception from building the identifier or looking it up makes
                            // the method return false instead of propagating.
                            try
                            {
                                DataIdentifier id = new DataIdentifier(type, txt, i);
                                if (id != null)
                                {
                                    dataReference = CurrentContext.AsCommandContext.Project.GetDataReference(id) as DataReference;
                                }
                            }
                            catch (Exception)
                            {
                                return false;
                            }
                        }
                    }
                }
                // The result is true whenever one of the paths above produced a non-null
                // reference.
                return dataReference != null;
            }

            /// <summary>
            /// Matches any command name that contains TabularData.
            /// </summary>
            readonly static Regex tabularDataCommandRegex = new Regex(@".*TabularData.*$");
            /// <summary>
            /// Leaves the out value equal to the input and returns false unless three things hold.
            /// The command name must contain TabularData, its TabularData argument must bind to a
            /// material property named Specific Heat, and any given SheetName must be empty or
            /// Specific Heat. On success it returns a new argument info built from a copy of the
            /// arguments.
            /// </summary>
            private bool TryMigrateTabularDataCommands(CommandInvokeArgumentInfo commandInvokeArgInfo, IProtectedContext commandContext, out CommandInvokeArgumentInfo newCommandInvokeArgInfo)
            {
                newCommandInvokeArgInfo = commandInvokeArgInfo;
                if (!tabularDataCommandRegex.Match(commandInvokeArgInfo.CommandName).Success)
                    return false;

                // Find the command's table data target
                ArgumentDictionary newArguments = new ArgumentDictionary(commandInvokeArgInfo.ArgumentDictionary);
                DataReference tableDataDataRef;
                if (TryGetEntityForMember(commandInvokeArgInfo, "TabularData", out tableDataDataRef))
                {
                    // A reference that does not bind to a material property ends the migration for
                    // this command.
                    MaterialPropertyClass materialPropertyObject = commandContext.Project.TryBind<MaterialPropertyClass>(tableDataDataRef);
                    if (materialPropertyObject == null)
                        return false;

                    string tabularDataPropName = (materialPropertyObject as Melviren.TabularData.ITabularData).Name;
                    if (!tabularDataPropName.Equals("Specific Heat"))
                        return false;

                    // add the sheet name if it does not exist
                    object oSheetName;
                    // An empty or missing SheetName is set to the property name. A different sheet
                    // name means the command targets another sheet, so it is left alone.
                    if (newArguments.TryGetValue("SheetName", out oSheetName))
                    {
                        var sheetName = oSheetName as string;
                        if (string.IsNullOrEmpty(sheetName))
                        {
                            newArguments["SheetName"] = tabularDataPropName;
                        }
                        else
                        {
                            if (!sheetName.Equals("Specific Heat"))
                                return false;
                        }
                    }
                    else
                    {
                        newArguments.Add("SheetName", tabularDataPropName);
                    }

                    // A freshly created collection. Its active qualifiers seed the fallback
                    // dictionary when the existing SheetQualifiers value is neither a Python
                    // dictionary nor a string dictionary.
                    IQualifierColl newColl = new QualifierCollClass();
                    // add the sheet qualifiers if they do not exist
                    if (!newArguments.ContainsKey("SheetQualifiers"))
                    {
                        // Without SheetQualifiers, the command gets Definition set to Constant
                        // Pressure and an empty Behavior.
                        Dictionary<string, string> constantPressureQualifiers = new Dictionary<string, string>{
                            { "Definition", "Constant Pressure" },
                            { "Behavior", string.Empty }
                        };
                        newArguments.Add("SheetQualifiers", constantPressureQualifiers);
                    }
                    else
                    {
                        IDictionary<string, string> existingQualifiers = null;
                        // Python dictionaries are converted to .NET generic dictionaries for use.
                        PythonDictionary pySheetQualifiersDict = newArguments["SheetQualifiers"] as PythonDictionary;
                        if (pySheetQualifiersDict != null)
                        {
                            existingQualifiers = new Dictionary<string, string>();
                            // Each pair is copied into a .NET dictionary, so script values and
                            // .NET values go through the same string-keyed logic below.
                            foreach (var keyValPair in pySheetQualifiersDict)
                            {
                                existingQualifiers[keyValPair.Key as string] = keyValPair.Value as string;
                            }
                        }
                        else
                            existingQualifiers = newArguments["SheetQualifiers"] as IDictionary<string, string>;

                        IDictionary<string, string> newQualifiers = existingQualifiers ?? new Dictionary<string, string>(QualifierCollHelper.ActiveQualifierColl(newColl.Iterator));
                        // Definition is filled only when the key is present with a null or empty
                        // value; a missing key, or one with another value, is kept.
                        if (newQualifiers.ContainsKey("Definition") && string.IsNullOrEmpty(newQualifiers["Definition"]))
                        {
                            newQualifiers["Definition"] = "Constant Pressure";
                        }
                        newArguments["SheetQualifiers"] = newQualifiers;
                    }

                    // The rebuilt arguments are wrapped with the original command name and spec.
                    newCommandInvokeArgInfo = new CommandInvokeArgumentInfo(commandInvokeArgInfo.CommandName, newArguments, commandInvokeArgInfo.CommanSpec);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// propertyDataRegEx matches names that contain Property followed later by Data; the
            /// other two together match names that end in Property and contain Create.
            /// </summary>
            readonly static Regex propertyDataRegEx = new Regex(@".*Property.*Data.*$");
            readonly static Regex propertyRegex = new Regex(@".*Property$");
            readonly static Regex createRegex = new Regex(@"Create");
            /// <summary>
            /// Handles property commands whose Name argument is Specific Heat. It fills an empty
            /// Definition qualifier with Constant Pressure and stores the active qualifiers back
            /// under Qualifiers. It returns false, with the input unchanged, when the name pattern
            /// does not match, Name is absent, or Name is something else.
            /// </summary>
            private bool TryMigratePropertyCommands(CommandInvokeArgumentInfo commandInvokeArgInfo, IProtectedContext commandContext, out CommandInvokeArgumentInfo newCommandInvokeArgInfo)
            {
                newCommandInvokeArgInfo = commandInvokeArgInfo;
                Match propertyDataMatches = propertyDataRegEx.Match(commandInvokeArgInfo.CommandName);
                bool propertyWithCreateMatches = propertyRegex.Match(commandInvokeArgInfo.CommandName).Success && createRegex.Match(commandInvokeArgInfo.CommandName).Success;
                if (!propertyDataMatches.Success && !propertyWithCreateMatches)
                    return false;

                // find the property name
                ArgumentDictionary newArguments = new ArgumentDictionary(commandInvokeArgInfo.ArgumentDictionary);
                object oPropertyName;
                if (newArguments.TryGetValue("Name", out oPropertyName))
                {
                    if (!(oPropertyName as string).Equals("Specific Heat"))
                        return false;

                    // add/update qualifiers if the name is specific heat
                    object property1Qualifiers;
                    IDictionary<string, string> existingQualifiers = null;
                    // A missing Qualifiers argument starts from an empty dictionary.
                    if (newArguments.TryGetValue("Qualifiers", out property1Qualifiers))
                    {
                        // Python dictionaries are converted to .NET generic dictionaries for use.
                        PythonDictionary pyQualifiersDict = property1Qualifiers as PythonDictionary;
                        if (pyQualifiersDict != null)
                        {
                            existingQualifiers = new Dictionary<string, string>();
                            foreach (var keyValPair in pyQualifiersDict)
                            {
                                existingQualifiers[keyValPair.Key as string] = keyValPair.Value as string;
                            }
                        }
                        else
                            existingQualifiers = property1Qualifiers as IDictionary<string, string>;
                    }
                    else
                    {
                        existingQualifiers = new Dictionary<string, string>();
                    }
                    // The dictionary becomes a qualifier collection so that Definition can be
                    // found by name; only a Definition that is present but empty is changed.
                    var qualColl = QualifierCollHelper.CreateQualifierColl(existingQualifiers, true) as QualifierCollClass;
                    QualifierClass defClass = qualColl.GetByName("Definition") as QualifierClass;
                    if (defClass != null && string.IsNullOrEmpty(defClass.Qualification))
                    {
                        defClass.Qualification = "Constant Pressure";
                    }
                    // The active qualifiers of the collection replace the original Qualifiers
                    // value in the copied arguments.
                    newArguments["Qualifiers"] = QualifierCollHelper.ActiveQualifierColl(qualColl.Iterator);
                    newCommandInvokeArgInfo = new CommandInvokeArgumentInfo(commandInvokeArgInfo.CommandName, newArguments, commandInvokeArgInfo.CommanSpec);
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Tabular-data commands are tried before property commands, and the first rewrite that
            /// succeeds is returned; otherwise the original argument info comes back unchanged.
            /// </summary>
            public CommandInvokeArgumentInfo MigrateCommandArgumentValue(CommandInvokeArgumentInfo commandInvokeArgInfo, IProtectedContext commandContext)
            {
                CommandInvokeArgumentInfo newCommandInvokeArgInfo;
                if (TryMigrateTabularDataCommands(commandInvokeArgInfo, commandContext, out newCommandInvokeArgInfo))
                    return newCommandInvokeArgInfo;
                if (TryMigratePropertyCommands(commandInvokeArgInfo, commandContext, out newCommandInvokeArgInfo))
                    return newCommandInvokeArgInfo;

                return commandInvokeArgInfo;
            }

            /// <summary>
            /// Bound members need no change for this migration and are returned as given.
            /// </summary>
            public BoundMemberInfo MigrateBoundMember(BoundMemberInfo boundMemberInfo, IProtectedContext commandContext)
            {
                return boundMemberInfo;
            }
        }

        /// <summary>
        /// Each factory returns a new handler instance, so callers never see the private handler
        /// types.
        /// </summary>
        internal static MigrationHandlerBase ProjectMigration()
        {
            return new ProjectHandler();
        }
        internal static MigrationHandlerBase ScriptMigration()
        {
            return new ScriptHandler();
        }
    }
}
