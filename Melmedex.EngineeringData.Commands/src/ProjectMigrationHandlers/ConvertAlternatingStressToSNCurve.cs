/*
 * Renames the Alternating Stress material property to S-N Curve in two places: stored Engineering
 * Data project entity maps, and recorded script commands. ProjectHandler rewrites each Engineering
 * Data container's AdaptedEntityMap string while the project file is visited. It also adds
 * field-variable qualifiers that carry the old Mean Stress or R-Ratio definition. ScriptHandler
 * changes command names and arguments: the property and sheet names, Definition qualifiers that
 * are cleared, and a Linear or Bilinear definition worked out from the variable names. The two
 * static factory methods are the entry points that hand each handler to the migration framework.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using IronPython.Runtime;
using System.Text;

using Melviren.TabularData;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.Commands;
using Melmedex.Utilities;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Commands.ProjectMigrationHandlers;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    /// <summary>
    /// Migrator handler class for renaming Alternating Stress to S-N Curve, targeting 19.1.0.71
    /// </summary>
    [Melmedex.Utilities.MelvirenInternal]
    internal class ConvertAlternatingStressToSNCurve
    {

        const string TARGET_ED_VERSION = "19.1.0.71";
        const string TARGET_FW_VERSION = "19.1.51.0";

        /// <summary>
        /// Gives a fresh handler for each call; it holds no state between visits, since all working
        /// strings are locals of Visit.
        /// </summary>
        internal static MigrationHandlerBase ProjectMigration()
        {
            return new ProjectHandler();
        }

        internal static MigrationHandlerBase ScriptMigration()
        {
            return new ScriptHandler();
        }

        #region Project Version Migration Handler
        /// <summary>
        /// Handles the migration of the XML file(s) for a project.
        /// </summary>
        private class ProjectHandler : MigrationHandlerBase
        {

            /// <summary>
            /// Targets the same ED and framework versions as ScriptHandler, but reports under its
            /// own owner name.
            /// </summary>
            public ProjectHandler()
                : base(Owned.By<Addin>("ConvertAlternatingStressToSNCurveMigrationHandler_190to191"))
            {
                // We know what project file version and framework we can switch to, but the specific Addin isn't until we actually do the work
                this.TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                this.TargetFrameworkVersion = new Version(TARGET_FW_VERSION);

                this.PersistenceScope = PersistenceScope.Project;
                this.Description = string.Format("Migration called for renaming Alternating Stress to S-N Curve");
            }


            internal const string PROP_NAME_OLD = "[prp]Alternating Stress";
            internal const string PROP_NAME_NEW = "[prp]S-N Curve";
            internal const string VAR_NAME_OLD = "[tbl]Alternating Stress";
            internal const string VAR_NAME_NEW = "[tbl]S-N Curve";
            internal const string DEFINITION_NAME_NEW = "Definition%:%:";
            internal const string MSDEFINITION_NAME_OLD = "Definition%:%:Mean Stress";
            internal const string RRDEFINITION_NAME_OLD = "Definition%:%:R-Ratio";

            /// <summary>
            /// Visits an object and does the migration work.
            /// </summary>
            /// <param name="storage">The storage object being visited.</param>
            /// <returns>
            /// Returns true to have the visitor visit this object's children, false otherwise.
            /// </returns>
            public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
            {
                // Returning true lets the visitor descend from the Containers node to each
                // Container child.
                if (storage.Name == "Containers") // capture the Containers, but process the children as if not here
                {
                    return true;
                }

                // Any other node that is not a Container is handled by the base visitor.
                if (storage.Name != "Container")
                {

                    return base.Visit(storage, context);
                }


                if (storage.Name != "Container")
                {
                    return false;
                }

                //skip if this isn't an EngineeringDataContainer
                var result = storage.TryReadString("container-type");
                // Returning false here and below stops descent for containers that lack a
                // container-type or are not Engineering Data.
                if (!result.Success)
                {
                    return false;
                }

                if (result.ResultObject != "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                {
                    return false;
                }

                //check if this Container has a populated EntityMap (which is all of the adapted objects)
                var adaptResult = storage.TryReadString("AdaptedEntityMap");
                // A container without an AdaptedEntityMap has nothing to rewrite and is left as it
                // is.
                if (!adaptResult.Success)
                {
                    return false;
                }

                // Splitting drops empty entries, so "a$$$$b" yields the two lines "a" and "b".
                string[] lines = adaptResult.ResultObject.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);
                StringBuilder sb = new StringBuilder();
                // These three values are shared across every line of the container, so the last
                // line holding a Mean Stress or R-Ratio definition decides them; if neither
                // appears, all three stay empty strings.
                string mfd = "";
                string mfv = "";
                string mfu = "";
                foreach (string line in lines)
                {
                    string cLine = "";
                    // Replace acts on every occurrence in the line, and the old name has no
                    // closing tag, so it is matched as a prefix.
                    cLine = line.Contains(PROP_NAME_OLD) ? line.Replace(PROP_NAME_OLD, PROP_NAME_NEW) : line;
                    cLine = cLine.Contains(VAR_NAME_OLD) ? cLine.Replace(VAR_NAME_OLD, VAR_NAME_NEW) : cLine;
                    // The old definition text becomes the bare "Definition%:%:" qualifier. The
                    // removed choice is kept as a field variable: Mean Stress with default 0 in
                    // Pa, or R-Ratio with default -1 and no unit.
                    if (cLine.Contains(MSDEFINITION_NAME_OLD))
                    {
                        cLine = cLine.Replace(MSDEFINITION_NAME_OLD, DEFINITION_NAME_NEW);
                        mfd = "Mean Stress";
                        mfv = "0";
                        mfu = "Pa";
                    }
                    if (cLine.Contains(RRDEFINITION_NAME_OLD))
                    {
                        cLine = cLine.Replace(RRDEFINITION_NAME_OLD, DEFINITION_NAME_NEW);
                        mfd = "R-Ratio";
                        mfv = "-1";
                        mfu = ""; 
                    }
                    // Each rewritten line gets a "$$" separator after it, so the builder always
                    // ends with one when it is not empty.
                    sb.Append(cLine + "$$");
                }                   

                // Only the S-N Curve property gets the extra field-variable qualifiers built
                // below.
                List<string> fieldVariables = new List<string> { "S-N Curve" };
                // set field units
                QualifierCollClass qualColl = new QualifierCollClass();
                qualColl.Add(
                    new QualifierClass { Name = "Field Variable", Qualification = mfd });
                qualColl.Add(
                    new QualifierClass { Name = "Default Data", Qualification = mfv });
                qualColl.Add(
                    new QualifierClass { Name = "Field Units", Qualification = mfu });
                qualColl.Add(
                    new QualifierClass { Name = "Upper Limit", Qualification = "Program Controlled" });
                qualColl.Add(
                    new QualifierClass { Name = "Lower Limit", Qualification = "Program Controlled" });
                QualifierCollClass fieldQualifiers = qualColl;

                // The trailing "$$" is trimmed before the lines are split again, e.g. "a$$b$$"
                // becomes "a$$b" and then ["a", "b"]; Math.Max keeps an empty builder from giving
                // a negative length.
                string[] map = sb.ToString(0, Math.Max(0, sb.Length - "$$".Length)).Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);
                StringBuilder sb2 = new StringBuilder();
                // The helper fills sb2 with the final map, in the same "$$"-separated form that is
                // trimmed before it is written.
                ProjectMigrationUtils.AppendFieldVariableQualifiersToMaterialPropertyList(fieldVariables, map, fieldQualifiers, out sb2);

                storage.DeleteValue("AdaptedEntityMap");
                // The old value is deleted first and the new map written under the same key;
                // returning false keeps the visitor out of this container's children.
                storage.WriteString("AdaptedEntityMap", sb2.ToString(0, Math.Max(0, sb2.Length - "$$".Length)));
                return false;
            }
        }
        #endregion

        private class ScriptHandler : MigrationHandlerBase, IScriptCommandArgumentValueMigrationHandler, IScriptCommandMigrationHandler
        {
            /// <summary>
            /// CommandName is matched against these entries exactly, with List.Contains, so only
            /// these exact names get their arguments migrated.
            /// </summary>
            readonly List<string> _commandsToMigrate = new List<string>()
            {
                "SetData",
                "SetTabularData",
                "AddTabularDataRow",
                "GetTabularData",
                "GetData",
                "AddTabularDataRow",
                "DeleteTabularDataRow",
                "EngData.GetTabularData",
                "EngData.SetTabularData",
                "SetTabularDataProperty",
                "SetTabularDataQualifier",
                "SetTabularDataVariableProperty",
                "GetTabularDataIndex",
                "GetTabularDataSheets",
                "GetProperty",
                "GetPropertyData",
                "EngData.GetMaterialProperty",
                "EngData.GetMaterialPropertyData",
                "EngData.CreateMaterialProperty",
                "GetMaterialPropertyData",
                "GetVariable",
                "GetMaterialVariable",
                "CreateMaterialPropertyData",
                "CreateProperty",
                "CreatePropertyData",
                "CreateVariable",
                "CreatePropertyDataVariable"
            };

            const string STR_ALT_STRESS = "Alternating Stress";
            const string STR_SN_CURVE = "S-N Curve";

            /// <summary>
            /// The first listed variable found in either list decides whether the sheet definition
            /// is Linear or Bilinear.
            /// </summary>
            readonly static List<string> linearSNCurveVariables = new List<string>() { "Fatigue Strength Coefficient, A", "Fatigue Strength Exponent, m" };
            readonly static List<string> bilinearSNCurveVariables = new List<string>() { "First Fatigue Strength Coefficient, A", "Second Fatigue Strength Coefficient, C", "First Fatigue Strength Exponent, m", "Second Fatigue Strength Exponent, r" };

            private const string DEFINITION_METHOD = "Definition Method";


            public ScriptHandler()
                : base(Owned.By<Addin>("ConvertAlternatingStressToSNCurveScriptHandler_172to181"))
            {
                this.TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                this.TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                this.PersistenceScope = PersistenceScope.Project;
                this.Description = "Migration called for renaming Alternating Stress to S-N Curve.";
            }

            /// <summary>
            /// Scans in order and stops at the first name found in either list. For example,
            /// ["Temperature", "First Fatigue Strength Exponent, m"] gives "Bilinear". Each element
            /// is cast to string, so a non-string element throws InvalidCastException.
            /// </summary>
            static bool TryGetSNCurveVariableDefinition(IList variableColl, out string definition)
            {
                definition = null;
                foreach (string varName in variableColl)
                {
                    if (linearSNCurveVariables.Contains(varName))
                    {
                        definition = "Linear";
                        return true;
                    }
                    if (bilinearSNCurveVariables.Contains(varName))
                    {
                        definition = "Bilinear";
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Turns a Python qualifier dictionary into a string dictionary. Null or empty input
            /// yields the active qualifiers of a new QualifierCollClass. Otherwise keys and values
            /// are converted with "as string", so non-string values become null.
            /// </summary>
            static IDictionary<string, string> ExtractQualifiers(PythonDictionary pythonDict)
            {
                var defaultQualifiers = new Dictionary<string, string>(QualifierCollHelper.ActiveQualifierColl(new QualifierCollClass().Iterator));
                if (pythonDict == null || pythonDict.Count == 0)
                    return defaultQualifiers;
                IDictionary<string, string> qualifiers = new Dictionary<string, string>();
                foreach (KeyValuePair<object, object> kvp in pythonDict)
                {
                    qualifiers[kvp.Key as string] = kvp.Value as string;
                }
                return qualifiers ?? defaultQualifiers;
            }


            /// <summary>
            /// Returns false, leaving the output equal to the input, when the command is not listed
            /// or its Name argument is something other than Alternating Stress. If the Name
            /// argument is missing, the other arguments are still migrated.
            /// </summary>
            private bool TryMigrateAlternatingStressProperty(CommandInvokeArgumentInfo commandInvokeArgInfo,
                IProtectedContext commandContext,out CommandInvokeArgumentInfo newCommandInvokeArgInfo)
            {
                newCommandInvokeArgInfo = commandInvokeArgInfo;

                if (!_commandsToMigrate.Contains(commandInvokeArgInfo.CommandName))
                    return false;
                // Every edit below goes into newCommandArgs, which the rebuilt info carries when
                // true is returned.
                var newCommandArgs = new ArgumentDictionary(commandInvokeArgInfo.ArgumentDictionary);

                object value;
                IDictionary<string, string> qualifiers;
                if (newCommandArgs.TryGetValue("Name", out value))
                {
                    var name = value as string;
                    // A Name that differs from Alternating Stress ends the migration for this
                    // command, so no other argument is touched.
                    if (!name.Equals(STR_ALT_STRESS))
                        return false;
                    newCommandArgs["Name"] = STR_SN_CURVE;
                 }

                if (newCommandArgs.TryGetValue("SheetName", out value))
                {
                    var name = value as string;
                    if (name.Equals(STR_ALT_STRESS))
                    {
                        newCommandArgs["SheetName"] = STR_SN_CURVE;
                        // The sheet qualifiers are replaced by the converted dictionary only when
                        // it held a Definition or Definition Method key; otherwise the original
                        // value stays.
                        if (newCommandArgs.ContainsKey("SheetQualifiers"))
                        {
                            qualifiers = ExtractQualifiers(newCommandArgs["SheetQualifiers"] as PythonDictionary);
                            if (qualifiers.ContainsKey("Definition"))
                            {
                                qualifiers["Definition"] = string.Empty;
                                newCommandArgs["SheetQualifiers"] = qualifiers;
                            }
                            if (qualifiers.ContainsKey(DEFINITION_METHOD))
                            {
                                qualifiers[DEFINITION_METHOD] = string.Empty;
                                newCommandArgs["SheetQualifiers"] = qualifiers;
                            }
                        }
                    }
                }

                if (newCommandArgs.TryGetValue("Definition", out value))
                {
                    var definition = value as string;
                    // Any non-empty Definition argument is cleared, whatever value it had.
                    if (!string.IsNullOrEmpty(definition))
                    newCommandArgs["Definition"] = string.Empty;
                }

                if (newCommandArgs.ContainsKey("Qualifiers"))
                {
                    qualifiers = ExtractQualifiers(newCommandArgs["Qualifiers"] as PythonDictionary);
                    if (qualifiers.ContainsKey("Definition"))
                    {
                        qualifiers["Definition"] = string.Empty;
                        newCommandArgs["Qualifiers"] = qualifiers;
                    }
                }

                // All Command Invoke Infos are not going to have TabularData parameter value in target format as "Sheetname[Variable]"
                // TabularData in source(old) file version was Alternating Stress command invoke/create CommandInvokeInfos in Addin.py, and even if this parameter is not matching it won't matter as we wont be using it
                // CommandInvokeArgumentInfos in origgami.py/show.py will have "Alternating Stress[A]" which we will be migrating
                if (newCommandArgs.TryGetValue("TabularData", out value))
                {
                    var data = value as string;
                    if (!string.IsNullOrEmpty(data))
                    {
                        // Every occurrence is replaced, e.g. "Alternating Stress[A]" becomes "S-N
                        // Curve[A]".
                        var newData = data.Replace(STR_ALT_STRESS, STR_SN_CURVE);
                        newCommandArgs["TabularData"] = newData;
                    }
                }
                // The test uses Contains, so it also covers EngData.SetTabularData and the
                // SetTabularDataProperty, SetTabularDataQualifier and
                // SetTabularDataVariableProperty commands.
                if (commandInvokeArgInfo.CommandName.Contains("SetTabularData"))
                {
                    if (newCommandArgs.TryGetValue("Variables", out value))
                    {
                        IList variables = null;
                        // A single variable name is wrapped in a one-item list so that it is
                        // scanned the same way as a list of names.
                        string s = value as string;
                        if (s != null)
                        {
                            variables = new List<string> { s };
                        }
                        else
                        {
                            variables = value as IList;
                        }
                        string definition = string.Empty;
                        if (variables != null)
                            if (TryGetSNCurveVariableDefinition(variables, out definition))
                            {
                                if (!string.IsNullOrEmpty(definition))
                                {
                                    // SheetName and SheetQualifiers are only added when absent, so
                                    // values already given by the caller, or set above, are kept.
                                    if (!newCommandArgs.ContainsKey("SheetName"))
                                        newCommandArgs.Add("SheetName", STR_SN_CURVE);
                                    if (!newCommandArgs.ContainsKey("SheetQualifiers"))
                                    {
                                        var qualifier = new Dictionary<string, string> { { "Definition", definition }, { "Behavior", string.Empty} };
                                        newCommandArgs.Add("SheetQualifiers", qualifier);
                                    }
                                    
                                }
                           }
                    }
                }
                // True is returned once the name checks pass, even if no argument was changed.
                newCommandInvokeArgInfo = new CommandInvokeArgumentInfo(commandInvokeArgInfo.CommandName, newCommandArgs, commandInvokeArgInfo.CommanSpec);
                return true;
            }
            public CommandInvokeInfo MigrateCommand(CommandInvokeInfo oldCmdInvokeInfo, IProtectedContext context)
            {
                // Both below is_migration_candidate branches address SCI-8624.
                // The instance approach is migrated too, because there is no
                // "GetMaterialPropertyData" invoke info. We have "GetPropertyData" instead.

                // class instance approach (or instance is involved) +-
                if (oldCmdInvokeInfo.BoundToObjectReference == null)
                {
                    // Unbound commands are only considered when their name starts with EngData.
                    if (!oldCmdInvokeInfo.CommandName.StartsWith("EngData"))
                    {
                        return oldCmdInvokeInfo;
                    }
                }
                else
                {
                    // A bound command qualifies only when the container it refers to has the base
                    // name Engineering Data. The reference may be a data reference, which uses its
                    // container, or a container reference; any other reference is returned
                    // unchanged.
                    var dataReference = oldCmdInvokeInfo.BoundToObjectReference as DataReference;
                    var containerReference = oldCmdInvokeInfo.BoundToObjectReference as DataContainerReference;
                    string containerBaseName = string.Empty;
                    if (dataReference != null)
                    {
                        if (dataReference.Container != null)
                        {
                            containerBaseName = dataReference.Container.BaseName;
                        }
                    }
                    else if (containerReference != null)
                    {
                        containerBaseName = containerReference.BaseName;
                    }
                    else
                    {
                        return oldCmdInvokeInfo;
                    }
                    if (containerBaseName != "Engineering Data")
                    {
                        return oldCmdInvokeInfo;
                    }
                }
                // is_migration_candidate ++
                // check the command name, should be migrated

                string commandName = oldCmdInvokeInfo.CommandName;
                if (string.IsNullOrEmpty(commandName))
                {
                    // Commands recorded as bound member calls may have no CommandName, so the
                    // member name is used for the checks.
                    commandName = oldCmdInvokeInfo.BoundMemberName;
                }

                // Contains also matches CreatePropertyData, CreateMaterialPropertyData and
                // EngData.CreateMaterialProperty, as long as Name is Alternating Stress.
                if (commandName.Contains("CreateProperty") || commandName.Contains("CreateMaterialProperty"))
                {
                    if (!oldCmdInvokeInfo.NamedArguments.ContainsKey("Name"))
                    {
                        return oldCmdInvokeInfo;
                    }
                    var nameValue = oldCmdInvokeInfo.NamedArguments["Name"] as string; // this should be string
                    if (nameValue != STR_ALT_STRESS)
                    {
                        return oldCmdInvokeInfo;
                    }
                    // The incoming invoke info is changed in place and the same object is
                    // returned.
                    oldCmdInvokeInfo.NamedArguments["Name"] = STR_SN_CURVE;
                    var definitionValue = oldCmdInvokeInfo.NamedArguments.ContainsKey("Definition") ? oldCmdInvokeInfo.NamedArguments["Definition"] : null;
                    if (oldCmdInvokeInfo.NamedArguments.ContainsKey("Qualifiers"))
                    {
                        IDictionary<string, string> qualifiers = ExtractQualifiers(oldCmdInvokeInfo.NamedArguments["Qualifiers"] as PythonDictionary);
                        if (qualifiers.ContainsKey("Definition"))
                        {
                            qualifiers["Definition"] = string.Empty;
                            oldCmdInvokeInfo.NamedArguments["Qualifiers"] = qualifiers;
                        }
                    }
                    // Unbound calls keep the EngData prefix on the new command name, while bound
                    // calls use the bare member name; the member name is updated only when one was
                    // recorded.
                    if (oldCmdInvokeInfo.BoundToObjectReference == null)
                    {
                        oldCmdInvokeInfo.CommandName = "EngData.CreateMaterialPropertyToMigrateToSNCurve";
                    }
                    else
                    {
                        oldCmdInvokeInfo.CommandName = "CreateMaterialPropertyToMigrateToSNCurve";
                    }
                    if (!string.IsNullOrEmpty(oldCmdInvokeInfo.BoundMemberName))
                    {
                        oldCmdInvokeInfo.BoundMemberName = "CreateMaterialPropertyToMigrateToSNCurve";
                    }
                }
                return oldCmdInvokeInfo;
            }

            #region IScriptCommandArgumentValueMigrationHandler Members
            /// <summary>
            /// Gets the value of the modified argument whose value needs to be migrated.
            /// </summary>
            /// <param name="commandInvokeArgInfo">Instance of <see cref="CommandInvokeArgumentInfo"/> consisting of information related to a command being invoked </param> 
            /// <param name="commandContext">Instnace of command context </param>
            /// <returns>Instance of <see cref="CommandInvokeArgumentInfo"/></returns>
            public CommandInvokeArgumentInfo MigrateCommandArgumentValue(
                CommandInvokeArgumentInfo commandInvokeArgInfo,
                IProtectedContext commandContext)
            {
                CommandInvokeArgumentInfo newCommandInvokeArgInfo;
                // When the helper declines, the original argument info is returned as it came in.
                bool val = TryMigrateAlternatingStressProperty(commandInvokeArgInfo, commandContext, out newCommandInvokeArgInfo);
                if (val)
                {
                    return newCommandInvokeArgInfo;
                }
                return commandInvokeArgInfo;
            }

            #endregion
        }
    }
}
