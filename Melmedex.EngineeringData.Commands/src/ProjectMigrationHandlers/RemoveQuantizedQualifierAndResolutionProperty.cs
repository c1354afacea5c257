/*
 * Rewrites saved Engineering Data containers and recorded script commands so that the Quantized
 * and Resolution qualifiers no longer appear. ProjectHandler goes from the Containers node into
 * each Container of the Engineering Data type. There it rebuilds the $$-separated AdaptedEntityMap
 * string with every Quantized and Resolution segment cut out. ScriptHandler rewrites command
 * invocations: create-variable commands lose a Resolution qualifier, SetOption calls naming
 * Quantized are marked to skip, other variable commands lose a Resolution key in
 * VariableQualifiers, and bound members whose path contains ResolutionString are skipped.
 * ProjectMigration and ScriptMigration hand out new handlers that both carry the same target
 * versions.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.EngineeringData.Core;
using Melmedex.Utilities;
using IronPython.Runtime;
using IronPython.Runtime.Exceptions;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    /// <summary>
    /// Migration class to remove Quantified qualifier from all existing variables
    /// and Resolution property from Resolution Variables
    /// This is Project and Script migration from 172 -> 181
    /// </summary>
    internal class RemoveQuantizedQualifierAndResolutionProperty
    {
        #region Project Migration

        /// <summary>
        /// Rewrites the stored AdaptedEntityMap text of Engineering Data containers; being private,
        /// it is reached from outside only through ProjectMigration.
        /// </summary>
        private class ProjectHandler : MigrationHandlerBase
        {

            #region Constructor

            /// <summary>
            /// The owner key identifies this handler, and the target versions come from the class
            /// constants that ScriptHandler also uses, so both migrations aim at the same versions.
            /// </summary>
            public ProjectHandler()
                : base(Owned.By<Addin>("RemoveQuantizedQualifierAndResolutionPropertyMigrationHandler_172to181"))
            {
                this.TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                this.TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                this.PersistenceScope = Melmedex.Core.Persistence.PersistenceScope.Application;
                this.Description = "Migration called to remove Resolution property and Quantized qualifier";
            }

            #endregion

            #region Public Methods

            /// <summary>
            /// Visits a storage object during migration. For more information, refer to <see cref="IXmlStorageVisitorAction.Visit(IStorageObjectWriter,XmlStorageVisitorContext)"/> method.
            /// </summary>
            /// <param name="storage">The current storage object.</param>
            /// <param name="context">An <see cref="XmlStorageVisitorContext"/> object.</param>
            /// <returns>Boolean value indicating whether to visit child storage.</returns>
            public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
            {
                // Returning true for the Containers node lets the visitor go down into its
                // Container children, where the rewriting happens.
                if (storage.Name == "Containers")
                    return true;
                // Any node that is neither Containers nor Container is left to the base class
                // visiting rules.
                if (storage.Name != "Container")
                    return base.Visit(storage, context);

                var entityTypeResult = storage.TryReadString("container-type");
                // A Container whose container-type cannot be read is left untouched, and its
                // children are not visited.
                if (!entityTypeResult.Success) return false;

                // check the container entity type
                if (entityTypeResult.ResultObject != "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                    return false;


                // A container of the right type that has no AdaptedEntityMap is skipped in the
                // same way.
                var entityMapStrResult = storage.TryReadString("AdaptedEntityMap");
                if (!entityMapStrResult.Success) return false;


                string[] splitter = new string[] { "$$" };
                // The map is a list of entries joined by $$. RemoveEmptyEntries drops empty
                // pieces, so "A$$$$B" yields two entries and is written back as "A$$B".
                string[] keyMap = entityMapStrResult.ResultObject.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

                StringBuilder strBld = new StringBuilder();

                // Each pattern matches one Quantized or Resolution segment, from its leading %$%$
                // up to the nearest following %$%$, because the lazy .*? stops at the first one.
                Regex quantizedRegEx = new Regex(@"\%\$\%\$Quantized.*?\%\$\%\$");
                Regex resolutionRegEx = new Regex(@"\%\$\%\$Resolution.*?\%\$\%\$");

                string delimiter = "%$%$";


                foreach (var entityMapStr in keyMap)
                {
                    // Each whole match is replaced by a single delimiter so the neighbouring
                    // segments stay separated: "a%$%$Quantized%:%:x%$%$b" becomes "a%$%$b".
                    // Quantized segments are removed first, then Resolution segments from that
                    // result.
                    string finalEntityMapStr = Regex.Replace(Regex.Replace(entityMapStr, quantizedRegEx.ToString(), delimiter), resolutionRegEx.ToString(), delimiter);
                    strBld.Append(finalEntityMapStr);
                    strBld.Append("$$");
                }

                // The old value is deleted before the rebuilt one is written under the same name.
                storage.DeleteValue("AdaptedEntityMap");
                // The builder ends with a trailing $$ that is cut off here. With entries "A" and
                // "B" it holds "A$$B$$", and "A$$B" is written; an empty or all-empty map is
                // written as an empty string.
                storage.WriteString("AdaptedEntityMap", strBld.Length > 0 ? strBld.ToString(0, strBld.Length - "$$".Length) : string.Empty);

                // Returning false stops the visitor from going into this Container's children.
                return false;
            }
            #endregion
        }
        #endregion

        #region Script Migration

        /// <summary>
        /// Handles both script migration interfaces. MigrateCommandArgumentValue rewrites command
        /// arguments and MigrateBoundMember filters bound-member accesses.
        /// </summary>
        private class ScriptHandler : MigrationHandlerBase, IScriptBoundMemberMigrationHandler, IScriptCommandArgumentValueMigrationHandler
        {

            #region Constructor

            public ScriptHandler()
                : base(Owned.By<Addin>("RemoveQuantizedQualifierAndResolutionPropertyScriptHandler_172to181"))
            {
                this.TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                this.TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                this.PersistenceScope = Melmedex.Core.Persistence.PersistenceScope.Application;
                this.Description = "Migration called to include empty Definition and Behavior in QualifierColl.";

            }
            #endregion

            #region Private Methods

            /// <summary>
            /// Migrate command call for "CreateVariable" command
            /// </summary>
            private bool TryMigrateResolutionVariableQualifier(CommandInvokeArgumentInfo commandInvokeArgInfo, IProtectedContext commandContext, out CommandInvokeArgumentInfo newCommandInvokeArgInfo)
            {
                // The out value starts as the incoming info, so the early return hands back the
                // original.
                newCommandInvokeArgInfo = commandInvokeArgInfo;

                // This matches names that contain Create and end in Variable, such as
                // CreateVariable. Any such name returns true even without a Qualifiers argument,
                // which stops MigrateCommandArgumentValue from trying the later handlers.
                Regex createVariableRegEx = new Regex(@".*Create.*Variable$");
                if (!createVariableRegEx.Match(commandInvokeArgInfo.CommandName).Success)
                {
                    return false;
                }

                // Builds a new ArgumentDictionary from the incoming arguments so the edited
                // Qualifiers can go into a new CommandInvokeArgumentInfo.
                var commandArgDict = new ArgumentDictionary(commandInvokeArgInfo.ArgumentDictionary);
                
                if(commandArgDict.TryGetValue("Qualifiers", out object qualifierObject))
                {
                    IDictionary<string, string> qualifierDict = null;

                    // Qualifiers may arrive as an IronPython dictionary from script code. It is
                    // turned into a string dictionary, and any key or value that is not a string
                    // becomes null through the as cast.
                    if (qualifierObject is PythonDictionary pythonQualifierDict)
                    {
                        qualifierDict = new Dictionary<string, string>();
                        foreach (var item in pythonQualifierDict)
                        {
                            qualifierDict[item.Key as string] = item.Value as string;
                        }
                    }
                    else
                    {
                        // Any other value is used as a string dictionary if it is one; otherwise
                        // null is passed on to CreateQualifierColl.
                        qualifierDict = qualifierObject as IDictionary<string, string>;
                    }

                    QualifierCollClass qualifierColl = QualifierCollHelper.CreateQualifierColl(qualifierDict, false) as QualifierCollClass;
                    // Only the qualifier named Resolution is removed. A collection without it is
                    // rebuilt with its contents unchanged.
                    QualifierClass res = qualifierColl.GetByName("Resolution") as QualifierClass;

                    if (res != null)
                    {
                        qualifierColl.Remove(res);
                    }
                    // The argument is replaced with what ActiveQualifierColl produces from the
                    // edited collection, so the command receives its qualifiers without
                    // Resolution.
                    commandArgDict["Qualifiers"] = QualifierCollHelper.ActiveQualifierColl(qualifierColl.Iterator);
                    newCommandInvokeArgInfo = new CommandInvokeArgumentInfo(commandInvokeArgInfo.CommandName, commandArgDict, commandInvokeArgInfo.CommanSpec);
                }

                return true;
            }

            /// <summary>
            /// Migrate command call for "SetOption" command
            /// </summary>
            private bool TryMigrateQuantizedVariableQualifierFromSetOption(CommandInvokeArgumentInfo commandInvokeArgInfo, IProtectedContext commandContext, out CommandInvokeArgumentInfo newCommandInvokeArgInfo)
            {
                newCommandInvokeArgInfo = commandInvokeArgInfo;

                if (!commandInvokeArgInfo.CommandName.Contains("SetOption"))
                {
                    return false;
                }

                var commandArgDict = new ArgumentDictionary(commandInvokeArgInfo.ArgumentDictionary);

                if (commandArgDict.TryGetValue("OptionName", out object optionNameArgument))
                {
                    // The as cast makes a non-string OptionName compare unequal, so only the
                    // literal string Quantized marks the call to be skipped. The method still
                    // returns true for every name containing SetOption.
                    if(optionNameArgument as string == "Quantized")
                    {
                        // The flag is set on newCommandInvokeArgInfo, which was assigned from the
                        // incoming info above.
                        newCommandInvokeArgInfo.SkipExecution = true;
                    }
                }
                
                return true;
            }

            /// <summary>
            /// Migrate command calls for variable commands
            /// </summary>
            private bool TryMigrateVariableCommands(CommandInvokeArgumentInfo commandInvokeArgInfo, IProtectedContext commandContext, out CommandInvokeArgumentInfo newCommandInvokeArgInfo)
            {
                newCommandInvokeArgInfo = commandInvokeArgInfo;
                
                // This matches any name containing Variable. Create-variable names never reach
                // this point because the first handler has already claimed them.
                Regex variableCommandRegex = new Regex(@".*Variable.*$");
                if (!variableCommandRegex.Match(commandInvokeArgInfo.CommandName).Success)
                {
                    return false;
                }

                var commandArgDict = new ArgumentDictionary(commandInvokeArgInfo.ArgumentDictionary);
                
                // Only commands that carry VariableQualifiers are rewritten; otherwise false is
                // returned and the caller keeps the original info.
                if (commandArgDict.TryGetValue("VariableQualifiers", out object qualifierObject))
                {
                    IQualifierColl qualifierColl = new QualifierCollClass();
                    if (commandArgDict.ContainsKey("VariableQualifiers"))
                    {
                        IDictionary<string, string> qualifierDict = null;

                        if (qualifierObject is PythonDictionary pythonQualifierDict)
                        {
                            qualifierDict = new Dictionary<string, string>();
                            foreach (var item in pythonQualifierDict)
                            {
                                qualifierDict[item.Key as string] = item.Value as string;
                            }
                        }
                        else
                        {
                            qualifierDict = qualifierObject as IDictionary<string, string>;
                        }

                        // If the value was neither a Python dictionary nor a string dictionary,
                        // the dictionary is built instead from the qualifiers of the
                        // QualifierCollClass created above.
                        qualifierDict = qualifierDict ?? new Dictionary<string, string>(QualifierCollHelper.ActiveQualifierColl(qualifierColl.Iterator));
                        // Removing the Resolution key is the only change; all other qualifiers are
                        // kept as given.
                        if (qualifierDict.ContainsKey("Resolution"))
                        {
                            qualifierDict.Remove("Resolution");
                        }
                        commandArgDict["VariableQualifiers"] = qualifierDict;
                    }

                    newCommandInvokeArgInfo = new CommandInvokeArgumentInfo(commandInvokeArgInfo.CommandName, commandArgDict, commandInvokeArgInfo.CommanSpec);
                    return true;
                }

                return false;
            }
            #endregion

            #region IScriptCommandArgumentValueMigrationHandler Members

            /// <summary>
            /// Migrate command argument value
            /// </summary>
            public CommandInvokeArgumentInfo MigrateCommandArgumentValue(CommandInvokeArgumentInfo commandInvokeArgInfo, IProtectedContext commandContext)
            {
                // The handlers are tried in order, and the first one that returns true decides the
                // result. Create-variable commands come first, then SetOption commands, then any
                // other command with Variable in its name and a VariableQualifiers argument. When
                // none match, the original info is returned.
                if (TryMigrateResolutionVariableQualifier(commandInvokeArgInfo, commandContext, out CommandInvokeArgumentInfo newCommandInvokeArgInfo))
                {
                    return newCommandInvokeArgInfo;
                }
                else if (TryMigrateQuantizedVariableQualifierFromSetOption(commandInvokeArgInfo, commandContext, out newCommandInvokeArgInfo))
                {
                    return newCommandInvokeArgInfo;
                }
                else if (TryMigrateVariableCommands(commandInvokeArgInfo, commandContext, out newCommandInvokeArgInfo))
                {
                    return newCommandInvokeArgInfo;
                }

                return commandInvokeArgInfo;
            }
            #endregion

            public BoundMemberInfo MigrateBoundMember(BoundMemberInfo boundMemberInfo, IProtectedContext commandContext)
            {
                // Any bound member whose path contains ResolutionString is marked to skip
                // execution; all others pass through unchanged.
                if(boundMemberInfo.BoundMemberPath.Contains("ResolutionString"))
                {
                    boundMemberInfo.SkipExecution = true;
                }

                return boundMemberInfo;
            }
        }


        #endregion

        #region Public Methods

        /// <summary>
        /// Factory entry points; each call returns a new handler instance.
        /// </summary>
        internal static MigrationHandlerBase ProjectMigration()
        {
            return new ProjectHandler();
        }

        internal static MigrationHandlerBase ScriptMigration()
        {
            return new ScriptHandler();
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Both handlers of this class set these target versions in their constructors.
        /// </summary>
        private const string TARGET_ED_VERSION = "18.1.0.76";
        private const string TARGET_FW_VERSION = "18.1.382.0";

        #endregion
    }
}
