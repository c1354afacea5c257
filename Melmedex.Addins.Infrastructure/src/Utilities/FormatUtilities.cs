using System;
using System.Collections.Generic;
using System.Diagnostics;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core;
using Melmedex.ParameterManager.Queries;
using CoreMessage = Melmedex.Core.Locale.Message;
using System.Reflection;

namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>
    /// Methods to format various types of names used in the product.
    /// </summary>
    public static class FormatUtilities
    {
        /// <summary>
        /// Format the component name for displaying on the UI.
        /// Mostly called by add-ins.
        /// </summary>
        /// <param name="container">Data container.</param>
        /// <returns>Formatted name of the component containing the data container container.</returns>
        public static string FormatComponentDisplayName(DataContainerReference container)
        {
            // Lowercase form, so the name can sit in the middle of a sentence.
            return FormatComponentDisplayName(container, false);
        }

        /// <summary>
        /// Format the component name for displaying on the UI.
        /// Mostly called by Core.
        /// </summary>
        /// <param name="container">Data container.</param>
        /// <returns>Formatted (and capitalized first-letter!) name of the component containing the data container container.</returns>
        public static string FormatComponentDisplayNameWithCapitalization(DataContainerReference container)
        {
            // Capitalized form, so the name can open a sentence.
            return FormatComponentDisplayName(container, true);
        }

        /// <summary>
        /// Returns the system display name given a container reference.
        /// </summary>
        /// <param name="container">Any component's container.</param>
        /// <returns>The system display name.</returns>
        public static string FormatSystemDisplayName(DataContainerReference container)
        {
            // Null when no system in the schematic lists a component backed by this container, and
            // callers must handle that null.
            DataReference systemReference = GetSystemReferenceFromContainerReference(container);

            if (systemReference == null)
            {
                return null;
            }

            string systemDisplayName;
            // The system's display text is read under a read lock on the system's own container.
            // This is separate from the schematic lock taken during the lookup.
            using (CurrentContext.AsCommandContext.ContainerReadLock(systemReference.Container))
            {
                systemDisplayName = (string)CurrentContext.AsCommandContext.Project.GetProperty(systemReference, "DisplayText");
            }

            return systemDisplayName;
        }

        /// <summary>
        /// Returns a string formatted according to this convention:
        /// A string is formed that is unique to a design point and its associated project.  It is required to be unique such that the job prep code
        /// can decide when to clean up a 'remote' directory such that it can be reused by solvers running on that machine.  The convention created by
        /// this method will result in the formation of "Project Name/DPN" where N is the number of the local/active design point that is executing.
        /// Use the only when making RSM submissions.
        /// </summary>
        /// <returns>Formatted project name and design point name.</returns>
        public static string FormatProjectAndDesignPointNameForRsm()
        {
            string projectName = ((IExecutionContext)CurrentContext.AsQueryContext).Project.FileManager.ProjectName;
            // There must be an active design point, because its Name is used directly below.
            DataReference designPoint = GetActiveDesignPointQuery.InvokeAndWait(CurrentContext.AsQueryContext);

            // The design point Name gets a "DP" prefix. For project "Bracket" and a point named
            // "3", the result is "Bracket/DP3", unique per project and design point.
            string dpName = "DP" + designPoint.Name;

            return projectName + "/" + dpName;
        }

        /// <summary>
        /// Format the specified message parameter with the Assembly context of the the command that is executing.
        /// </summary>
        /// <param name="message">Message to be formatted.</param>
        /// <param name="arguments">Message's arguments.</param>
        /// <returns>The new message.</returns>
        [SkipMessagesForUpdateDictionary]
        internal static string FormatMessageWithAssemblyOfExecutingCommand(string message, params object[] arguments)
        {
            // With no command on the stack, the message is formatted without an assembly context.
            Assembly commandAssembly = GetAssemblyOfCurrentCommand();

            if (commandAssembly == null)
            {
                return CoreMessage.Format(message, arguments);
            }

            return CoreMessage.FormatWithContext(commandAssembly, message, arguments);
        }

        /// <summary>
        /// Finds the first command or query that exists in the correct call stack.
        /// When the rsm job manager code was updated for windows domain compatibility, it was found that the executing directory
        /// when running BB under different launchers is not the same.  Some launchers run from the install directory (normal BB executing directory) and
        /// some launchers run from the localcache directory where the command file was copied to run (the Rsm temp space directory).  Because of this
        /// variation we can no longer rely on the executing directory to define the assembly context.
        /// </summary>
        /// <returns>
        /// Returns the assembly contianing the command in the correct call stack or null if:
        ///  - The command Assembly is not a registered assembly (which shouldn't happen), or
        ///  - there is no current command in the call stack (which shouldn't happen).
        /// Throws if the Execute method has been removed/modified on ICommand and IQuery.
        /// </returns>
        internal static Assembly GetAssemblyOfCurrentCommand()
        {
            // Without a query context no command can be executing, so the stack walk is skipped.
            if (CurrentContext.AsQueryContext == null)
            {
                return null;
            }

            // The stack walk matches frames by the name "Execute". This guard fails loudly if that
            // member leaves either interface, rather than quietly returning null.
            if (typeof(ICommand).GetMethod("Execute") == null || typeof(IQuery).GetMethod("Execute") == null)
            {
                throw new InvalidOperationException("The Execute method on ICommand or IQuery has been either removed or renamed!  This method must be updated to account for this change!");
            }

            // Frames run from innermost outward, so the innermost command or query Execute wins.
            // For a nested sub-command, that is the sub-command's assembly.
            StackTrace currentStack = new StackTrace();
            for (int i = 0; i < currentStack.FrameCount; ++i)
            {
                MethodBase frameMethod = currentStack.GetFrame(i).GetMethod();

                //You can only declare a command or query in a class, therefore
                //we can safely cast to one of these interfaces.
                if (frameMethod.DeclaringType.GetInterface(typeof(ICommand).ToString()) != null
                    || frameMethod.DeclaringType.GetInterface(typeof(IQuery).ToString()) != null)
                {
                    //We've found the command or query.
                    //NOTE: This is dependent on the fact that ICommand and IQuery have an Execute method.
                    if (frameMethod.Name == "Execute")
                    {
                        //If this happens to be a sub-command call, then DeclaringType.Assembly will return the assemlby for addins module (where the sub-command/query is defined)
                        return frameMethod.DeclaringType.Assembly;
                    }
                }
            }

            // Reached only when no frame is an Execute method of a command or query type.
            return null;
        }

        /// <summary>
        /// Format the component name for displaying on the UI.
        /// </summary>
        /// <param name="container">Data container.</param>
        /// <param name="capitalizeFirstLetter">Whether to start the first letter of the formatted string</param>
        /// <returns>Formatted name of the component containing the data container container.</returns>
        private static string FormatComponentDisplayName(DataContainerReference container, bool capitalizeFirstLetter)
        {
            string systemDisplayName = null;
            DataReference systemReference = GetSystemReferenceFromContainerReference(container);
            if (systemReference != null)
            {
                using (CurrentContext.AsCommandContext.ContainerReadLock(systemReference.Container))
                {
                    systemDisplayName = (string)CurrentContext.AsCommandContext.Project.GetProperty(systemReference, "DisplayText");
                }
            }

            var componentDisplayName = GetComponentDisplayText(container);

            // Both names must be non-empty to build the message. Otherwise the raw container name
            // is returned untranslated.
            if (!string.IsNullOrEmpty(componentDisplayName)
                && !string.IsNullOrEmpty(systemDisplayName))
            {
                // Each casing is its own message literal, so each is translated separately rather
                // than capitalizing translated text.
                if (capitalizeFirstLetter)
                {
                    return CoreMessage.FormatWithContext(Assembly.GetCallingAssembly(),"Component {0} in system {1}", componentDisplayName, systemDisplayName);
                }
                else
                {
                    return CoreMessage.FormatWithContext(Assembly.GetCallingAssembly(),"component {0} in system {1}", componentDisplayName, systemDisplayName);
                }
            }
            else
            {
                return container.Name;
            }
        }

        /// <summary>
        /// Returns the System reference given a container created in that System.
        /// </summary>
        /// <param name="container">Any component container.</param>
        /// <returns>System reference.</returns>
        private static DataReference GetSystemReferenceFromContainerReference(DataContainerReference container)
        {
            // The whole scan holds a read lock on the schematic's static container.
            DataContainerReference schematicContainer = CurrentContext.AsCommandContext.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            using (CurrentContext.AsCommandContext.ContainerReadLock(schematicContainer))
            {
                foreach (DataReference system in CurrentContext.AsCommandContext.Project.GetDataReferencesByType(schematicContainer, "System"))
                {
                    var compList = (List<DataReference>)CurrentContext.AsCommandContext.Project.GetProperty(system, "Components");
                    foreach (DataReference c in compList)
                    {
                        var compContainerReference = (DataContainerReference)CurrentContext.AsCommandContext.Project.GetProperty(c, "DataContainer");
                        // Containers are matched by Name, not by reference identity. The first
                        // system listing a matching component is returned.
                        if (compContainerReference.Name == container.Name)
                        {
                            return system;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Only the first component for the container is used. Returns null when the query returns
        /// null or yields no components.
        /// </summary>
        private static string GetComponentDisplayText(DataContainerReference container)
        {
            var componentReferences = GetComponentsForContainerQuery.InvokeAndWait(CurrentContext.AsCommandContext, container, false);
            if (componentReferences != null)
            {
                var firstComponentReference = componentReferences.TryFirst();
                if (firstComponentReference != null)
                {
                    using (CurrentContext.AsCommandContext.ContainerReadLock(firstComponentReference.Container))
                    {
                        return (string)CurrentContext.AsCommandContext.Project.GetProperty(firstComponentReference, "DisplayText");
                    }
                }
            }

            return null;
        }
    }
}
