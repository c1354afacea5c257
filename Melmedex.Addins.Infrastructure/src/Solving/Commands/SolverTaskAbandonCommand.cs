namespace Melmedex.Addins.Infrastructure.Solving.Commands
{
    using Data;

    /// <summary>
    /// Abandons any pending state objects, including SolverTask
    /// </summary>
    [Melmedex.Core.Commands.Command(Namespace = "Infrastructure", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Advanced)]
    public class SolverTaskAbandonCommand : Melmedex.Core.Commands.ICommand
    {
        /// <param name="Entity">Reference to the SolverTask object.</param>
        [Melmedex.Core.Commands.ParameterAttribute]
        public Melmedex.Core.DataModel.DataReference Entity { get; set; }

        /// <summary>
        /// Execution method
        /// </summary>
        /// <param name="context">Context object to use for execution</param>
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            // A missing task reference is treated as nothing to abandon, so the command returns
            // without touching the project.
            if (object.ReferenceEquals(Entity, null))
            {
                return;
            }
            // TryBind is used instead of a strict bind, and a task that cannot be bound is
            // treated as nothing to abandon.
            SolverTask solverTask = context.Project.TryBind<SolverTask>(Entity);
            if (object.ReferenceEquals(solverTask, null))
            {
                return;
            }
            solverTask.Abandon(context);
        }
    }
}
