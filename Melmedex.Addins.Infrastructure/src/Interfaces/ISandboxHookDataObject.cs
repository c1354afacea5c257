using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;

namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>
    /// This is an object that wants to do things after a sandbox is
    /// established.
    /// </summary>
    public interface ISandboxHookDataObject : IDataModelObject
    {
        /// <summary>
        /// Function that is called after the sandbox is fully created.
        /// </summary>
        /// <param name="task">The task that the object is a member of.</param>
        /// <param name="startTag">The startTag for the task being executed.</param>
        /// <param name="sandboxDirectory">The sandbox directory as an ActiveWorkingDirectory</param>
        void AfterCreateSandbox(SolverTask task, SolverTaskStartTag startTag, IOwnWorkingDirectory sandboxDirectory);

        /// <summary>
        /// Function that is called when a previously created sandbox
        /// is being reconnected to.
        /// </summary>
        /// <param name="task">The task that the object is a member of.</param>
        /// <param name="sandboxDirectory">The sandbox directory as an ActiveWorkingDirectory</param>
        void BeforeReconnectSandbox(SolverTask task, IOwnWorkingDirectory sandboxDirectory);

    }
}
