/*
 * Extends the solver-task start contract with one method that builds the ProcessStartInfo for a
 * background solve from the task, its start tag and the solution settings. Implementers must also
 * supply every ICanStartSolverTask member.
 */
using System.Diagnostics;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing;
using Melmedex.Addins.Infrastructure.Solving.Sec;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
using Melmedex.Addins.Infrastructure.Solving.TaskDefinitions;
using Melmedex.Addins.Infrastructure.Solving.Xml;
using Melmedex.JobManager.Data;

namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>
    ///  Interface for classes which opt into the requirements for
    /// creating SolverBackgroundTask tasks.
    /// </summary>
    public interface ICanStartSolverBackgroundTask : ICanStartSolverTask
    {

        ProcessStartInfo CreateProcessStartInfo(SolverTask task, SolverTaskStartTag startTag, ISolutionSettingsEntityProvider solutionSettings);
    }
}
