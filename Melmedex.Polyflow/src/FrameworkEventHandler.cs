/*
 * Keeps the Inputs and Outputs subdirectories of each Polyflow solution system in place across
 * project and design point changes. The constructor subscribes to three events of the
 * FrameworkEvents singleton. Every handler runs the same two steps, input directories then output
 * directories, with the event's context. Each step walks every solution container, resolves its
 * unique system directory name, and creates the missing subdirectory under each of the add-in
 * directories "PFL", "PFL-EX" and "PFL-BM".
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;

using Melmedex.Addins.Infrastructure.Events;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Messaging;
using Melmedex.Utilities;
using Melmedex.Core;

using Melmedex.Addins.Infrastructure.StaticHelpers;


namespace Melmedex.Polyflow
{
    internal class FrameworkEventHandler
    {
        /// <summary>
        /// Handlers are attached in the constructor, so every new instance attaches another set of
        /// handlers to the singleton.
        /// </summary>
        internal FrameworkEventHandler()
        {
            FrameworkEvents frameworkEvents = FrameworkEvents.Instance;
            frameworkEvents.DesignPointChanged += new EventHandler<FrameworkEventArgs>(frameworkEvents_DesignPointChanged);
            frameworkEvents.AboutToUpdateProject +=new EventHandler<FrameworkEventArgs>(frameworkEvents_AboutToUpdateProject);
            frameworkEvents.ProjectReplaced +=new EventHandler<FrameworkEventArgs>(frameworkEvents_ProjectReplaced);
        }

        void frameworkEvents_ProjectReplaced(object sender, FrameworkEventArgs e)
        {
            CheckAndReCreateInputDirectory(e.Context);
            CheckAndReCreateOutputDirectory(e.Context);
        }

        void frameworkEvents_AboutToUpdateProject(object sender, FrameworkEventArgs e)
        {
            // Auto-creation because of upgrade and copy/paste of setup stuffs not yet instantiated
            CheckAndReCreateInputDirectory(e.Context);
            CheckAndReCreateOutputDirectory(e.Context);
        }

        void frameworkEvents_DesignPointChanged(object sender, FrameworkEventArgs e)
        {                
            CheckAndReCreateInputDirectory(e.Context);
            CheckAndReCreateOutputDirectory(e.Context);
        }

        private void CheckAndReCreateInputDirectory(IFullContext context)
        {
            //create dirs here
            ReadOnlyCollection<DataContainerReference> refContainers;
            // Only solution containers are scanned; setup containers get no directories here.
            refContainers = context.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSolution");
            foreach (DataContainerReference refContainer in refContainers)
            {
                string idSystem = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, refContainer);

                // Containers without a unique system directory name are skipped.
                if (!string.IsNullOrEmpty(idSystem))
                {
                    // get the PFL directory
                    string[] addinDirs = { "PFL", "PFL-EX", "PFL-BM" };
                    string[] createSubdir = { "Inputs" };

                    foreach (string addinDir in addinDirs)
                    {
                        // Example: for a system directory name "SYS", three paths are requested,
                        // one per add-in directory. Inputs is appended to each non-empty path, so
                        // up to three Inputs directories may be created per container.
                        string addinFullDir = context.Project.FileManager.GetActiveAddinDirectoryPath(idSystem, addinDir);

                        if (!string.IsNullOrEmpty(addinFullDir))
                        {
                            foreach (string toAdd in createSubdir)
                            {
                                string pflDirINS = Path.Combine(addinFullDir, toAdd);

                                // Directory.CreateDirectory also creates missing parent
                                // directories, so a missing add-in directory is created along with
                                // its Inputs subdirectory.
                                if (!Directory.Exists(pflDirINS))
                                {
                                    // Any failure to create the directory is ignored, and the loop
                                    // goes on to the next add-in directory and container without
                                    // reporting it.
                                    try
                                    {
                                        Directory.CreateDirectory(pflDirINS);
                                    }
                                    catch
                                    {
                                        // Nothing to do
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }
        
        /// <summary>
        /// Same walk as CheckAndReCreateInputDirectory, with "Outputs" in place of "Inputs".
        /// Together the two steps can create up to six directories per solution container.
        /// </summary>
        private void CheckAndReCreateOutputDirectory(IFullContext context)
        {
            //create dirs here
            ReadOnlyCollection<DataContainerReference> refContainers;
            refContainers = context.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSolution");
            foreach (DataContainerReference refContainer in refContainers)
            {
                string idSystem = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, refContainer);

                if (!string.IsNullOrEmpty(idSystem))
                {
                    // get the PFL directory
                    string[] addinDirs = { "PFL", "PFL-EX", "PFL-BM" };
                    string[] createSubdir = { "Outputs" };

                    foreach (string addinDir in addinDirs)
                    {
                        string addinFullDir = context.Project.FileManager.GetActiveAddinDirectoryPath(idSystem, addinDir);

                        if (!string.IsNullOrEmpty(addinFullDir))
                        {
                            foreach (string toAdd in createSubdir)
                            {
                                string pflDirOUT = Path.Combine(addinFullDir, toAdd);

                                if (!Directory.Exists(pflDirOUT))
                                {
                                    try
                                    {
                                        Directory.CreateDirectory(pflDirOUT);
                                    }
                                    catch
                                    {
                                        // Nothing to do
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }
    }
}
