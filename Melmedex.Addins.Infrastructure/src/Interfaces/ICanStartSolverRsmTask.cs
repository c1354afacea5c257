/*
 * Extends ICanStartSolverTask with one method that produces a CommandsXmlFileWrapper for an RSM
 * solve from the task, its start tag and the solution settings. Implementers must also provide
 * every base-interface member.
 */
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
    /// creating SolverRsmTask tasks.
    /// </summary>
    public interface ICanStartSolverRsmTask : ICanStartSolverTask
    {

        CommandsXmlFileWrapper CreateCommandsXmlFile(SolverTask task, SolverTaskStartTag startTag, ISolutionSettingsEntityProvider solutionSettings);
    }
}
