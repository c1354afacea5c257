using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
using Melmedex.Addins.Infrastructure.Solving.TaskDefinitions;
using Melmedex.JobManager.Data;

namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>
    /// Interface for classes which opt into the requirements for
    /// creating RsmClientTask tasks.
    /// </summary>
    public interface ICanStartSolverTask
    {



        /// <summary>
        /// Hook run before the solver task starts, ahead of CreateTaskDefinition.
        /// </summary>
        void BeforeStartSolverTask(SolverTask task, SolverTaskStartTag startTag);

        /// <summary>
        /// The sandbox mode is decided by the caller and passed in, so the definition must follow
        /// it rather than pick its own.
        /// </summary>
        TaskDefinitionBase CreateTaskDefinition(SolverTask task, SolverTaskStartTag startTag, SandboxMode sandboxModeToBeUsed);

        /// <summary>
        /// Receives the working directory the task actually runs in, which may be a sandbox.
        /// </summary>
        void AfterStartSolverTask(SolverTask task, SolverTaskStartTag startTag, IOwnWorkingDirectory activeWorkingDirectory);

        /// <summary>
        /// The normal way a task gets its component solve settings; see
        /// AutoGetComponentSolveSettingsFromTaskContainer for the rare alternative.
        /// </summary>
        ComponentSolveSettingsEntity GetComponentSolveSettingsEntity(SolverTask task, SolverTaskStartTag startTag);

        /// <summary>
        /// See Remarks
        /// </summary>
        /// <param name="task"></param>
        /// <param name="startTag"></param>
        /// <returns>This function returns true when the SolverTask should automatically get the ComponentSolveSettingsEentity that has been overridden
        /// via SetComponentSolveSettingsEntity</returns>
        /// <remarks>This should be rarely needed, because the SolverTask should use GetComponentSolveSettingsEntity in almost all cases.
        /// This can be used in rare situation when the SolverTask does not need to wait before trying to get the setting.
        /// In particular, it's more dubious to do this for SolverRsmTask's than SolverBackgroundTask's.</remarks>
        bool AutoGetComponentSolveSettingsFromTaskContainer(SolverTask task, SolverTaskStartTag startTag);
    }
}
