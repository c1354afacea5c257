/*
 * Routes host events to the ROM solver system handlers. ConnectEvents subscribes static handlers
 * to the non-parametric change, design point and workbench project event sources. The handlers
 * either forward the event to the solver handlers or cancel RSM and DCS updates when a
 * production-mode handler exists, and project save or replace resets the temporary folder.
 * DisconnectEvents removes the same handlers and then disconnects each event source.
 */
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.Messaging;

using Melmedex.Rom.DataObjects;
using Melmedex.Rom.Events;
using Melmedex.Rom.Interop.Common;

using Melmedex.Utilities;

namespace Melmedex.Rom.Utilities
{
    internal static class GlobalEvents
    {
        /// <summary>
        /// Must be paired with DisconnectEvents, because the static handlers stay attached until
        /// they are removed.
        /// </summary>
        public static void ConnectEvents()
        {
            NonParametricChangeEventSource.GetEventSource().NonParametricChange += OnNonParametricChange;
            DesignPointEventSource.GetEventSource().DesignPointUpdated += OnDesignPointUpdated;
            DesignPointEventSource.GetEventSource().RsmUpdateRequested += OnRsmUpdateRequested;
            DesignPointEventSource.GetEventSource().DcsUpdateRequested += OnDcsUpdateRequested;
            WorkbenchProjectEventSource.GetEventSource().ProjectReplaced += OnTemporaryDirectoryChanged;
            WorkbenchProjectEventSource.GetEventSource().ProjectSaved += OnTemporaryDirectoryChanged;
        }

        /// <summary>
        /// Handlers are detached in reverse order, and each source is disconnected only after its
        /// handlers are gone. The Rom.Events source is disconnected as well, although ConnectEvents
        /// does not subscribe to it.
        /// </summary>
        public static void DisconnectEvents()
        {
            WorkbenchProjectEventSource.GetEventSource().ProjectSaved -= OnTemporaryDirectoryChanged;
            WorkbenchProjectEventSource.GetEventSource().ProjectReplaced -= OnTemporaryDirectoryChanged;
            WorkbenchProjectEventSource.DisconnectEventSource();

            DesignPointEventSource.GetEventSource().DcsUpdateRequested -= OnDcsUpdateRequested;
            DesignPointEventSource.GetEventSource().RsmUpdateRequested -= OnRsmUpdateRequested;
            DesignPointEventSource.GetEventSource().DesignPointUpdated -= OnDesignPointUpdated;
            DesignPointEventSource.DisconnectEventSource();

            NonParametricChangeEventSource.GetEventSource().NonParametricChange -= OnNonParametricChange;
            NonParametricChangeEventSource.DisconnectEventSource();

            Melmedex.Rom.Events.EventSource.DisconnectEventSource();
        }

        private static void OnNonParametricChange(object sender, NonParametricChangeEventArgs eventArgs)
        {
            var context = eventArgs.Context;
            // The affected parameters are gathered into a list once, so every handler receives the
            // same list and the source is enumerated a single time.
            List<Core.DataModel.DataReference> parameters = eventArgs.AffectedParameters.ToList();
            foreach (var romSystem in SolverSystemHandlerDataObject.GetAllSolverSystemHandlers(context))
            {
                romSystem.OnNonParametricChange(context, parameters);
            }
        }

        /// <summary>
        /// Only handlers in Production mode receive the updated design point; the others are
        /// skipped.
        /// </summary>
        private static void OnDesignPointUpdated(object sender, DesignPointEventArgs eventArgs)
        {
            foreach (var romSystem in SolverSystemHandlerDataObject
                .GetAllSolverSystemHandlers(eventArgs.Context)
                .Where(handler => handler.ActionMode == ActionMode.Production))
            {
                romSystem.OnDesignPointUpdate(eventArgs.Context, eventArgs.DesignPoint);
            }
        }

        private static void OnRsmUpdateRequested(object sender, CommandEventArgs e)
        {
            // A single production-mode handler is enough to publish the warning and cancel the
            // whole RSM update command.
            if (SolverSystemHandlerDataObject.GetAllSolverSystemHandlers(e.Context).Any(
                handler => handler.ActionMode == ActionMode.Production))
            {
                Core.Session.PublishMessage(
                    e.Context,
                    MessageType.Warning,
                    "ROMRsmProductionUnsupported",
                    "ROM",
                    Core.Locale.Message.Format("Design point update via RSM is not supported for ROM production. In the Parameter Set bar property \"Update Option\", select \"Run in Foreground\". The update option \"Submit to Remote Solve Manager\" can be selected in the solver \"Solution\" component."),
                    string.Empty);
                ((IProtectedContext)e.Context).SetCommandCancellationStatus(CommandCancellationStatus.Cancelled);
            }
        }

        private static void OnDcsUpdateRequested(object sender, CommandEventArgs e)
        {
            // The DCS update is blocked only when the snapshot-production feature is off and at
            // least one production-mode handler exists; when the feature is enabled, the update
            // always proceeds.
            if (!Features.Current.GetFeatureState("Rom.DCSSnapshotProduction").IsEnabled &&
                SolverSystemHandlerDataObject.GetAllSolverSystemHandlers(e.Context).Any(
                handler => handler.ActionMode == ActionMode.Production))
            {
                Core.Session.PublishMessage(
                    e.Context,
                    MessageType.Warning,
                    "ROMDcsProductionUnsupported",
                    "ROM",
                    Core.Locale.Message.Format("DPS does not support design point updates for ROM production. In the properties for the Parameter Set bar, select \"Run in Foreground\" for the \"Update Option\"."),
                    string.Empty);
                ((IProtectedContext)e.Context).SetCommandCancellationStatus(CommandCancellationStatus.Cancelled);
            }
        }

        /// <summary>
        /// Both project save and project replace point the interop temporary folder at &lt;project
        /// temp dir&gt;\RomAddin.
        /// </summary>
        private static void OnTemporaryDirectoryChanged(object sender, CommandEventArgs e)
        {
            Rom.Interop.Common.RomObject.SetTemporaryFolder(System.IO.Path.Combine(e.Context.Project.FileManager.GetProjectTemporaryDirectoryPath(), @"RomAddin"));
        }
    }
}
