/*
 * Renames the gasket model's Transverse Shear and Membrane Stiffness variables from "Transverse
 * Shear" to "Shear Modulus", both in saved project data and in recorded script commands.
 * ProjectMigration and ScriptMigration hand out the two handlers, which share only the target
 * version constants. ProjectHandler walks the project storage tree, stops at each Engineering Data
 * container and rewrites that container's AdaptedEntityMap string line by line. ScriptHandler
 * rewrites command arguments when a command name matches its regex. For the "Gasket Parameters"
 * sheet it removes the Index argument instead of renaming anything.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Collections;
using System.Text;
using Melmedex.Utilities;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.DataModel;
using Melviren.TabularData;
using Melmedex.EngineeringData.Commands.ProjectMigrationHandlers;
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    /// <summary>
    /// A migrator handler class to migrate from 19.0.0.87 to 19.0.0.97
    /// This is to correct the TSMS property names to Shear Modulus XY and Shear Modulus XZ
    /// </summary>
    [Melmedex.Utilities.MelvirenInternal]
    internal class MigrationHandler_19_0_0_97
    {
        /// <summary>
        /// Both handlers report these as their targets, so the project and script migrations move
        /// to the same model and framework versions.
        /// </summary>
        const string TARGET_ED_VERSION = "19.0.0.97";
        const string TARGET_FW_VERSION = "19.0.75.0";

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
            public ProjectHandler()
                : base(Owned.By<Addin>("MigrationHandler_19_0_0_87"))
            {
                // We know what project file version and framework we can switch to, but the specific Addin isn't until we actually do the work
                this.TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                this.TargetFrameworkVersion = new Version(TARGET_FW_VERSION);

                this.PersistenceScope = PersistenceScope.Project;
                this.Description = string.Format("Migration called to modify gasket model TSMS property names, if present");
            }

            /// <summary>
            /// Visits an object and does the migration work.
            /// </summary>
            /// <param name="storage">
            /// The storage object being visited.
            /// </param>
            /// <returns>
            /// Returns true to have the visitor visit this object's children, false otherwise.
            /// </returns>
            public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
            {
                // Returning true lets the visitor descend into the Containers node, so each
                // Container child reaches this method.
                if (storage.Name == "Containers") // capture the Containers, but process the children as if not here
                {
                    return true;
                }

                // Storage objects other than Container keep the base class's visiting behaviour.
                if (storage.Name != "Container")
                {
                    return base.Visit(storage, context);
                }

                if (storage.Name != "Container")
                {
                    return false;
                }

                // Skip if this isn't an EngineeringDataContainer
                var result = storage.TryReadString("container-type");
                // Containers without a container-type, or with a different type, are left
                // untouched, and returning false also skips their children.
                if (!result.Success)
                {
                    return false;
                }

                if (result.ResultObject != "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                {
                    return false;
                }

                // Check if this Container has a populated EntityMap (which is all of the adapted objects)
                var adaptResult = storage.TryReadString("AdaptedEntityMap");
                // With no AdaptedEntityMap there is nothing to rename, so the container is
                // skipped.
                if (!adaptResult.Success)
                {
                    return false;
                }

                // Group 1 keeps everything up to the last "[var]" that is followed by "Transverse
                // Shear", and group 2 keeps the rest. For example, "...[tbl]Transverse Shear and
                // Membrane Stiffness...[var]Transverse Shear XY[/var]..." becomes "...[var]Shear
                // Modulus XY[/var]...". A line that lacks the MaterialVariable type tag or that
                // table name does not match.
                Regex regex = new Regex(@"(\[typ\]MaterialVariable\[/typ\].*\[tbl\]Transverse Shear and Membrane Stiffness.*\[var\])Transverse Shear(.*\[/var\].*)");
                // RemoveEmptyEntries drops empty segments, so consecutive "$$" separators collapse
                // into one in the rewritten map.
                string[] lines = adaptResult.ResultObject.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);
                StringBuilder sb = new StringBuilder();

                foreach (string line in lines)
                {
                    var match = regex.Match(line);
                    if (!match.Success)
                    {
                        // Non-matching lines are copied back unchanged, with the separator
                        // restored after each.
                        sb.Append(line);
                        sb.Append("$$");
                        continue;
                    }

                    // Concatenating a Group uses its captured text, so only the "Transverse Shear"
                    // between the groups is replaced.
                    sb.Append(match.Groups[1] + "Shear Modulus" + match.Groups[2]);
                    sb.Append("$$");
                }

                storage.DeleteValue("AdaptedEntityMap");
                // The trailing "$$" added after the last line is cut off. Math.Max keeps the
                // length at 0 when the map split into no lines, because sb.Length - 2 would be
                // negative.
                storage.WriteString("AdaptedEntityMap", sb.ToString(0, Math.Max(0, sb.Length - "$$".Length)));
                // The container's children need no visit after the map has been rewritten.
                return false;
            }
        }
        #endregion

        private class ScriptHandler : MigrationHandlerBase, IScriptCommandArgumentValueMigrationHandler
        {
            /// <summary>
            /// The pattern is unanchored, so it matches any command name containing "Set" followed
            /// later by "Data".
            /// </summary>
            static Regex tabularDataCommandRegex = new Regex(@"Set.*Data");

            public ScriptHandler() : base(Owned.By<Addin>(""))
            {
                this.TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                this.TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                this.PersistenceScope = PersistenceScope.Project;
                this.Description = string.Format("Migration called to convert TSMS TS to SM.");
            }

            /// <summary>
            /// Returns true only for matching commands whose SheetName is exactly the TSMS table
            /// name. The Variables entries are then renamed from Transverse Shear XY/XZ to Shear
            /// Modulus XY/XZ.
            /// </summary>
            private bool TryMigrateTSMSTabularDataCommands(
                CommandInvokeArgumentInfo commandInvokeArgInfo,
                IProtectedContext commandContext,
                out CommandInvokeArgumentInfo newCommandInvokeArgInfo)
            {
                // Setting the out value first means every false return hands back the original
                // argument info.
                newCommandInvokeArgInfo = commandInvokeArgInfo;
                var match = tabularDataCommandRegex.Match(commandInvokeArgInfo.CommandName);

                if (!match.Success)
                    return false;

                var newCommandArgs = new ArgumentDictionary(commandInvokeArgInfo.ArgumentDictionary);
                object value;
                // The "as string" cast gives null for a non-string SheetName, so such commands are
                // not migrated.
                if (!newCommandArgs.TryGetValue("SheetName", out value) || value as string != "Transverse Shear and Membrane Stiffness")
                    return false;

                if (newCommandArgs.TryGetValue("Variables", out value))
                {
                    IList variables = null;
                    string s = value as string;
                    // A single string is wrapped in a one-element list, so "Transverse Shear XY"
                    // is written back as a list holding "Shear Modulus XY".
                    if (s != null)
                    {
                        variables = new List<string> { s };
                    }
                    else
                    {
                        // When Variables is already an IList, its elements are replaced in place
                        // in that same list object.
                        variables = value as IList;
                    }

                    // The null check ends the loop at once when Variables is neither a string nor
                    // an IList.
                    for (int i = 0; variables != null && i < variables.Count; i++)
                    {
                        // Each entry is renamed at most once, because a replaced value no longer
                        // equals either old name.
                        if (variables[i] as string == "Transverse Shear XY")
                            variables[i] = "Shear Modulus XY";   // Shear Modulus XY
                        if (variables[i] as string == "Transverse Shear XZ")
                            variables[i] = "Shear Modulus XZ";   // Shear Modulus XZ
                    }

                    newCommandArgs["Variables"] = variables;
                }

                newCommandInvokeArgInfo = new CommandInvokeArgumentInfo(commandInvokeArgInfo.CommandName, newCommandArgs, commandInvokeArgInfo.CommanSpec);
                return true;
            }

            /// <summary>
            /// Handles the "Gasket Parameters" sheet by dropping the Index argument. It returns
            /// true for any such Set...Data command, whether or not an Index was present.
            /// </summary>
            private bool TryMigratePARATabularDataCommands(
                CommandInvokeArgumentInfo commandInvokeArgInfo,
                IProtectedContext commandContext,
                out CommandInvokeArgumentInfo newCommandInvokeArgInfo)
            {
                newCommandInvokeArgInfo = commandInvokeArgInfo;
                var match = tabularDataCommandRegex.Match(commandInvokeArgInfo.CommandName);

                if (!match.Success)
                    return false;

                var newCommandArgs = new ArgumentDictionary(commandInvokeArgInfo.ArgumentDictionary);
                object value;
                if (!newCommandArgs.TryGetValue("SheetName", out value) || value as string != "Gasket Parameters")
                    return false;

                // Remove runs only after TryGetValue confirms the key exists.
                if (newCommandArgs.TryGetValue("Index", out value))
                {
                    newCommandArgs.Remove("Index");
                }

                newCommandInvokeArgInfo = new CommandInvokeArgumentInfo(commandInvokeArgInfo.CommandName, newCommandArgs, commandInvokeArgInfo.CommanSpec);
                return true;
            }

            #region IScriptCommandArgumentValueMigrationHandler Members
            /// <summary>
            /// Gets the value of the modified argument whose value needs to be migrated.
            /// </summary>
            /// <param name="commandInvokeArgInfo"> Instance of <see cref="CommandInvokeArgumentInfo"/> consisting of information related to a command being invoked </param>
            /// <param name="commandContext"> Instnace of command context </param>
            /// <returns> Instance of <see cref="CommandInvokeArgumentInfo"/></returns>
            public CommandInvokeArgumentInfo MigrateCommandArgumentValue(
                CommandInvokeArgumentInfo commandInvokeArgInfo,
                IProtectedContext commandContext)
            {
                // The TSMS sheet is tried first. The two methods require different SheetName
                // values, so at most one of them can apply to a command.
                CommandInvokeArgumentInfo newCommandInvokeArgInfo;
                bool val;
                val = TryMigrateTSMSTabularDataCommands(commandInvokeArgInfo, commandContext, out newCommandInvokeArgInfo);
                if (val)
                {
                    return newCommandInvokeArgInfo;
                }

                val = TryMigratePARATabularDataCommands(commandInvokeArgInfo, commandContext, out newCommandInvokeArgInfo);
                if (val)
                {
                    return newCommandInvokeArgInfo;
                }
                // Commands that neither method recognises pass through unchanged.
                return commandInvokeArgInfo;
            }

            #endregion
        }
    }
}
