/*
 * Rewrites a recorded script command so that it uses the table-based qualifier scheme.
 * MigrateCommand takes a CommandInvokeInfo, edits its named and positional arguments in place and
 * returns that same object. A CreateProperty call named "Damage Evolution Law" has its Definition
 * argument turned into a Qualifiers dictionary and returns at once. For other commands, the
 * "SheetQualifiers" and "Qualifiers" dictionaries are replaced when their Definition is one of two
 * damage model names. After that, only SetTabularDataQualifier or SetQualifier calls bound to a
 * Damage Evolution Law data reference go on, and there the qualifier becomes "Active Table".
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.Persistence.Migration;
using Melmedex.EngineeringData.Utilities;
using System.Collections;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;
using System.Linq;
using Melmedex.Core.Persistence;

namespace Melmedex.EngineeringData.Commands.ScriptMigrationHandlers
{
    public class ScriptMigrationHandler_17_0_0_217 : MigrationHandlerBase, IScriptCommandMigrationHandler
    {
        /// <summary>
        /// Passes the handler identifier to the base, then sets the inherited target model version,
        /// framework version, scope and description properties.
        /// </summary>
        public ScriptMigrationHandler_17_0_0_217()
            : base("Melmedex.EngineeringData.Commands.Addin:ScriptQualifier_17_0_0_217")
        {
            TargetPersistableModelVersion = VersionUtils.StringToVersion("17.0.0.217");
            TargetFrameworkVersion = new Version("17.0.171.0");
            PersistenceScope = Melmedex.Core.Persistence.PersistenceScope.User;
            Description = "Change method qualifier to ActiveData and use Table instead of DefinitionMethod";
        }

        public CommandInvokeInfo MigrateCommand(CommandInvokeInfo oldCmdInvokeInfo, IProtectedContext context)
        {
            // CreateProperty calls always return from inside this block, so the qualifier rewrites
            // and the SetQualifier steps below never see them.
            if (oldCmdInvokeInfo.BoundMemberName == "CreateProperty")
            {
                if (oldCmdInvokeInfo.NamedArguments != null && oldCmdInvokeInfo.NamedArguments["Name"] as string == "Damage Evolution Law")
                {
                    // A missing or non-string Definition returns the command unchanged, before
                    // anything is removed.
                    string def = oldCmdInvokeInfo.NamedArguments["Definition"] as string;

                    if (def == null)
                        return oldCmdInvokeInfo;

                    // Removing the Definition named argument, and creating new
                    // qualifiers named argument
                    oldCmdInvokeInfo.NamedArguments.Remove("Definition");

                    // Table and Active Table both take the old Definition text, e.g. Definition
                    // "X" becomes Qualifiers { Table: "X", Active Table: "X" }.
                    Dictionary<string, string> addedNamedArgs = new Dictionary<string, string>();
                    addedNamedArgs.Add("Table", def);
                    addedNamedArgs.Add("Active Table", def);
                    oldCmdInvokeInfo.NamedArguments.Add("Qualifiers", addedNamedArgs);
                    return oldCmdInvokeInfo;
                }
                return oldCmdInvokeInfo;
            }

            if (oldCmdInvokeInfo.NamedArguments != null && oldCmdInvokeInfo.NamedArguments.ContainsKey("SheetQualifiers"))
            {
                IDictionary sqArgs = oldCmdInvokeInfo.NamedArguments["SheetQualifiers"] as IDictionary;
                // The whole SheetQualifiers dictionary is swapped for a new one holding only Table
                // and Active Table, so any other keys it had are dropped; other Definition values
                // leave it untouched.
                if (sqArgs.Contains("Definition"))
                {
                    string typeArg = sqArgs["Definition"] as string;
                    if (!String.IsNullOrEmpty(typeArg))
                    {
                        if (typeArg == "Continuum Damage Mechanics" || typeArg == "Material Property Degradation")
                        {
                            oldCmdInvokeInfo.NamedArguments["SheetQualifiers"] = new Dictionary<string, string>() { { "Table", typeArg }, { "Active Table", typeArg } };
                        }
                    }
                }
            }

            // The same rewrite applies to the Qualifiers argument, and one command can go through
            // both blocks.
            if (oldCmdInvokeInfo.NamedArguments != null && oldCmdInvokeInfo.NamedArguments.ContainsKey("Qualifiers"))
            {
                IDictionary sqArgs = oldCmdInvokeInfo.NamedArguments["Qualifiers"] as IDictionary;
                if (sqArgs.Contains("Definition"))
                {
                    string typeArg = sqArgs["Definition"] as string;
                    if (!String.IsNullOrEmpty(typeArg))
                    {
                        if (typeArg == "Continuum Damage Mechanics" || typeArg == "Material Property Degradation")
                        {
                            oldCmdInvokeInfo.NamedArguments["Qualifiers"] = new Dictionary<string, string>() { { "Table", typeArg }, { "Active Table", typeArg } };
                        }
                    }
                }
            }

            // Past this point only commands named SetTabularDataQualifier, or bound to a member
            // named SetQualifier, go on.
            if (oldCmdInvokeInfo.CommandName != "SetTabularDataQualifier" && oldCmdInvokeInfo.BoundMemberName != "SetQualifier")
            {
                return oldCmdInvokeInfo;
            }
            // Continues only when the command is bound to a DataReference whose Name contains
            // "Damage Evolution Law"; any other command is returned unchanged.
            if (oldCmdInvokeInfo.BoundMemberName == "SetQualifier" && !(oldCmdInvokeInfo.BoundToObjectReference is DataReference) || !(oldCmdInvokeInfo.BoundToObjectReference is DataReference) || !((DataReference)oldCmdInvokeInfo.BoundToObjectReference).Name.Contains("Damage Evolution Law"))
            {
                return oldCmdInvokeInfo;
            }

            // A named Qualifier is overwritten with "Active Table" whatever its old value, and the
            // positional arguments are then left alone.
            if (oldCmdInvokeInfo.NamedArguments != null && oldCmdInvokeInfo.NamedArguments["Qualifier"] != null)
            {
                oldCmdInvokeInfo.NamedArguments["Qualifier"] = "Active Table";
                return oldCmdInvokeInfo;
            }

            // Otherwise the positional list is rebuilt: each exact "Method" string becomes "Active
            // Table", and every other value, null included, keeps its place, e.g. ["Method", 5]
            // becomes ["Active Table", 5].
            List<object> pa = new List<object>();
            foreach (var arg in oldCmdInvokeInfo.PositionalArguments.ToList())
            {
                string argAsQualifier = arg as string;
                if (string.IsNullOrEmpty(argAsQualifier) || argAsQualifier != "Method")
                {
                    pa.Add(arg);
                }
                else if (argAsQualifier == "Method")
                {
                    pa.Add("Active Table");
                }
            }
            // The new list replaces the old one rather than the old one being edited.
            oldCmdInvokeInfo.PositionalArguments = pa;

            return oldCmdInvokeInfo;
        }

    }
}
