/*
 * Supplies the applicability filters for Polyflow solution containers and one extra update pass.
 * RegisterApplicabilityFilters lazily yields the development-only expert-property filters, then
 * fixed filters for read-only properties during solver updates, RSM design-point settings and two
 * members of the HiddenPollingComponentSolveSettings entity.
 * RegisterDynamicDataObjectApplicabilityFilters adds a read-only filter for that same entity type.
 * PerformAdditionalApplicabilityUpdates finds that entity in the sandbox and passes it to the
 * solve-settings updater.
 */
using System;
using System.Collections.Generic;

using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Polyflow.Gui;

using Melmedex.JobManager.Data;

namespace Melmedex.Polyflow.Gui
{
    /// <summary>
    /// ApplicabilityFilterEvaluator class for AP container
    /// </summary>
    public class SolutionApplicabilityFilterEvaluator : ApplicabilityFilterEvaluator
    {
        #region implemented abstract members of ApplicabilityFilterEvaluator
        /// <inheritdoc/>
        protected override ContainerKey ContainerKey
        {
            get
            {
                return Addin.polyflowResContainerKey;
            }
        }

        /// <inheritdoc/>
        protected override IEnumerable<ApplicabilityFilter> RegisterApplicabilityFilters()
        {
            // Because this method is an iterator, the expert-property filters come first and the
            // remaining filters follow in the order written below.
            foreach (ApplicabilityFilter filter in ExpertProperties.CreateApplicabilityFilterForDevelopmentOnlyProperties())
            {
                yield return filter;
            }

            yield return ExpertProperties.CreateReadOnlyPropertiesDuringSolverTaskUpdate();
            yield return
                ComponentSettingsForRsmDpUpdateHelpers.CreateHideComponentSettingsForRsmDpUpdateWhenNotDesignPointUpdateViaRsm();

            // The filter built here names only RsmUserString on the
            // HiddenPollingComponentSolveSettings type.
            var memberNames = new List<string>() { "RsmUserString" };
            yield return ApplicabilityFilterFactory.CreateShowMemberForRsmFilter(
                "HiddenPollingComponentSolveSettings", memberNames);

            // ExecutionMode gets a hide-always filter on the same entity type, called with a true
            // flag.
            memberNames = new List<string>() { "ExecutionMode" };
            yield return ApplicabilityFilterFactory.CreateHideAlwaysFilter(
                "HiddenPollingComponentSolveSettings", memberNames, true);
        }

        /// <inheritdoc/>
        protected override IEnumerable<ApplicabilityFilter> RegisterDynamicDataObjectApplicabilityFilters()
        {
            yield return ComponentSolveSettingsEntityFactory.CreateReadOnlyComponentSolveSettingsMembersDuringSolverTaskUpdate("HiddenPollingComponentSolveSettings");
        }

        /// <inheritdoc/>
        protected override void PerformAdditionalApplicabilityUpdates(IApplicabilityEvaluatorSandbox sandbox,
            IQueryContext context)
        {
            // All entities of the Polyflow solution container type are copied into a list. The
            // loop then keeps the first one whose Type is HiddenPollingComponentSolveSettings, and
            // the null check makes it ignore any later match.
            List<DataReference> allEntities =
               new List<DataReference>(sandbox.GetEntitiesByContainerType("Melmedex.Polyflow.Addin:PolyflowSolution"));
            DataReference csSettingsDataRef = null;
            foreach (DataReference entityRef in allEntities)
            {
                if ((csSettingsDataRef == null) && (entityRef.Type == "HiddenPollingComponentSolveSettings"))
                {
                    csSettingsDataRef = entityRef;
                }
            }

            // If the container has no such entity, the extra update is skipped.
            if (csSettingsDataRef != null)
            {
                SolveSettingsEntityApplicabilityUpdater.Update(sandbox, csSettingsDataRef, context);
            }
        }
        #endregion
    }
}
