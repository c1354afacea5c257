/*
 * Reacts to design point events by closing Polyflow containers, stopping external helper programs
 * and remapping file references. Receive branches on the event name. Before the base design point
 * changes, it exits every solution container and then every setup container, and then kills helper
 * processes. After a change, it kills helper processes and remaps references to the design point
 * work directory. KillExternalApplicationProcesses asks each setup and solution data object
 * whether a given helper is running; for each yes, it kills processes by image name through
 * KillAllProcesses and publishes a warning.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;

using Melmedex.Utilities;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Messaging;

using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;

using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Receives events through IEventObserver; the base filter is constructed with the string
    /// "DesignPoint".
    /// </summary>
    class DesignPointEventHandler : StandardTopicFilter, IEventObserver
    {
        public DesignPointEventHandler() : base("DesignPoint")
        {
        }

        /// <summary>
        /// Kills every process with this image name in the current session. A process that exits
        /// between listing and killing, or that cannot be accessed, is skipped.
        /// </summary>
        private void KillAllProcesses(string name)
        {
            // The session of this process is read once, so processes with the same image name in
            // other sessions are left running and only matches in this session are killed.
            int sessionId = Process.GetCurrentProcess().SessionId;
            // GetProcessesByName takes the image name without the ".exe" extension, for example
            // "polydata". When nothing matches, it returns an empty array and the loop does
            // nothing.
            Process[] procs = Process.GetProcessesByName(name);
            foreach (Process p in procs)
            {
                try
                {
                    // Both the session check and Kill sit inside the try, so a failure on one
                    // process moves on to the next one instead of ending the sweep.
                    if (p.SessionId == sessionId)
                        p.Kill();
                }
                catch (InvalidOperationException) { }
                catch (Win32Exception) { }
            }
        }

        /// <summary>
        /// The two event names are tested with separate ifs, but one event carries one name, so at
        /// most one branch runs. Any other name produces only the console trace.
        /// </summary>
        public void Receive(IEvent eventInfo)
        {
            Console.WriteLine("Received DP event : name " + eventInfo.Name);
            if (eventInfo.Name == "DesignPointAboutToChange")
            {
                IFullContext context = (IFullContext)eventInfo.GetData("CommandContext");
                // The flag is unboxed directly, so the event must carry a bool under
                // "ChangeBaseDesignPoint". A null value throws NullReferenceException and any
                // other type throws InvalidCastException.
                bool bValue = (bool) eventInfo.GetData("ChangeBaseDesignPoint");
                // When the flag is false, the event ends after the trace: no container is exited
                // and no process is killed.
                if (bValue)
                {
                    ReadOnlyCollection<DataContainerReference> refContainers;
                    // Solution containers are exited before setup containers, one
                    // Exit.InvokeAndWait call per container, and helper processes are killed only
                    // after both loops.
                    refContainers = context.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSolution");
                    foreach (DataContainerReference container in refContainers)
                    {
                        Exit.InvokeAndWait(context, container);
                    }
                    
                    refContainers = context.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSetup");
                    foreach (DataContainerReference container in refContainers)
                    {
                        Exit.InvokeAndWait(context, container);
                    }
                    KillExternalApplicationProcesses(context);
                }
            }

            if (eventInfo.Name == "DesignPointChanged")
            {
                IFullContext context = (IFullContext)eventInfo.GetData("CommandContext");

                // Need to kill the external application before remmaping file
                KillExternalApplicationProcesses(context);

                // References are remapped to the work directory of the new design point. This runs
                // on every DesignPointChanged event and does not depend on the
                // ChangeBaseDesignPoint flag.
                Utilities.RemapFilesReferences(context, null, context.Project.FileManager.DesignPointWorkDirectoryName);
            }
        }

        /// <summary>
        /// Fetches four data objects for each setup container and two for each solution container.
        /// Each running check that returns true kills every process of one image name in this
        /// session and publishes a warning naming that program.
        /// </summary>
        private void KillExternalApplicationProcesses(IFullContext context)
        {
            // Polyflow setup cells stuff
            ReadOnlyCollection<DataContainerReference> refContainerPolyflowSetup;
            refContainerPolyflowSetup = context.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSetup");

            // The checks are independent ifs, so one container can cause several kills. The same
            // image name can also be killed again for a later container; by then the list is
            // usually empty and the call does nothing.
            foreach (DataContainerReference refContainerSetup in refContainerPolyflowSetup)
            {
                var polydataRc = (PolydataRc)Utilities.GetPolydataRcObject(refContainerSetup, context);
                var polyflowSetup = (PolyflowSetup)Utilities.GetPolyflowDatObject(refContainerSetup, context);
                var polyfuseSetup = (PolyfuseSetup)Utilities.GetPolyfuseSetupObject(refContainerSetup, context);
                var polymatSetup = (PolymatSetup)Utilities.GetPolymatSetupObject(refContainerSetup, context);

                if (polyflowSetup.isRunning())
                {
                    KillAllProcesses("polydata");
                    ErrorHelper.PublishWarningMessage(Message.Format("Unable to manage DesignPoint events while {0} is running.  The application will now be terminated in order to proceed with the DesignPoint opteration.", "Polydata"));
                }

                if (polydataRc.isRunning())
                {
                    KillAllProcesses("polypref");
                    ErrorHelper.PublishWarningMessage(Message.Format("Unable to manage DesignPoint events while {0} is running.  The application will now be terminated in order to proceed with the DesignPoint opteration.", "Editor of Polydata preferences")); ;
                }

                if (polyfuseSetup.isRunning())
                {
                    KillAllProcesses("polyfuse");
                    ErrorHelper.PublishWarningMessage(Message.Format("Unable to manage DesignPoint events while {0} is running.  The application will now be terminated in order to proceed with the DesignPoint opteration.", "Polyfuse"));
                }

                if (polymatSetup.isRunning())
                {
                    KillAllProcesses("polymat");
                    ErrorHelper.PublishWarningMessage(Message.Format("Unable to manage DesignPoint events while {0} is running.  The application will now be terminated in order to proceed with the DesignPoint opteration.", "Polymat"));
                }
            }

            // Polyflow Solution cells stuff
            ReadOnlyCollection<DataContainerReference> refContainerPolyflowSolution;
            refContainerPolyflowSolution = context.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSolution");

            foreach (DataContainerReference refContainerSolution in refContainerPolyflowSolution)
            {
                var polyflowRc = (PolyflowRc)Utilities.GetPolyflowRcObject(refContainerSolution, context);
                var polyflowSolution = (PolyflowSolution)Utilities.GetPolyflowResObject(refContainerSolution, context);

                if (polyflowRc.isRunning())
                {
                    // "polypref" is killed here as well as in the setup loop, and each sweep
                    // removes every such process in the session, whichever container started it.
                    KillAllProcesses("polypref");
                    ErrorHelper.PublishWarningMessage(Message.Format("Unable to manage DesignPoint events while {0} is running.  The application will now be terminated in order to proceed with the DesignPoint opteration.", "Editor of Polyflow preferences"));
                }

                // All setup containers are handled before any solution container, so the
                // setup-related kills and warnings come first.
                if (polyflowSolution.isListingViewerRunning())
                {
                    KillAllProcesses("polylst");
                    ErrorHelper.PublishWarningMessage(Message.Format("Unable to manage DesignPoint events while {0} is running.  The application will now be terminated in order to proceed with the DesignPoint opteration.", "Listing Viewer"));
                }

                if (polyflowSolution.isPolycurveRunning())
                {
                    KillAllProcesses("polycurve");
                    ErrorHelper.PublishWarningMessage(Message.Format("Unable to manage DesignPoint events while {0} is running.  The application will now be terminated in order to proceed with the DesignPoint opteration.", "Polycurve"));
                }

                if (polyflowSolution.isPolydiagRunning())
                {
                    KillAllProcesses("polydiag");
                    ErrorHelper.PublishWarningMessage(Message.Format("Unable to manage DesignPoint events while {0} is running.  The application will now be terminated in order to proceed with the DesignPoint opteration.", "Polydiag"));
                }

                if (polyflowSolution.isPolystatRunning())
                {
                    KillAllProcesses("polystat");
                    ErrorHelper.PublishWarningMessage(Message.Format("Unable to manage DesignPoint events while {0} is running.  The application will now be terminated in order to proceed with the DesignPoint opteration.", "Polystat"));
                }
            }
        }
    }
}
