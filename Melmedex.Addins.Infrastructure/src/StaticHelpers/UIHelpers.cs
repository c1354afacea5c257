using System;
using System.Collections.Generic;
using Melmedex.Utilities.Collections;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    /// <summary>
    /// A static class (like a module) of helpers for dealing with any UI issues in the solver add-ins
    /// </summary>
    public static class UIHelpers
    {
        /// <summary>
        /// Given a Command Context, a refresh-pending callback, and a collection of DataContainerReferences, find out if a user should be prompted to Update
        /// </summary>
        /// <param name="context">
        /// The <see cref="GuiOperationContext"/> in which the query is being run
        /// </param>
        /// <param name="parameterValueRefreshPending">
        /// A <see cref="ParameterValueRefreshPendingCallback"/> that tests if a commandContext troubled by an un-evaluated parameter exists somewhere
        /// </param>
        /// <param name="containers">
        /// A collection of <see cref="DataContainerReference"/>s that we want to check
        /// </param>
        /// <returns>
        /// whether or not a user should be prompted to Update
        /// </returns>
        public static bool ShouldPromptUserToRefreshContainers(
            GuiOperationContext context,
            ParameterValueRefreshPendingCallback parameterValueRefreshPending,
            IEnumerable<DataContainerReference> containers)
        {
            // Every container check reads context.CommandContext, so a null context is rejected
            // before any container is looked at.
            if (context == null)
            {
                throw new ArgumentNullException("context", "The given GuiOperationContext is null!");
            }

            // A null sequence throws, but an empty sequence returns false because there is nothing
            // to prompt about.
            if (containers == null)
            {
                throw new ArgumentNullException("containers", "The given DataContainerReference[] is null!");
            }

            // This stops at the first container that needs a prompt, so the containers after it
            // are never queried.
            foreach (DataContainerReference container in containers)
            {
                if (ShouldPromptUserToRefreshContainer(context, parameterValueRefreshPending, container))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true if any of the inputs to the given container were used to generate the output data at some previous time.
        /// </summary>
        public static bool IsUpstreamDataPreviouslyConsumed(
            IProtectedContext context,
            DataContainerReference container)
        {
            // Output generation times from the last update, keyed by container. A recorded time of
            // 0 means that source is treated as never used to generate output.
            ReadOnlyDictionary<DataContainerReference, long> generationTimes =
                context.Project.GetOutputsGeneratedTimesFromLastUpdate(container);
            // The string keys only group the sources. Only the container references inside each
            // group are checked.
            ReadOnlyDictionary<string, List<DataContainerReference>> sources =
                GetSourcesForContainerQuery.InvokeAndWait(context, container);
            foreach (KeyValuePair<string, List<DataContainerReference>> keyValuePair in sources)
            {
                foreach (DataContainerReference source in keyValuePair.Value)
                {
                    // A source that is missing from the map, or is recorded with 0, does not
                    // count. The first source with a non-zero time is enough to return true.
                    if (generationTimes.ContainsKey(source) && generationTimes[source] != 0)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Asks the user whether upstream data should be re-read
        /// </summary>
        /// <returns>
        /// Returns true only if the user says that data should be refreshed.
        /// </returns>
        public static bool PromptToRefreshUpstreamData()
        {
            // This is a modal Yes/No box over the main window. Any result other than Yes returns
            // false.
            if (UI.Toolkit.MessageBox.Show(
                UIManager.Instance.MainWindow.Window,
                Message.Format("Upstream data needs to be re-read.  Would you like to read the upstream data?"),
                Message.Format("MELMEDEX Workbench"),
                MessageBoxType.Warning, MessageBoxButtons.YesNo)
                == DialogResult.Yes)
                return true;
            return false;
        }

        /// <summary>
        /// Get an ID string for the given container
        /// </summary>
        public static string GetIdForContainer(View view, DataContainerReference dcRef)
        {
            // Stays empty when the container has no coordinates in this view.
            string output = string.Empty;
            List<Coordinate> coords;
            if (view.CoordinateMap.TryGetValue(dcRef, out coords))
            {
                // The first coordinate's label starts the output unchecked. Later labels are
                // appended only if they are non-empty and not already found in the joined text, so
                // labels A, B, A give "A, B".
                List<Coordinate>.Enumerator coordsEnumerator = coords.GetEnumerator();
                coordsEnumerator.MoveNext();
                output = IDManager.GetAlphabeticLabelFromCoordinate(coordsEnumerator.Current);
                while (coordsEnumerator.MoveNext())
                {
                    string alphLabel = IDManager.GetAlphabeticLabelFromCoordinate(coordsEnumerator.Current);
                    if (!string.IsNullOrEmpty(alphLabel) && !output.Contains(alphLabel))
                    {
                        // The separator is added only after existing text, so an empty first label
                        // never leads to ", B".
                        if (!string.IsNullOrEmpty(output))
                        {
                            output += ", ";
                        }
                        output += alphLabel;
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Gets the first Selected <see cref="DataContainerReference" /> from the Schematic View
        /// with the matching entityType from the given <see cref="IReadDataModel" />
        /// </summary>
        /// <returns>
        /// A Selected <see cref="DataContainerReference" /> from the Schematic View
        /// with the matching entityType from the given <see cref="IReadDataModel" />,
        /// or null if there is no match
        /// </returns>
        public static DataContainerReference GetSelectedContainerByEntityType(
            View view,
            IReadDataModel project,
            string entityType)
        {
            // Items are tested in selection order and null items are skipped. entityType is
            // compared by ordinal string equality, and the first match wins.
            foreach (DataContainerReference item in view.GetSelection<DataContainerReference>().Items)
            {
                if ((item != null) && (project.GetContainerType(item) == entityType))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Forces the Properties view to refresh.
        /// </summary>
        public static void ForcePropertiesViewRefresh()
        {
            // Non-interactive runs have no UI to refresh, so nothing happens.
            if(UIManager.IsRunningInteractively)
            {
                Workspace workspace = UIManager.Instance.GetActiveWorkspace();
                // Each missing piece ends the call quietly instead of throwing, so this can be
                // called whenever properties may have changed.
                if (null == workspace) return;

                View propView = workspace.GetView("Property");
                if (null == propView) return;
                if (null == propView.Model) return;

                // Observers of the property view's model receive an UPDATE event tagged with that
                // view's name.
                propView.Model.NotifyObservers(new ViewModelEvent(TableModelEvent.UPDATE, propView.Name));
            }
        }

        /// <summary>
        /// Given a GuiOperationContext, a refresh-pending callback, and a container, find whether the user should be prompted to update.
        /// </summary>
        /// <param name="context">
        /// A <see cref="GuiOperationContext"/>
        /// </param>
        /// <param name="parameterValueRefreshPending">
        /// A <see cref="ParameterValueRefreshPendingCallback"/> that tests if a commandContext troubled by an un-evaluated parameter exists somewhere
        /// </param>
        /// <param name="container">
        /// A <see cref="DataContainerReference"/>
        /// </param>
        /// <returns>
        /// whether or not a user should be prompted to Update
        /// </returns>
        private static bool ShouldPromptUserToRefreshContainer(
            GuiOperationContext context,
            ParameterValueRefreshPendingCallback parameterValueRefreshPending,
            DataContainerReference container)
        {
            // A prompt needs both conditions: the upstream data was consumed before, and either an
            // upstream container has changed or the callback reports a pending parameter. The
            // callback is optional. It is not called when modified upstream containers are already
            // found.
            if (IsUpstreamDataPreviouslyConsumed(context.CommandContext, container))
            {
                if (ProjectSchematicHelper.GetModifiedUpstreamContainers(context.CommandContext, container).Count != 0
                    || ((parameterValueRefreshPending != null) && parameterValueRefreshPending(context.CommandContext, container)))
                {
                    return true;
                }
            }
            return false;
        }

    }
}
