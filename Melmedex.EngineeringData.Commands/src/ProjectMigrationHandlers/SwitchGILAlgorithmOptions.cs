/*
 * Migrates Engineering Data so that the GIL linear multivariate algorithm names take their new
 * meanings, in both saved projects and recorded scripts. ProjectMigration supplies a
 * ProjectHandler whose Visit rewrites the AdaptedEntityMap of the Engineering Data container. In
 * each entry that mentions Interpolation Options, it renames "Linear Multivariate (CGAL)" to
 * "Linear Multivariate", and the old "Linear Multivariate" to "Linear Multivariate (Qhull)". In
 * the second case it also adjusts option lists and adds an ExtrapolationType qualifier.
 * ScriptMigration supplies a ScriptHandler whose MigrateCommand applies the same renaming to the
 * OptionValue of SetOption calls on the AlgorithmType option. Both handlers use the same target
 * version constants.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Melmedex.EngineeringData.Core;
using static Melmedex.EngineeringData.Core.Util;
using Melmedex.Core.Persistence;
using Melmedex.Utilities;
using Melmedex.Core.Persistence.Migration;
using IronPython.Runtime;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    /// <summary>
    /// Refactor the algorithm qualifiers in curve tables for new naming convention
    /// </summary>
    internal class SwitchGILAlgorithmOptions
    {

        #region Constants

        /// <summary>
        /// Version thresholds that both handler constructors parse into System.Version values.
        /// </summary>
        private const string TARGET_ED_VERSION = "22.1.0.149";

        private const string TARGET_FW_VERSION = "22.1.148.0";

        // GIL Algorithm constants
        private const string EDA_PROJECT_CONTAINER_TYPE = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";

        /// <summary>
        /// Name of the container value that holds the "$$"-separated list of adapted entity strings
        /// rewritten by the project handler.
        /// </summary>
        private const string ADAPTED_ENTITY_MAP = "AdaptedEntityMap";
        #endregion

        #region Project Handler

        /// <summary>
        /// Method to migrate engineering data
        /// </summary>
        /// <returns>migrationHandlerBase</returns>
        internal static MigrationHandlerBase ProjectMigration()
        {
            return new ProjectHandler();
        }

        /// <summary>
        /// Project Handler
        /// </summary>
        private class ProjectHandler : MigrationHandlerBase
        {
            /// <summary>
            /// Ctor for Project Handler
            /// </summary>
            public ProjectHandler()
                : base(Owned.By<Addin>("Project migration of GIL CGAL and Qhull algorithms"))
            {
                TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                PersistenceScope = PersistenceScope.ActiveProject;
                Description = "Migration called to switch GIL Qhull and CGAL algorithm identifiers";
            }

            /// <summary>
            /// Method to migrate engineering data
            /// </summary>
            /// <param name="storage">storage</param>
            /// <param name="context">context</param>
            /// <returns>bool</returns>
            public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
            {
                // Only Container nodes of the Engineering Data type are migrated. The Containers
                // parent returns true, and other node names defer to the base Visit. A Container
                // of another type, or one without the map, returns false unchanged.
                if (storage.Name == "Containers")
                {
                    return true;
                }

                if (storage.Name != "Container")
                {
                    return base.Visit(storage, context);
                }

                var containerNode = storage;

                if (containerNode.Name != "Container")
                {
                    return false;
                }

                var containerType = containerNode.TryReadString("container-type");

                if (!containerType.Success)
                {
                    return false;
                }
                if (containerType.ResultObject != EDA_PROJECT_CONTAINER_TYPE)
                {
                    return false;
                }

                StringBuilder newAdaptMap = new StringBuilder();

                MethodResult<string> migrList = containerNode.TryReadString(ADAPTED_ENTITY_MAP);
                if (!migrList.Success)
                {
                    return false;
                }

                // Empty pieces between separators are dropped, so they do not reappear in the
                // rewritten map.
                string[] adaptMap = migrList.ResultObject.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string map in adaptMap)
                {
                    string localStr = map;

                    // An entry is rewritten only if it mentions Interpolation Options and has a
                    // [qual]...[/qual] block; every other entry is appended as it is.
                    if ((localStr.Contains("Interpolation Options")) && localStr.Contains("[qual]") && localStr.Contains("[/qual]"))
                    {
                        // The entry must also have a [var]...[/var] section that contains that
                        // [qual] block, because the qualifier offsets below are taken within the
                        // variation text rather than the whole entry.
                        var variation = localStr.IndexOf("[var]", 0);
                        var varEnd = localStr.IndexOf("[/var]", 0);

                        string variationContents = localStr.Substring(variation + "[var]".Length, varEnd - variation - "[var]".Length);

                        const string separatorMajor = "%$%$";
                        const string separatorMinor = "%:%:";

                        StringBuilder qualifierListNew = new StringBuilder();
                        var qualStart = variationContents.IndexOf("[qual]", 0);
                        // The closing tag is searched from just past the opening one. The
                        // qualifier body is therefore the text between the first [qual] and the
                        // next [/qual] in the variation.
                        var qualEnd = variationContents.IndexOf("[/qual]", qualStart + "[qual]".Length);

                        string[] existingQualifiers = variationContents.Substring(qualStart + "[qual]".Length, qualEnd - qualStart - "[qual]".Length).Split(new string[] { separatorMajor }, StringSplitOptions.RemoveEmptyEntries);
                        // The flag is declared once per entry. After one qualifier upgrades plain
                        // Linear Multivariate to Qhull, every later qualifier of the same entry
                        // also gains a Qhull option. A single ExtrapolationType qualifier is
                        // appended after the loop.
                        bool addNewQualifierExtrapolationType = false;

                        foreach (string qual in existingQualifiers)
                        {
                            QualifierClass oldCurrentQualifier = new QualifierClass();
                            // Each qualifier holds a name, a qualification and an optional encoded
                            // option list, joined by the minor separator. At least two parts must
                            // be present for options[1] to be read.
                            string[] options = qual.Split(new string[] { separatorMinor }, StringSplitOptions.RemoveEmptyEntries);
                            oldCurrentQualifier.Name = Separator.DecodeString(options[0]);
                            oldCurrentQualifier.Qualification = Separator.DecodeString(options[1]);

                            // Each case renames once. CGAL becomes the plain name, and the plain
                            // name becomes Qhull and sets the flag. Any other qualification is
                            // kept as read.
                            switch (oldCurrentQualifier.Qualification)
                            {
                                case "Linear Multivariate (CGAL)":
                                    oldCurrentQualifier.Qualification = "Linear Multivariate";
                                    break;
                                case "Linear Multivariate":
                                    //This has been created from upgrade of release 19.1.  
                                    //User has defined the curve in that release
                                    //In the equivalent of the previous release, this would have been CGAL
                                    addNewQualifierExtrapolationType = true;
                                    oldCurrentQualifier.Qualification = "Linear Multivariate (Qhull)";
                                    break;
                            }

                            if (options.Length == 3)
                            {
                                // The decoded option list is split on ",," and handled as follows:
                                // the CGAL option is dropped, the plain name is kept, and Qhull is
                                // added right after it when the flag is set. For example, "Linear
                                // Multivariate,,Linear Multivariate (CGAL)" under a flagged
                                // qualifier yields the options Linear Multivariate and Linear
                                // Multivariate (Qhull). All other options are copied unchanged.
                                foreach (string opt in Separator.DecodeString(options[2]).Split(new string[] { ",," }, StringSplitOptions.RemoveEmptyEntries))
                                {
                                    switch (opt)
                                    {
                                        case "Linear Multivariate (CGAL)":
                                            // continue moves to the next option and skips the
                                            // generic Add below, so each handled option is added
                                            // at most once by its own case.
                                            continue;
                                        case "Linear Multivariate":
                                            oldCurrentQualifier.QualificationOptions.Add("Linear Multivariate");
                                            if (addNewQualifierExtrapolationType)
                                            {
                                                oldCurrentQualifier.QualificationOptions.Add("Linear Multivariate (Qhull)");
                                            }
                                            continue;
                                    }
                                    oldCurrentQualifier.QualificationOptions.Add(opt);
                                }
                            }

                            //Create up the options string
                            if (qualifierListNew.Length > 0)
                            {
                                qualifierListNew.Append(separatorMajor);
                            }
                            qualifierListNew.Append(Separator.EncodeString(oldCurrentQualifier.ToString()));
                        }

                        //Append new qualifier extrapolation type
                        if (addNewQualifierExtrapolationType)
                        {
                            // The added qualifier selects Projection to the Bounding Box and also
                            // offers Projection to the Convex Hull as an option.
                            QualifierClass oldCurrentQualifier = new QualifierClass();
                            oldCurrentQualifier.Name = "ExtrapolationType";
                            oldCurrentQualifier.Qualification = "Projection to the Bounding Box";
                            oldCurrentQualifier.QualificationOptions.Add("Projection to the Bounding Box");
                            oldCurrentQualifier.QualificationOptions.Add("Projection to the Convex Hull");

                            //Create up the options string
                            if (qualifierListNew.Length > 0)
                            {
                                qualifierListNew.Append(separatorMajor);
                            }
                            qualifierListNew.Append(Separator.EncodeString(oldCurrentQualifier.ToString()));
                        }

                        //Modify the existing string to accommodate the new list of properties
                        string newContents = variationContents.Remove(qualStart + "[qual]".Length, qualEnd - qualStart - "[qual]".Length);
                        newContents = newContents.Insert(qualStart + "[qual]".Length, qualifierListNew.ToString());

                        localStr = localStr.Remove(variation + "[var]".Length, varEnd - variation - "[var]".Length);
                        localStr = localStr.Insert(variation + "[var]".Length, newContents);
                    }

                    newAdaptMap.Append(localStr);
                    newAdaptMap.Append("$$");
                }

                // Remove the old adapted map
                storage.DeleteValue(ADAPTED_ENTITY_MAP);
                // Write the new adapted map
                storage.WriteString(ADAPTED_ENTITY_MAP, newAdaptMap.Length > 0 ? newAdaptMap.ToString(0, newAdaptMap.Length - "$$".Length) : migrList.ResultObject);

                return false;
            }
        }

        #endregion

        #region Script Handler

        /// <summary>
        /// Method to migrate scripting of engineering data used in project.
        /// </summary>
        /// <returns>migrationHandlerBase</returns>
        internal static MigrationHandlerBase ScriptMigration()
        {
            return new ScriptHandler();
        }

        /// <summary>
        /// Script Handler class
        /// </summary>
        private class ScriptHandler : MigrationHandlerBase, IScriptCommandMigrationHandler
        {
            /// <summary>
            /// Ctor for Script Handler
            /// </summary>
            public ScriptHandler()
                : base(Owned.By<Addin>("Script migration of GIL CGAL and Qhull algorithms"))
            {
                TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                PersistenceScope = PersistenceScope.ActiveProject;
                Description = "Migration called for changing GIL CGAL and Qhull qualifiers.";
            }

            /// <summary>
            /// Extract the qualifiers from the expression string
            /// </summary>
            /// <param name="pythonDict">A python dictionary containing qualifier names and qualifications</param>
            /// <returns>A dictionary of qualifier names and qualifications</returns>
            private static IDictionary<string, string> ExtractQualifiers(PythonDictionary pythonDict)
            {
                // Get the defaults first
                Dictionary<string, string> defaults = new Dictionary<string, string>(QualifierCollHelper.ActiveQualifierColl((new QualifierCollClass()).Iterator));

                if (pythonDict == null || pythonDict.Count == 0)
                {
                    return defaults;
                }

                IDictionary<string, string> retVal = new Dictionary<string, string>();
                foreach (KeyValuePair<object, object> kvp in pythonDict)
                {
                    retVal[kvp.Key as string] = kvp.Value as string;
                }

                return retVal ?? defaults; //If the migrated retVal is null, when we fallback to defaults
            }

            /// <summary>
            /// Migrate commands
            /// </summary>
            /// <param name="oldCmdInvokeInfo">oldCmdInvokeInfo</param>
            /// <param name="context">context</param>
            /// <returns>CommandInvokeInfo</returns>
            public CommandInvokeInfo MigrateCommand(CommandInvokeInfo oldCmdInvokeInfo, IProtectedContext context)
            {
                // Unbound commands are migrated only when their name starts with EngData. Bound
                // commands are migrated only when bound to a DataReference whose container is
                // named Engineering Data, or to a DataContainerReference with that base name. A
                // DataReference without a container, or any other reference type, leaves the
                // command unchanged.
                if(oldCmdInvokeInfo.BoundToObjectReference == null)
                {
                    if (!oldCmdInvokeInfo.CommandName.StartsWith("EngData"))
                    {
                        return oldCmdInvokeInfo;
                    }
                }
                else
                {
                    DataReference localRef = oldCmdInvokeInfo.BoundToObjectReference as DataReference;
                    DataContainerReference localContainerRef = oldCmdInvokeInfo.BoundToObjectReference as DataContainerReference;
                    string localContainerName = string.Empty;
                    if (localRef != null)
                    {
                        if (localRef.Container != null)
                        {
                            localContainerName = localRef.Container.BaseName;
                        }
                    }
                    else
                    {
                        if (localContainerRef != null)
                        {
                            localContainerName = localContainerRef.BaseName;
                        }
                        else
                        {
                            return oldCmdInvokeInfo;
                        }
                    }
                    
                    if (localContainerName != "Engineering Data")
                    {
                        return oldCmdInvokeInfo;
                    }
                }

                var commandName = oldCmdInvokeInfo.CommandName;
                // Bound calls may have an empty command name, in which case the bound member name
                // is checked for SetOption instead.
                if (string.IsNullOrEmpty(commandName))
                {
                    commandName = oldCmdInvokeInfo.BoundMemberName;
                }
                if (commandName.Contains("SetOption"))
                {
                    // Only SetOption calls that name the AlgorithmType option and carry an
                    // OptionValue are changed; if either argument is missing, the command is
                    // returned untouched.
                    if (!oldCmdInvokeInfo.NamedArguments.ContainsKey("OptionName"))
                    {
                        return oldCmdInvokeInfo;
                    }
                    else
                    {
                        if (oldCmdInvokeInfo.NamedArguments["OptionName"] as string != "AlgorithmType")
                        {
                            return oldCmdInvokeInfo;
                        }
                    }
                    if (!oldCmdInvokeInfo.NamedArguments.ContainsKey("OptionValue"))
                    {
                        return oldCmdInvokeInfo;
                    }
                    else
                    {
                       // The else-if limits each value to one rename: "Linear Multivariate (CGAL)"
                       // becomes "Linear Multivariate" and is not then turned into Qhull. The old
                       // plain name becomes "Linear Multivariate (Qhull)". NamedArguments of the
                       // passed object are changed in place, and that same object is returned.
                       if(oldCmdInvokeInfo.NamedArguments["OptionValue"] as string == "Linear Multivariate")
                        {
                            oldCmdInvokeInfo.NamedArguments["OptionValue"] = "Linear Multivariate (Qhull)";
                        }
                       else if (oldCmdInvokeInfo.NamedArguments["OptionValue"] as string == "Linear Multivariate (CGAL)")
                        {
                            oldCmdInvokeInfo.NamedArguments["OptionValue"] = "Linear Multivariate";
                        }
                    }
                }
                
                return oldCmdInvokeInfo;
            }
        }
        #endregion
    }
}
