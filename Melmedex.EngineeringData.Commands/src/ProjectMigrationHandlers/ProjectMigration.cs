/*
 * Three migrations rewrite saved engineering data, each reached through a static ProjectMigration
 * factory, and the first also through ScriptMigration. The first renames the constant damping
 * coefficient in a container's entity map and in recorded script command arguments. The second
 * puts an identifier taken from the entity map into the third part of matching source entries. The
 * third trims whitespace from material object names. Each handler's Visit acts only on "Container"
 * storage nodes whose container-type is the engineering data add-in, reads the values it needs,
 * and then writes them back by deleting and rewriting them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Melviren.TabularData;
using Melmedex.Utilities;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.EngineeringData.Core;
using static Melmedex.EngineeringData.Core.Util;
using Melmedex.Core.DataModel;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    /// <summary>
    /// This Project migration class is used to migrate Variables in Engineering Data
    /// to be in compliance with the new MatML variable names.  Hence migrating the Constant Damping Coefficient
    /// to Damping Ratio
    /// </summary>
    public class ReplaceDampingCoefficientWithDampingRatio
    {
        /// <summary>
        /// Both handlers below use these as their target model and framework versions, so the
        /// script and project migrations are tied to the same versions.
        /// </summary>
        private const string TARGET_ED_VERSION = "19.3.0.44";
        private const string TARGET_FW_VERSION = "19.3.28.0";
        /// <summary>
        /// The old name, and the two names that replace it: a property takes
        /// MATERIAL_DEPENDENT_DAMPING and a variable takes DAMPING_RATIO.
        /// CONSTANT_STRUCTURAL_DAMPING is not used in this class.
        /// </summary>
        public const string CONSTANT_DAMPING_COEFFICIENT = "Constant Damping Coefficient";
        public const string DAMPING_RATIO = "Damping Ratio";
        public const string MATERIAL_DEPENDENT_DAMPING = "Material Dependent Damping";
        public const string CONSTANT_STRUCTURAL_DAMPING = "Constant Structural Damping Coefficient";

        /// <summary>
        /// A new handler is built on each call, so every migration run gets its own instance.
        /// </summary>
        internal static MigrationHandlerBase ProjectMigration()
        {
            return new ProjectHandler();
        }
        /// <summary>
        /// Migrate the script command arguments
        /// </summary>        
        internal static MigrationHandlerBase ScriptMigration()
        {
            return new ScriptHandler();
        }
        /// <summary>
        /// Rewrites the "AdaptedEntityMap" string of engineering data containers. In entries typed
        /// as a material property, property data or variable, the old name becomes
        /// MATERIAL_DEPENDENT_DAMPING, and in variables the [var] part then becomes DAMPING_RATIO.
        /// </summary>
        private class ProjectHandler : MigrationHandlerBase
        {
            /// <summary>
            /// Project scope only; the owner key passed to the base is distinct from the script
            /// handler's key.
            /// </summary>
            public ProjectHandler()
                : base(Owned.By<Addin>("ReplaceDampingCoefficientWithDampingRatio"))
            {
                TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                TargetFrameworkVersion = new System.Version(TARGET_FW_VERSION);
                PersistenceScope = PersistenceScope.Project;
                Description = "Migration called to replace Constant Damping Coefficient with Damping Ratio.";
            }

            /// <summary>
            /// Container nodes end in false after they are handled or skipped; nodes other than
            /// "Containers" and "Container" are left to the base class.
            /// </summary>
            public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
            {
                // Returns true for the parent "Containers" node so it is not handed to the base
                // handler.
                if (storage.Name == "Containers")
                    return true;

                if (storage.Name != "Container")
                    return base.Visit(storage, context);

                if (storage.Name != "Container")
                    return false;

                // A container without a readable container-type, or with another type, is left
                // unchanged.
                MethodResult<string> containerTypeResult = storage.TryReadString("container-type");
                if (!containerTypeResult.Success)
                    return false;
                if (containerTypeResult.ResultObject != "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                    return false;
                // Containers with no entity map string are left as they are.
                MethodResult<string> adaptedEntityMapResult = storage.TryReadString("AdaptedEntityMap");
                if (!adaptedEntityMapResult.Success)
                    return false;
                // Entries are separated by "$$". Empty pieces are dropped, so "a$$$$b$$" gives two
                // entries.
                string[] entityMaps = adaptedEntityMapResult.ResultObject.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);
                StringBuilder sb = new StringBuilder();

                // These three patterns only test an entry's type tag. regexMatVar's capture group
                // is not read.
                Regex regexMatProp = new Regex(@"\[typ\]MaterialProperty\[/typ\]");
                Regex regexMatPropData = new Regex(@"\[typ\]MaterialPropertyData\[/typ\]");
                Regex regexMatVar = new Regex(@"\[typ\]MaterialVariable\[/typ\](.*)");
                // The name holds no regex metacharacters, so this pattern matches the text
                // literally, and ToString() returns it unchanged for use with Regex.Replace.
                Regex regexConstDampingCoeff = new Regex(CONSTANT_DAMPING_COEFFICIENT);
                foreach (string entityMap in entityMaps)
                {
                    string newEntityMap = entityMap;
                    bool matPropMatch = regexMatProp.Match(entityMap).Success;
                    bool matPropDataMatch = regexMatPropData.Match(entityMap).Success;
                    bool matVarMatch = regexMatVar.Match(entityMap).Success;
                    // An entry is renamed only when it has one of the three types and also
                    // contains the old name. Entries of other types keep the old name.
                    if ((matPropMatch || matPropDataMatch || matVarMatch) && regexConstDampingCoeff.Match(entityMap).Success)
                    {
                        // Every occurrence in the entry is replaced. For example, "...Constant
                        // Damping Coefficient...[var]Constant Damping Coefficient[/var]" becomes
                        // "...Material Dependent Damping...[var]Material Dependent Damping[/var]".
                        newEntityMap = Regex.Replace(entityMap, regexConstDampingCoeff.ToString(), MATERIAL_DEPENDENT_DAMPING);
                    }
                    if (matVarMatch)
                    {
                        //  Replace MatDampingVar's Name with Damping Ratio
                        Regex regexDampingRatio = new Regex(@"\[var\](.*)" + MATERIAL_DEPENDENT_DAMPING + @"(.*)\[/var\]");
                        // The pattern is greedy, so it spans from the first "[var]" to the last
                        // "[/var]" around the new name. Only that span is changed next, which
                        // leaves text outside [var] as MATERIAL_DEPENDENT_DAMPING.
                        Match dampingRatioMatch = regexDampingRatio.Match(newEntityMap);
                        if (dampingRatioMatch.Success)
                        {
                            string matchStr = dampingRatioMatch.Value;
                            // Inside the span every occurrence is changed. In the example above,
                            // the [var] text becomes "Damping Ratio" while the earlier text keeps
                            // "Material Dependent Damping".
                            string newStr = Regex.Replace(matchStr, MATERIAL_DEPENDENT_DAMPING, DAMPING_RATIO);
                            // Replaces every occurrence of the matched span within the entry, not
                            // only the first.
                            newEntityMap = newEntityMap.Replace(matchStr, newStr);
                        }
                    }
                    // Every entry is appended, changed or not, so no entry is lost when the map is
                    // written again.
                    sb.Append(newEntityMap);
                    sb.Append("$$");
                }
                // The old value is deleted before the new string is written under the same key.
                storage.DeleteValue("AdaptedEntityMap");
                // Entries are re-joined with "$$" and the trailing separator is cut. If the map
                // held no entries, sb is empty and an empty map is written.
                storage.WriteString("AdaptedEntityMap", sb.ToString(0, Math.Max(0, sb.Length - "$$".Length)));

                // Returns false after the container is rewritten, the same result as when it is
                // skipped.
                return false;
            }
        }

        /// <summary>
        /// Rewrites the arguments of recorded script commands. Variable commands are tried first.
        /// SetData, GetData and the tabular commands are in both lists, so they always take the
        /// variable path; only the property-only commands reach the second method.
        /// </summary>
        private class ScriptHandler : MigrationHandlerBase, IScriptCommandArgumentValueMigrationHandler
        {
            // commands responsible for Variables
            private readonly List<string> _commandsForVariable = new List<string>()
            {
                "SetData",
                "GetData",
                "SetTabularData",
                "GetTabularData",
                "EngData.GetTabularData",
                "EngData.SetTabularData",
                "GetVariable",
                "GetMaterialVariable",
                "EngData.GetMaterialVariable",
                "CreateVariable",
                "CreatePropertyDataVariable",
                "CreateParameter",
                "Parameters.CreateParameter",
                "CreateInputParameter",
                "Parameters.CreateInputParameter",
                "DisassociateParameter",
                "Parameters.DisassociateParameter",
            };

            // commands for Props and PropDatas
            private readonly List<string> _commandsForPropsAndPropDatas = new List<string>()
            {
                "GetProperty",
                "EngData.GetMaterialProperty",
                "CreateProperty",
                "EngData.CreateMaterialProperty",
                "GetPropertyData",
                "EngData.GetMaterialPropertyData",
                "CreatePropertyData",
                "CreateMaterialPropertyData",
                "SetData",
                "GetData",
                "SetTabularData",
                "GetTabularData",
                "EngData.GetTabularData",
                "EngData.SetTabularData",
            };

            /// <summary>
            /// Uses the same versions and Project scope as the project handler, with its own owner
            /// key.
            /// </summary>
            public ScriptHandler()
                : base(Owned.By<Addin>("ReplaceDampingCoefficientWithDampingRatioScriptHandler"))
            {
                TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                TargetFrameworkVersion = new System.Version(TARGET_FW_VERSION);
                PersistenceScope = PersistenceScope.Project;
                Description = "Migration called for renaming Constant Damping Coefficient to Damping Ratio.";
            }

            /// <summary>
            /// Returns the first migration that applies. When neither list holds the command name,
            /// the original argument info comes back unchanged.
            /// </summary>
            public CommandInvokeArgumentInfo MigrateCommandArgumentValue(
                CommandInvokeArgumentInfo commandInvokeArgInfo,
                Melmedex.Core.Commands.IProtectedContext commandContext)
            {
                // migrate command arguments for commands handling Variables
                CommandInvokeArgumentInfo newCommandInvokeArgInfo;
                // For a command such as "SetData" this path wins, so a Name equal to the old name
                // becomes DAMPING_RATIO and never MATERIAL_DEPENDENT_DAMPING.
                if (TryMigrateCommandArgumentsForVariables(commandInvokeArgInfo, commandContext, out newCommandInvokeArgInfo))
                {
                    return newCommandInvokeArgInfo;
                }

                // migrate command arguments for commands handling Props or PropDatas
                if (TryMigrateCommandsForPropsAndPropDatas(commandInvokeArgInfo, commandContext, out newCommandInvokeArgInfo))
                {
                    return newCommandInvokeArgInfo;
                }

                // The command is not in either list.
                return commandInvokeArgInfo;
            }

            /// <summary>
            /// Returns false only when the command is not in _commandsForVariable. In every other
            /// case it returns true with rebuilt arguments, even if no value changed.
            /// </summary>
            private bool TryMigrateCommandArgumentsForVariables(
                CommandInvokeArgumentInfo commandInvokeArgInfo,
                Melmedex.Core.Commands.IProtectedContext commandContext,
                out CommandInvokeArgumentInfo newCommandInvokeArgInfo)
            {
                newCommandInvokeArgInfo = commandInvokeArgInfo;
                // The out value is set to the input before this early return, so callers never see
                // an unassigned result.
                if (!_commandsForVariable.Contains(commandInvokeArgInfo.CommandName))
                {
                    return false;
                }

                // get argument dictionary
                var argDict = new Melmedex.Core.Commands.ArgumentDictionary(commandInvokeArgInfo.ArgumentDictionary);

                // check Name argument
                object nameArg;
                // Only an exact, case-sensitive match is renamed. Non-string values and empty
                // strings are skipped.
                if (argDict.TryGetValue("Name", out nameArg))
                {
                    string strName = nameArg as string;
                    if (!string.IsNullOrEmpty(strName))
                    {
                        if (strName.Equals(CONSTANT_DAMPING_COEFFICIENT))
                        {
                            argDict["Name"] = DAMPING_RATIO;
                        }
                    }
                }
                // if Entity argument exists, replace the old name
                object entityArg;
                // An exact match is replaced. Otherwise every embedded occurrence is replaced, so
                // "X Constant Damping Coefficient" becomes "X Damping Ratio".
                if (argDict.TryGetValue("Entity", out entityArg))
                {
                    string strEntity = entityArg as string;
                    if (!string.IsNullOrEmpty(strEntity))
                    {
                        if (strEntity.Equals(CONSTANT_DAMPING_COEFFICIENT))
                        {
                            argDict["Entity"] = DAMPING_RATIO;
                        }
                        else if (strEntity.Contains(CONSTANT_DAMPING_COEFFICIENT))
                        {
                            string newEntityStr = strEntity.Replace(CONSTANT_DAMPING_COEFFICIENT, DAMPING_RATIO);
                            argDict["Entity"] = newEntityStr;
                        }
                    }
                }
                // sheet name corresponds to property display text
                object propSheetNameArg;
                // The Data, TabularData and OutputVariables updates below run only when SheetName
                // equals the old name exactly.
                if (argDict.TryGetValue("SheetName", out propSheetNameArg))
                {
                    string strPropSheetName = propSheetNameArg as string;
                    if (!string.IsNullOrEmpty(strPropSheetName))
                    {
                        if (strPropSheetName.Equals(CONSTANT_DAMPING_COEFFICIENT))
                        {
                            // The sheet is the property, so it takes the property name and not the
                            // variable name.
                            argDict["SheetName"] = MATERIAL_DEPENDENT_DAMPING;
                            object propDataArg;

                            // update Data argument
                            if (argDict.TryGetValue("Data", out propDataArg))
                            {
                                // Data is changed only when it is an IronPython dictionary holding
                                // the old key and the first element of its list is not null.
                                IDictionary<string, IList> propDataDict = null;
                                var pyDictData = propDataArg as IronPython.Runtime.PythonDictionary;
                                object linearDataArg;
                                if (pyDictData != null &&
                                    pyDictData.TryGetValue(CONSTANT_DAMPING_COEFFICIENT, out linearDataArg))
                                {
                                    var linearData = linearDataArg as IList;
                                    if (linearData[0] != null)
                                    {
                                        propDataDict = new Dictionary<string, IList>();

                                        // The argument is replaced by a new dictionary whose only
                                        // key is DAMPING_RATIO. Any other keys of the original
                                        // Python dictionary are not carried over.
                                        propDataDict[DAMPING_RATIO] = linearData;
                                        argDict["Data"] = propDataDict;
                                    }
                                }
                            }

                            // update TabularData argument
                            object propTabularDataArg;
                            // Works like Entity, but the replacement is the property name, because
                            // tabular data here follows the sheet.
                            if (argDict.TryGetValue("TabularData", out propTabularDataArg))
                            {
                                string strPropTabularData = propTabularDataArg as string;
                                if (!string.IsNullOrEmpty(strPropTabularData))
                                {
                                    if (strPropTabularData.Equals(CONSTANT_DAMPING_COEFFICIENT))
                                    {
                                        argDict["TabularData"] = MATERIAL_DEPENDENT_DAMPING;
                                    }
                                    else if (strPropTabularData.Contains(CONSTANT_DAMPING_COEFFICIENT))
                                    {
                                        string newPropTabularDataStr = strPropTabularData.Replace(CONSTANT_DAMPING_COEFFICIENT, MATERIAL_DEPENDENT_DAMPING);
                                        argDict["TabularData"] = newPropTabularDataStr;
                                    }
                                }
                            }


                            // update OutputVariables argument
                            object propOutputVariablesArg;
                            // Finds the first Python dictionary in the list whose "name" equals
                            // the old name. Entries that are not dictionaries are passed over.
                            if (argDict.TryGetValue("OutputVariables", out propOutputVariablesArg))
                            {
                                var outputVariables = propOutputVariablesArg as IList;
                                // search for the output variable with the old name
                                int i = 0;
                                while (i < outputVariables.Count)
                                {
                                    var pyFirstDict = outputVariables[i] as IronPython.Runtime.PythonDictionary;
                                    if (pyFirstDict != null)
                                    {
                                        if (pyFirstDict.ContainsKey("name") && (string)pyFirstDict["name"] == CONSTANT_DAMPING_COEFFICIENT)
                                            break;
                                    }
                                    i++;
                                }
                                // i equals Count when no entry matched, and then nothing is
                                // written. Only that first match is renamed to DAMPING_RATIO.
                                if (i < outputVariables.Count)
                                {
                                    var propOutputVariablesDict = outputVariables[i] as IronPython.Runtime.PythonDictionary;
                                    propOutputVariablesDict["name"] = DAMPING_RATIO;
                                    outputVariables[i] = propOutputVariablesDict;
                                    argDict["OutputVariables"] = outputVariables;
                                }
                            }
                        }
                    }
                }

                // DisplayText argument can be used for obtaining property by display text
                object displayTextArg;
                // In this method a matching display text becomes the variable name. The property
                // method maps the same text to MATERIAL_DEPENDENT_DAMPING.
                if (argDict.TryGetValue("DisplayText", out displayTextArg))
                {
                    string strDisplayText = displayTextArg as string;
                    if (!string.IsNullOrEmpty(strDisplayText))
                    {
                        if (strDisplayText.Equals(CONSTANT_DAMPING_COEFFICIENT))
                        {
                            argDict["DisplayText"] = DAMPING_RATIO;
                        }
                    }
                }

                // SetSelectedProperties command
                object selectionListArg;
                // Accepts either one string or a list.
                if (argDict.TryGetValue("Variables", out selectionListArg))
                {
                    IList selectionList = null;
                    var strSelectionList = selectionListArg as string;
                    // A single string is wrapped in a list, so Variables = "Constant Damping
                    // Coefficient" is written back as a one-item list holding "Damping Ratio".
                    if (strSelectionList != null)
                    {
                        selectionList = new List<string>() { strSelectionList };
                    }
                    else
                    {
                        selectionList = selectionListArg as IList;
                    }

                    // Only the first item is checked and renamed. Later items that equal the old
                    // name stay as they are.
                    if (selectionList != null && (selectionList[0] as string) == CONSTANT_DAMPING_COEFFICIENT)
                    {
                        selectionList[0] = DAMPING_RATIO;
                    }

                    if (selectionList != null) argDict["Variables"] = selectionList;
                }
                // The rebuilt info keeps the original command name and spec.
                newCommandInvokeArgInfo = new CommandInvokeArgumentInfo(commandInvokeArgInfo.CommandName, argDict, commandInvokeArgInfo.CommanSpec);

                return true;
            }

            /// <summary>
            /// Reached only for commands in _commandsForPropsAndPropDatas that the variable method
            /// did not take, such as "GetProperty" or "CreatePropertyData".
            /// </summary>
            private bool TryMigrateCommandsForPropsAndPropDatas(
                CommandInvokeArgumentInfo commandInvokeArgInfo,
                Melmedex.Core.Commands.IProtectedContext commandContext,
                out CommandInvokeArgumentInfo newCommandInvokeArgInfo)
            {
                newCommandInvokeArgInfo = commandInvokeArgInfo;
                // Unlisted commands return false with the input as the out value.
                if (!_commandsForPropsAndPropDatas.Contains(commandInvokeArgInfo.CommandName))
                {
                    return false;
                }

                // get argument dictionary
                var argDict = new Melmedex.Core.Commands.ArgumentDictionary(commandInvokeArgInfo.ArgumentDictionary);

                // check Name argument
                object nameArg;
                // Property commands name the property, so an exact match becomes
                // MATERIAL_DEPENDENT_DAMPING.
                if (argDict.TryGetValue("Name", out nameArg))
                {
                    string strName = nameArg as string;
                    if (!string.IsNullOrEmpty(strName))
                    {
                        if (strName.Equals(CONSTANT_DAMPING_COEFFICIENT))
                        {
                            argDict["Name"] = MATERIAL_DEPENDENT_DAMPING;
                        }
                    }
                }

                // DisplayText
                object displayTextArg;
                // As with Name, only an exact match is changed.
                if (argDict.TryGetValue("DisplayText", out displayTextArg))
                {
                    string strDisplayText = displayTextArg as string;
                    if (!string.IsNullOrEmpty(strDisplayText))
                    {
                        if (strDisplayText.Equals(CONSTANT_DAMPING_COEFFICIENT))
                        {
                            argDict["DisplayText"] = MATERIAL_DEPENDENT_DAMPING;
                        }
                    }
                }

                // Returns true whether or not any argument was changed.
                newCommandInvokeArgInfo = new CommandInvokeArgumentInfo(commandInvokeArgInfo.CommandName, argDict, commandInvokeArgInfo.CommanSpec);
                return true;
            }
        }
    }

    /// <summary>
    /// This Project migration class is used for businesslogic that should be migrated for versions after
    /// 19.5.0.102 or framework version after 19.5.67.0
    /// </summary>
    public class LicensedMDSCopyUrnToNameInSource
    {
        /// <summary>
        /// Target versions for the second migration's handler.
        /// </summary>
        private const string TARGET_ED_VERSION = "19.5.0.102";
        private const string TARGET_FW_VERSION = "19.5.67.0";

        /// <summary>
        /// Returns a new handler on each call. This class has no script migration.
        /// </summary>
        internal static MigrationHandlerBase ProjectMigration()
        {
            return new ProjectHandler();
        }

        /// <summary>
        /// Rewrites the "Source_DataObject" string collection of engineering data containers, using
        /// identifiers read from the container's entity map.
        /// </summary>
        private class ProjectHandler : MigrationHandlerBase
        {
            /// <summary>
            /// Project scope only.
            /// </summary>
            public ProjectHandler()
                : base(Owned.By<Addin>("LicensedMDSCopyUrnToNameInSource"))
            {
                TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                PersistenceScope = PersistenceScope.Project;
                Description = "Migration called to store the URN as the NameInSource for MDS.";
            }

            /// <summary>
            /// Uses the same node filtering and container-type check as the damping migration's
            /// Visit.
            /// </summary>
            public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
            {
                if (storage.Name == "Containers")
                    return true;

                if (storage.Name != "Container")
                    return base.Visit(storage, context);

                if (storage.Name != "Container")
                    return false;

                MethodResult<string> containerTypeResult = storage.TryReadString("container-type");
                if (!containerTypeResult.Success)
                    return false;
                if (containerTypeResult.ResultObject != "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                    return false;


                // Containers without this collection are left as they are, before the entity map
                // is read.
                MethodResult<ReadOnlyCollection<string>> sourceDataObjectRes = storage.TryReadStringCollection("Source_DataObject");

                if (!sourceDataObjectRes.Success)
                    return false;

                // To store <FullName, NameInSource, Qualifier>
                List<Tuple<string, string, string>> sourceDataObjects = new List<Tuple<string, string, string>>();
                foreach (string source in sourceDataObjectRes.ResultObject)
                {
                    // Each entry is split on "::" into parts that are decoded separately. The code
                    // reads exactly the first three parts.
                    string[] splitSrc = source.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
                    sourceDataObjects.Add(new Tuple<string, string, string>(Separator.DecodeString(splitSrc[0]), Separator.DecodeString(splitSrc[1]), Separator.DecodeString(splitSrc[2])));
                }

                // Also migrate to move the MDS URN property value into the object's NameInSource 
                MethodResult<string> adaptedEntityMapRes = storage.TryReadString("AdaptedEntityMap");
                if (!adaptedEntityMapRes.Success)
                    return false;
                // Material name and its unique id pairs
                string[] entityMaps = adaptedEntityMapRes.ResultObject.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);
                Dictionary<string, string> matNameToGuid = new Dictionary<string, string>();
                // Group 1 is the encoded text between [mat] tags. Group 2 is the encoded qualifier
                // text of the "Material Unique Id" table. Only entries that contain both match.
                Regex regexMat = new Regex(@".*\[mat\](.*)\[/mat\].*\[tbl\]Material Unique Id\[qual\](.*)\[/qual\](\[/tbl\].*)");
                foreach (string entityMap in entityMaps)
                {
                    Match matchObj = regexMat.Match(entityMap);
                    if(matchObj.Success)
                    {
                        // The qualifier text is decoded, parsed into a qualifier collection, and
                        // its "guid" entry is looked up. Entries without that entry add nothing.
                        QualifierClass urnQualifier = (QualifierCollHelper.CreateQualifierColl(Separator.DecodeString(matchObj.Groups[2].Value)) as QualifierCollClass).GetByName("guid") as QualifierClass;
                        if(urnQualifier != null)
                        {
                            string matName = Separator.DecodeString(matchObj.Groups[1].Value);
                            foreach (Tuple<string, string, string> src in sourceDataObjects)
                            {
                                // Find the source that matches the fullname and is the correct schema
                                if (src.Item2.Contains("7EDBAE83-3319-492F-85DC-FDAF61B80807") && (src.Item1 == matName))
                                {
                                    // Keyed by material name, so when several entries match the
                                    // same name, the last one's qualification is kept.
                                    matNameToGuid[matName] = urnQualifier.Qualification;
                                }
                            }                        
                        }                        
                    }
                }
                // Every source entry is written back. Only the third part of entries whose first
                // part is in matNameToGuid changes.
                List<string> lstStr = new List<string>();
                foreach (Tuple<string, string, string> src in sourceDataObjects)
                {
                    string nameInSource = src.Item3;
                    if (matNameToGuid.ContainsKey(src.Item1))
                    {
                        nameInSource = matNameToGuid[src.Item1];
                    }
                    // Parts were decoded with Separator.DecodeString when read, so they are
                    // encoded again before being re-joined, as the container's save writes them.
                    lstStr.Add(string.Join("::", new string[] { Separator.EncodeString(src.Item1), Separator.EncodeString(src.Item2), Separator.EncodeString(nameInSource) }));
                }

                // The collection is deleted and then written again in full, in the original order.
                storage.DeleteValue("Source_DataObject");
                storage.WriteStringCollection("Source_DataObject", new List<string>(lstStr));
                // Returns false for this container, as in the first migration.
                return false;
            }
        }
    }
    
    /// <summary>
    /// Project migration to trim names of objects
    /// </summary>
    public class RemoveWhiteSpacesFromMaterialName
    {
        /// <summary>
        /// Target versions for the trimming migration.
        /// </summary>
        private const string TARGET_ED_VERSION = "20.2.0.175";
        private const string TARGET_FW_VERSION = "20.2.173.0";

        /// <summary>
        /// Returns a new handler on each call.
        /// </summary>
        internal static MigrationHandlerBase ProjectMigration()
        {
            return new ProjectHandler();
        }

        /// <summary>
        /// Trims leading and trailing whitespace from material names in the source entries and from
        /// the identifiers and "object-name" values of child "Object" nodes.
        /// </summary>
        private class ProjectHandler : MigrationHandlerBase
        {
            public ProjectHandler()
                : base(Owned.By<Addin>("RemoveWhiteSpacesFromMaterialName"))
            {
                TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                // Runs for both project and application storage, so the root node checked below
                // may be "Project" as well as "Containers".
                PersistenceScope = PersistenceScope.Project | PersistenceScope.Application;
                Description = "Remove whitespaces from material object names.";
            }

            public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
            {
                // Both root nodes return true before the container checks.
                if (storage.Name == "Containers" || storage.Name == "Project")
                    return true;
                // Non-Container nodes skip this block and go to the base Visit at the end.
                if (storage.Name == "Container")
                {
                    MethodResult<string> containerTypeResult = storage.TryReadString("container-type");
                    if (!containerTypeResult.Success)
                        return false;
                    if (containerTypeResult.ResultObject != "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                        return false;
                    // Without source entries the container is skipped, and its objects are not
                    // trimmed either.
                    MethodResult<ReadOnlyCollection<string>> sourceDataObjectRes = storage.TryReadStringCollection("Source_DataObject");
                    if (!sourceDataObjectRes.Success)
                        return false;
                    // To store <FullName>
                    List<string> sourceDataObjects = new List<string>();
                    foreach (string source in sourceDataObjectRes.ResultObject)
                    {
                        string[] splitSrc = source.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
                        // Only the first part is trimmed, and only when it starts or ends with
                        // whitespace. For example, "  Steel ::b::c" becomes "Steel::b::c" and the
                        // other parts keep their text.
                        if (Char.IsWhiteSpace(splitSrc[0], 0) || Char.IsWhiteSpace(splitSrc[0], splitSrc[0].Length - 1))
                            splitSrc[0] = splitSrc[0].Trim();
                        sourceDataObjects.Add(String.Join("::", splitSrc));
                    }
                    if (!sourceDataObjects.Equals(sourceDataObjectRes.ResultObject.ToList()))
                    {
                        storage.DeleteValue("Source_DataObject");
                        storage.WriteStringCollection("Source_DataObject", new List<string>(sourceDataObjects));
                    }

                    // Find all objects whose names need trimming
                    List<Tuple<string, DataIdentifier>> objectsToTrim = new List<Tuple<string, DataIdentifier>>();
                    // Renames are collected in this first pass and applied later, so
                    // storage.Objects is not changed while it is being enumerated.
                    foreach (IStorageObjectWriter obj in storage.Objects)
                    {
                        if (obj.Name == "Object")
                        {
                            // The object's SubName holds its data identifier. Only the Name part
                            // is tested for leading or trailing whitespace.
                            DataIdentifier dataID = DataIdentifier.Parse(obj.SubName);

                            // Check if this object qualifies for a trim
                            if (Char.IsWhiteSpace(dataID.Name, 0) ||
                                Char.IsWhiteSpace(dataID.Name, dataID.Name.Length - 1))
                            {
                                // Item1 is always "Object" here; it is stored so the rename can
                                // address the sub-object by tag.
                                objectsToTrim.Add(new System.Tuple<string, DataIdentifier>(obj.Name, dataID));
                            }
                        }
                    }

                    // Trim all the necessary objects
                    foreach (Tuple<string, DataIdentifier> objectToTrim in objectsToTrim)
                    {
                        string objTag = objectToTrim.Item1;
                        DataIdentifier oldDataID = objectToTrim.Item2;

                        // Container and type are kept, and only the name is trimmed, so an
                        // identifier named " Steel " becomes one named "Steel".
                        DataIdentifier newDataID = new DataIdentifier(oldDataID.Container, oldDataID.Type, oldDataID.Name.Trim());

                        // Rename the object with its oldDataId string to create a new xmlStorage object with newDataId
                        storage.RenameSubObject(objTag, oldDataID.ToString(), objTag, newDataID.ToString());

                        // Read the recently saved subobject with new subname
                        IStorageObjectWriter obj = storage.ReadSubObjectForWrites(objTag, newDataID.ToString());

                        // Remove the extra spaces from the Name element
                        MethodResult<string> nameResult = obj.TryReadString("object-name");
                        // The rename is done before object-name is read. If it is missing the
                        // method returns false at once, objects already processed stay renamed,
                        // and the remaining ones are not handled.
                        if (!nameResult.Success)
                            return false;
                        // The stored name is trimmed to match the new identifier. The data
                        // reference cache is then moved from the old identifier to the new one so
                        // references follow the rename.
                        obj.DeleteValue("object-name");
                        obj.WriteString("object-name", nameResult.ResultObject.Trim());

                        // Also change the DataReferenceCache whose key is the old DataID
                        MigrationManager.ChangeDataIdentifierForDataReferenceCache(oldDataID, newDataID);
                    }

                }
                // Containers that were handled also end in the base Visit, unlike the other two
                // migrations, which return false for them.
                return base.Visit(storage, context);
            }
        }
    }
}
