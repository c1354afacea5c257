/*
 * Renames the "Definition Method" qualifier to "Definition" during migration, through two handlers
 * created by the static factory methods. ProjectHandler's constructor registers each pair of the
 * shared DeprecatedQualifierMap as a deprecated qualifier name. Its Visit then rewrites the
 * qualifier sections of the AdaptedEntityMap stored in the engineering data container.
 * ScriptHandler rewrites command argument values instead: MigrateCommandArgumentValue tries the
 * property-command path, then the tabular-data path, and otherwise returns the arguments
 * unchanged. Both handlers declare the same target model and framework versions from the shared
 * constants.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Melviren.TabularData;

using PythonDict = IronPython.Runtime.PythonDictionary;
using StandardMessage = Melmedex.Core.Events.StandardMessageEvent;
using Melmedex.Core.Events;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    internal class MigrateDefinitionMethodQualifier
    {
        const string TARGET_ED_VERSION = "14.0.0.15";
        const string TARGET_FW_VERSION = "14.0.0.280446";
        const string DEFINITION_METHOD = "Definition Method";
        const string DEFINITIION = "Definition";

        internal static MigrationHandlerBase ProjectMigration()
        {
            return new ProjectHandler();
        }

        internal static MigrationHandlerBase ScriptMigration()
        {
            return new ScriptHandler();
        }

        /// <summary>
        /// Maps each old qualifier name to its replacement, with "Localized Name" mapped to an
        /// empty string. The ProjectHandler constructor registers every pair. The rewriting code in
        /// this file uses the two constants directly, so only the "Definition Method" rename is
        /// applied to the data here.
        /// </summary>
        public static Dictionary<string, string> DeprecatedQualifierMap = new Dictionary<string, string>{
            {DEFINITION_METHOD, DEFINITIION},
            {"Localized Name", ""}
        };

        private class ProjectHandler : MigrationHandlerBase
        {
            private const string EDA_PROJECT_CONTAINER_TYPE = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
            private const string ADAPTED_ENTITY_MAP = "AdaptedEntityMap";
            public ProjectHandler() : base(Owned.By<Addin>("DefinitionMethodProjectMigrationHandler130To140"))
            {
                this.TargetPersistableModelVersion = new System.Version(TARGET_ED_VERSION);
                this.TargetFrameworkVersion = new System.Version(TARGET_FW_VERSION);
                this.PersistenceScope = PersistenceScope.Document;
                this.Description = "Migration called to migrate Definition Method to just Definition.";
                // Runs in the constructor, so the names are registered with the current command
                // context as soon as the handler is created, before any Visit call.
                foreach (var kvp in DeprecatedQualifierMap)
                {
                    Melviren.TabularData.DeprecatedQualifierMap.DeprecateQualifierName(CurrentContext.AsCommandContext, EDA_PROJECT_CONTAINER_TYPE, kvp.Key, kvp.Value);
                }
            }
            /// <summary>
            /// Returning true for "Containers" lets the visitor descend into each "Container". A
            /// "Container" is always answered false, so its children are never walked, whether or
            /// not it was rewritten.
            /// </summary>
            public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
            {
                if (storage.Name == "Containers")
                {
                    return true;
                }
                else if (storage.Name == "Container")
                {
                    MethodResult<string> containerTypeResult = storage.TryReadString("container-type");
                    if (containerTypeResult.Success && containerTypeResult.ResultObject == EDA_PROJECT_CONTAINER_TYPE)
                    {
                        MethodResult<string> result = storage.TryReadString(ADAPTED_ENTITY_MAP);
                        if (result.Success)
                        {
                            // Empty entries are dropped by the split. Every kept entry is written
                            // back followed by "$$", so the rewritten map ends with a separator.
                            string sep = "$$";
                            string[] firstSplit = result.ResultObject.Split(new string[] { sep }, StringSplitOptions.RemoveEmptyEntries);

                            StringBuilder sbEntry = new StringBuilder();
                            foreach (var entry in firstSplit)
                            {
                                // Only the first [qual]...[/qual] segment of an entry is
                                // rewritten, and only inside it. "Definition Method" text in the
                                // type, material, property or value parts stays as it is.
                                if (entry.Contains("[qual]") && entry.Contains("[/qual]"))
                                {
                                    int qualBegin = entry.IndexOf("[qual]", 0);
                                    // 6 and 7 are the lengths of "[qual]" and "[/qual]", so sub
                                    // runs from the opening tag through the closing one. Example:
                                    // for "[tbl]T[qual]Definition Method::A[/qual][/tbl]",
                                    // qualBegin is 6 and qualEnd is 32. That gives a 33-character
                                    // segment, which becomes "[qual]Definition::A[/qual]" and is
                                    // inserted back at index 6.
                                    int qualEnd = entry.IndexOf("[/qual]", qualBegin + 6);
                                    string sub = entry.Substring(qualBegin, qualEnd + 7 - qualBegin);
                                    var tempEntry = entry.Remove(qualBegin, qualEnd + 7 - qualBegin).Insert(qualBegin, sub.Replace(DEFINITION_METHOD, DEFINITIION));
                                    sbEntry.Append(tempEntry);
                                }
                                else
                                    sbEntry.Append(entry);
                                sbEntry.Append(sep);
                            }

                            storage.DeleteValue(ADAPTED_ENTITY_MAP);
                            storage.WriteString(ADAPTED_ENTITY_MAP, sbEntry.ToString());
                        }
                    }
                    return false;
                }
                return base.Visit(storage, context);
            }
        }
        

        /// <summary>
        /// Rewrites command argument values handed to MigrateCommandArgumentValue, rather than
        /// stored container data.
        /// </summary>
        private class ScriptHandler : MigrationHandlerBase, IScriptCommandArgumentValueMigrationHandler
        {
            public ScriptHandler() : base(Owned.By<Addin>("DefinitionMethodScriptMigrationHandler130To140"))
            {
                this.TargetPersistableModelVersion = new System.Version(TARGET_ED_VERSION);
                this.TargetFrameworkVersion = new System.Version(TARGET_FW_VERSION);
                this.PersistenceScope = PersistenceScope.Document;
                this.Description = "Migration called to include empty Definition and Behavior in QualifierColl.";                
            }

            /// <summary>
            /// Neither pattern is anchored at the start, so they match any command name containing
            /// "Property" or "TabularData" anywhere. A name containing both goes to the property
            /// path, because that path runs first.
            /// </summary>
            static Regex getPropertyDataRegEx = new Regex(@".*Property.*$");
            static Regex tabularDataCommandRegex = new Regex(@".*TabularData.*$");

            /// <summary>
            /// Resolves the entity that a command argument refers to. If the argument's spec names
            /// an owning argument in PropertyOfEntity and the argument's value is the string equal
            /// to its own name, that owning argument is converted to a DataReference. Otherwise,
            /// only when the spec's runtime type is exactly DataReferenceSpec, the argument value
            /// itself is taken as a DataReference. Returns false outside a command context or when
            /// no reference results.
            /// </summary>
            public static bool TryGetEntityForMember(CommandInvokeArgumentInfo commandInvokeArgInfo, string memberPath, out DataReference dataReference)
            {
                dataReference = null;

                if (!CurrentContext.IsCommandContext)
                {
                    return false;
                }

                DataSpec spec = commandInvokeArgInfo.GetSpecForArgument(memberPath);

                if (!string.IsNullOrEmpty(spec.PropertyOfEntity) && (commandInvokeArgInfo.ArgumentDictionary[memberPath] as string) == memberPath)
                {

                    object name;
                    name = commandInvokeArgInfo.ArgumentDictionary[spec.PropertyOfEntity];
                    dataReference = new DataReferenceSpec().ConvertToImplementationType(name, CurrentContext.AsCommandContext) as DataReference;
                }

                else if (typeof(DataReferenceSpec) == spec.GetType())
                {
                    dataReference = commandInvokeArgInfo.ArgumentDictionary[memberPath] as DataReference;
                }


                return null != dataReference;
            }
            /// <summary>
            /// Returns true for every command whose name matches the property pattern, even without
            /// a "Qualifiers" argument; in that case the output is the unchanged input. That true
            /// also stops MigrateCommandArgumentValue from trying the tabular-data path.
            /// </summary>
            private bool TryMigrateEngDataCommands(CommandInvokeArgumentInfo commandInvokeArgInfo, IProtectedContext commandContext, out CommandInvokeArgumentInfo newCommandInvokeArgInfo)
            {
                newCommandInvokeArgInfo = commandInvokeArgInfo;

                if (!getPropertyDataRegEx.Match(commandInvokeArgInfo.CommandName).Success) //only need to check PropertyData commands as it is the same command as corresponding table one
                {
                    return false;
                }
                ArgumentDictionary argDict = new ArgumentDictionary(commandInvokeArgInfo.ArgumentDictionary);

                object value;
                if (argDict.TryGetValue("Qualifiers", out value))
                {
                    IDictionary<string, string> customDict = null;
                    // Qualifiers can arrive as an IronPython dictionary, whose keys and values are
                    // cast with as string, so a non-string value becomes null. A value that is
                    // neither this nor an IDictionary<string,string> leaves customDict null.
                    PythonDict tempDict = value as PythonDict;
                    if (null != tempDict)
                    {
                        customDict = new Dictionary<string, string>();
                        foreach (KeyValuePair<object, object> pair in tempDict)
                        {
                            customDict[pair.Key as string] = pair.Value as string;
                        }
                    }
                    else
                    {
                        customDict = value as IDictionary<string, string>;
                    }

                    QualifierCollClass coll = QualifierCollHelper.CreateQualifierColl(customDict, true) as QualifierCollClass;

                    QualifierClass q = coll.GetByName(DEFINITION_METHOD) as QualifierClass;
                    if (q != null)
                    {
                        q.Name = DEFINITIION;
                    }

                    argDict["Qualifiers"] = QualifierCollHelper.ActiveQualifierColl(coll.Iterator);
                    newCommandInvokeArgInfo = new CommandInvokeArgumentInfo(commandInvokeArgInfo.CommandName, argDict, commandInvokeArgInfo.CommanSpec);

                }


                return true;
            }

            /// <summary>
            /// Applies only when the name contains "TabularData" and the "TabularData" argument
            /// resolves to a reference that binds to a MaterialPropertyClass; otherwise it returns
            /// false with the input unchanged. Once the entity binds, it returns true even when
            /// there is no "SheetQualifiers" argument.
            /// </summary>
            private bool TryMigrateTabularDataCommands(CommandInvokeArgumentInfo commandInvokeArgInfo, IProtectedContext commandContext, out CommandInvokeArgumentInfo newCommandInvokeArgInfo)
            {
                newCommandInvokeArgInfo = commandInvokeArgInfo;

                if (!tabularDataCommandRegex.Match(commandInvokeArgInfo.CommandName).Success)
                {
                    return false;
                }

                ArgumentDictionary argDict = new ArgumentDictionary(commandInvokeArgInfo.ArgumentDictionary);

                DataReference entityReference;
                if (TryGetEntityForMember(commandInvokeArgInfo, "TabularData", out entityReference))
                {
                    if (commandContext.Project.TryBind<MaterialPropertyClass>(entityReference) == null)
                    {
                        return false;
                    }

                    IQualifierColl defaultQualifierColl = new QualifierCollClass();

                    if (argDict.ContainsKey("SheetQualifiers"))
                    {
                        IDictionary<string, string> customDict = null;
                        PythonDict tempDict = argDict["SheetQualifiers"] as PythonDict;
                        if (null != tempDict)
                        {
                            customDict = new Dictionary<string, string>();
                            foreach (KeyValuePair<object, object> pair in tempDict)
                            {
                                customDict[pair.Key as string] = pair.Value as string;
                            }
                        }
                        else
                        {
                            customDict = argDict["SheetQualifiers"] as IDictionary<string, string>;
                        }

                        // If SheetQualifiers was neither kind of dictionary, the active qualifiers
                        // of a new empty collection are used instead.
                        IDictionary<string, string> qualifierDict = customDict ?? new Dictionary<string, string>(QualifierCollHelper.ActiveQualifierColl(defaultQualifierColl.Iterator));

                        // Example: {"Definition Method": "A", "Definition": "B"} becomes
                        // {"Definition": "A"}, since the old key's value overwrites any existing
                        // "Definition" entry.
                        if (qualifierDict.ContainsKey(DEFINITION_METHOD))
                        {
                            //uses old value
                            qualifierDict[DEFINITIION] = qualifierDict[DEFINITION_METHOD];
                            qualifierDict.Remove(DEFINITION_METHOD);
                        }

                        argDict["SheetQualifiers"] = qualifierDict;
                    }

                    newCommandInvokeArgInfo = new CommandInvokeArgumentInfo(commandInvokeArgInfo.CommandName, argDict, commandInvokeArgInfo.CommanSpec);

                    return true;
                }


                return false;

            }

            /// <summary>
            /// The first helper that returns true supplies the result; if neither does, the
            /// original info is returned.
            /// </summary>
            public CommandInvokeArgumentInfo MigrateCommandArgumentValue(CommandInvokeArgumentInfo commandInvokeArgInfo, IProtectedContext commandContext)
            {
                CommandInvokeArgumentInfo returnVal;
                if (TryMigrateEngDataCommands(commandInvokeArgInfo, commandContext, out returnVal))
                    return returnVal;


                if (TryMigrateTabularDataCommands(commandInvokeArgInfo, commandContext, out returnVal))
                    return returnVal;


                return commandInvokeArgInfo;
            }

        }
    }
}
