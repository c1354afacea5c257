using System;
using Melmedex.JobManager.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;

namespace Melmedex.Addins.Infrastructure.Solving.Utilities
{
    /// <summary>
    /// Utility methods specific to update
    /// </summary>
    public static class UpdateUtilities
    {
        /// <summary>
        /// Determines whether or not the container is running update.
        /// </summary>
        /// <param name="containerReference">The container reference.</param>
        /// <param name="containerKey">The container type</param>
        /// <returns>True when running update; false otherwise.</returns>
        public static bool IsPendingSolverTaskUpdateInProgress(DataContainerReference containerReference, ContainerKey containerKey)
        {
            if (containerReference == null)
            {
                throw new ArgumentNullException("containerReference");
            }
            if (containerKey == null)
            {
                throw new ArgumentNullException("containerKey");
            }

            // The cast assumes the container object for this reference and key is a
            // DataObjectContainer; any other type throws InvalidCastException.
            return ApplicabilityFunctions.IsPendingSolverTaskUpdateInProgress(SolverTask.GetSolverTaskDataObject((DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(containerReference, containerKey)));
        }

        /// <summary>
        /// Determines whether or not the update option is set to RSM.
        /// </summary>
        /// <param name="containerReference">The container reference.</param>
        /// <param name="containerKey">The container type</param>
        /// <returns>True when the update option is RSM; false otherwise.</returns>
        public static bool IsUpdateOptionRsm(DataContainerReference containerReference, ContainerKey containerKey)
        {
            // This cast assumes the settings object is a SolveSettingsEntity and throws otherwise,
            // unlike IsExecutionModeParallel, which reads through the base type.
            var solveSettingsEntity = (SolveSettingsEntity)BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(containerReference, containerKey);
            // Only RemoteSolveManager counts as RSM; every other run mode returns false.
            return solveSettingsEntity.UpdateOption == JobRunMode.RemoteSolveManager;
        }

        /// <summary>
        /// Determines whether the container has an execution mode of parallel.
        /// </summary>
        /// <param name="containerReference">The container reference.</param>
        /// <param name="containerKey">The container type</param>
        /// <returns></returns>
        public static bool IsExecutionModeParallel(DataContainerReference containerReference, ContainerKey containerKey)
        {
            var solveSettingsEntity = BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(containerReference, containerKey);
            // The comparison is ordinal and case-sensitive, so only the exact text "Parallel"
            // matches.
            return solveSettingsEntity.ExecutionMode == "Parallel";
        }

        /// <summary>
        /// Indicates whether it is possible for a solution task to be pushed to the background. 
        /// <para>This can only be determined while the task is running, and never while the task is completed or not started yet.</para>
        /// </summary>
        /// <param name="containerReference">The container reference.</param>
        /// <param name="containerKey">The container type</param>
        /// <returns></returns>
        public static bool IsSolverTaskAvailableToPushToBackground(DataContainerReference containerReference, ContainerKey containerKey)
        {
            return CanSolverTaskBePushedToBackground(SolverTask.GetSolverTaskDataObject(containerReference, containerKey));
        }

        /// <summary>
        /// Indicates whether it is possible for a solution task to be pushed to the background. 
        /// <para>This can only be determined while the task is running, and never while the task is completed or not started yet.</para>
        /// </summary>
        /// <param name="container">The container.</param>
        /// <returns></returns>
        public static bool IsSolverTaskAvailableToPushToBackground(DataObjectContainer container)
        {
            return CanSolverTaskBePushedToBackground(SolverTask.GetSolverTaskDataObject(container));
        }

        /// <summary>
        /// Utility method underlying <see cref="IsSolverTaskAvailableToPushToBackground(Melmedex.Core.DataModel.DataObjects.DataObjectContainer)"/>
        /// and <see cref="IsSolverTaskAvailableToPushToBackground(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.ContainerKey)"/>.
        /// </summary>
        /// <param name="solverTask">The solver task.</param>
        /// <returns></returns>
        public static bool CanSolverTaskBePushedToBackground(SolverTask solverTask)
        {
            // Checks run from cheapest to most specific: no task, then not a multimode foreground
            // task, then not started. Each returns false, so this never throws for a missing task.
            if (solverTask == null)
            {
                return false;
            }
            var multimode = solverTask as SolverMultimodeForegroundTask;
            if (multimode == null)
            {
                return false;
            }
            if (solverTask.SolverState != SolverTaskStatus.Started)
            {
                return false;
            }
            // A started multimode task that is already in the background returns false, so it
            // cannot be pushed a second time.
            return multimode.IsInForegroundMode;
        }
    }
}
