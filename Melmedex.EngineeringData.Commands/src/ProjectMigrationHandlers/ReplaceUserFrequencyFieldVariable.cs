/*
 * Rewrites saved Engineering Data containers and recorded script commands so that the Field
 * Variable qualifier value _FVFrequency becomes Frequency. ProjectHandler goes from Containers
 * into each Container of the Engineering Data type and rebuilds its $$-separated AdaptedEntityMap.
 * It renames the qualifier text there and removes an empty Definition and Behavior pair inside a
 * [var]...[/var] span. ScriptHandler renames the same qualifier value in the Qualifiers argument
 * of create-variable commands and leaves bound members as they are. ProjectMigration and
 * ScriptMigration return new handlers that share the target versions in the class constants.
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
    /// Migration class to replace user field variable frequency with Melmedex predefined frenquency property for all existing variables.
    /// This is Project and Script migration.
    /// </summary>
    internal class ReplaceUserFrequencyFieldVariable
    {
        #region Project Migration

        private class ProjectHandler : MigrationHandlerBase
        {
            #region Constructor

            /// <summary>
            /// The owner key names this handler, and the target versions come from the constants
            /// shared with ScriptHandler.
            /// </summary>
            public ProjectHandler()
                : base(Owned.By<Addin>("ReplaceUserFrequencyFieldVariableByDefinedFrequencyForProjectMigration"))
            {
                this.TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                this.TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                this.PersistenceScope = Melmedex.Core.Persistence.PersistenceScope.Application;
                this.Description = "Migration called to replace user field variable frequency with Melmedex predefined frequency field variable.";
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
                // Returning true for Containers lets the visitor reach each Container; any other
                // node follows the base class rules.
                if (storage.Name == "Containers")
                    return true;
                if (storage.Name != "Container")
                    return base.Visit(storage, context);

                var entityTypeResult = storage.TryReadString("container-type");
                // A container is left as it is, with its children not visited, if its
                // container-type cannot be read, if it is of another type, or if it has no
                // AdaptedEntityMap.
                if (!entityTypeResult.Success) return false;

                // check the container entity type
                if (entityTypeResult.ResultObject != "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                    return false;


                var entityMapStrResult = storage.TryReadString("AdaptedEntityMap");
                if (!entityMapStrResult.Success) return false;


                string[] splitter = new string[] { "$$" };
                // RemoveEmptyEntries drops the empty pieces between consecutive $$ separators, so
                // those pieces do not reappear in the rewritten map.
                string[] keyMap = entityMapStrResult.ResultObject.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

                StringBuilder strBld = new StringBuilder();

                // This matches from a [var] tag to a [/var] tag when a Definition entry and a
                // Behavior entry with nothing between their %:%: and %$%$ markers lie in between.
                // The greedy .* parts stretch the match to the last such [/var] in the entry.
                Regex UserFieldVariableRegEx = new Regex(@"\[var\](.*)Definition\%:\%:\%\$\%\$Behavior\%:\%:\%\$\%\$(.*)\[/var\]");
                Regex definitionRegEx = new Regex(@"Definition\%:\%:\%\$\%\$Behavior\%:\%:\%\$\%\$");

                foreach (var entityMapStr in keyMap)
                {
                    // The old qualifier text is used as a regex pattern. It holds no characters
                    // the regex engine treats specially, so every occurrence is replaced as plain
                    // text: "Field Variable%:%:_FVFrequency" becomes "Field
                    // Variable%:%:Frequency".
                    string finalEntityMapStr = Regex.Replace(entityMapStr, OLD_USER_FREQUENCY_QUALIFIER, NEW_USER_FREQUENCY_QUALIFIER);
                    if (UserFieldVariableRegEx.Match(finalEntityMapStr).Success)
                    {
                        // Only the matched span is cleaned, so empty Definition and Behavior
                        // entries outside any [var]...[/var] stay in place. For
                        // "[var]N%$%$Definition%:%:%$%$Behavior%:%:%$%$X[/var]" the cleaned span
                        // is "[var]N%$%$X[/var]".
                        string captureString = UserFieldVariableRegEx.Match(finalEntityMapStr).Value;
                        string replaceString = Regex.Replace(captureString, definitionRegEx.ToString(), "");
                        // string.Replace swaps every occurrence of the original span text in the
                        // entry for the cleaned text.
                        finalEntityMapStr = finalEntityMapStr.Replace(captureString, replaceString);
                    }

                    strBld.Append(finalEntityMapStr);
                    strBld.Append("$$");
                }

                storage.DeleteValue("AdaptedEntityMap");
                // The trailing $$ left by the loop is cut off before writing, and an empty map is
                // written as an empty string.
                storage.WriteString("AdaptedEntityMap", strBld.Length > 0 ? strBld.ToString(0, strBld.Length - "$$".Length) : string.Empty);

                // Returning false keeps the visitor out of this Container's children.
                return false;
            }
            #endregion
        }
        #endregion

        #region Script Migration

        /// <summary>
        /// Handles both script migration interfaces, but only command arguments are changed; bound
        /// members pass through.
        /// </summary>
        private class ScriptHandler : MigrationHandlerBase, IScriptBoundMemberMigrationHandler, IScriptCommandArgumentValueMigrationHandler
        {
            #region Constructor

            public ScriptHandler()
                : base(Owned.By<Addin>("ReplaceUserFrequencyFieldVariableByDefinedFrequencyForScriptMigration"))
            {
                this.TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                this.TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                this.PersistenceScope = Melmedex.Core.Persistence.PersistenceScope.Application;
                this.Description = "Migration called to replace empty _FVFrequency with Frequency.";

            }
            #endregion

            #region Private Methods
            
            private bool TryMigrateUserFieldFrequencyVariableQualifier(CommandInvokeArgumentInfo commandInvokeArgInfo, IProtectedContext commandContext, out CommandInvokeArgumentInfo newCommandInvokeArgInfo)
            {
                // The out value starts as the input, so a false return hands back the original.
                newCommandInvokeArgInfo = commandInvokeArgInfo;

                // Any name that contains Create and ends in Variable returns true, whether or not
                // it has a Qualifiers argument.
                Regex createVariableRegEx = new Regex(@".*Create.*Variable$");
                if (!createVariableRegEx.Match(commandInvokeArgInfo.CommandName).Success)
                {
                    return false;
                }

                var commandArgDict = new ArgumentDictionary(commandInvokeArgInfo.ArgumentDictionary);

                if (commandArgDict.TryGetValue("Qualifiers", out object qualifierObject))
                {
                    IDictionary<string, string> qualifierDict = null;

                    // A Python dictionary from script code is turned into a string dictionary, and
                    // any key or value that is not a string becomes null through the as cast.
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

                    QualifierCollClass qualifierColl = QualifierCollHelper.CreateQualifierColl(qualifierDict, false) as QualifierCollClass;
                    // Only a Field Variable qualifier whose qualification is exactly _FVFrequency
                    // is renamed. Other values, and collections without that qualifier, are passed
                    // on after rebuilding.
                    QualifierClass res = qualifierColl.GetByName("Field Variable") as QualifierClass;

                    if (res != null)
                    {
                        if (res.Qualification == "_FVFrequency")
                        {
                            res.Qualification = "Frequency";
                        }
                    }
                    // The Qualifiers argument is rebuilt through ActiveQualifierColl from the
                    // edited collection and placed in a new info with the same command name and
                    // spec.
                    commandArgDict["Qualifiers"] = QualifierCollHelper.ActiveQualifierColl(qualifierColl.Iterator);
                    newCommandInvokeArgInfo = new CommandInvokeArgumentInfo(commandInvokeArgInfo.CommandName, commandArgDict, commandInvokeArgInfo.CommanSpec);
                }

                return true;
            }
            #endregion

            #region IScriptCommandArgumentValueMigrationHandler Members

            /// <summary>
            /// Migrate command argument value
            /// </summary>
            public CommandInvokeArgumentInfo MigrateCommandArgumentValue(CommandInvokeArgumentInfo commandInvokeArgInfo, IProtectedContext commandContext)
            {
                // Commands that the create-variable handler does not claim come back unchanged.
                if (TryMigrateUserFieldFrequencyVariableQualifier(commandInvokeArgInfo, commandContext, out CommandInvokeArgumentInfo newCommandInvokeArgInfo))
                {
                    return newCommandInvokeArgInfo;
                }

                return commandInvokeArgInfo;
            }
            #endregion

            /// <summary>
            /// Bound members need no change in this migration and are returned as received.
            /// </summary>
            public BoundMemberInfo MigrateBoundMember(BoundMemberInfo boundMemberInfo, IProtectedContext commandContext)
            {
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
        /// Target versions that both handlers apply in their constructors.
        /// </summary>
        private const string TARGET_ED_VERSION = "18.2.0.0";
        private const string TARGET_FW_VERSION = "18.2.0.0";
        /// <summary>
        /// Old and new qualifier text as it appears in the stored map, with name and value joined
        /// by %:%:. The old text is passed to Regex.Replace as a pattern.
        /// </summary>
        private const string OLD_USER_FREQUENCY_QUALIFIER = @"Field Variable%:%:_FVFrequency";
        private const string NEW_USER_FREQUENCY_QUALIFIER = @"Field Variable%:%:Frequency";

        #endregion
    }
}
