/*
 * Runs a Polyflow solution update as a command. It resolves the container to a PolyflowSolution,
 * calls its Update with the given options while progress reporting allows abort but not
 * interruption, and returns the resulting UpdateState through the optional output parameter. A
 * missing solution or a null state ends the call with an exception, and no output is set in either
 * case.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Update;
using Melmedex.ProjectSchematic;
using static Melmedex.Core.Commands.Output;


namespace Melmedex.Polyflow
{
    [Command("UpdateSolution", Namespace = "Polyflow",
       Exposure = ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "UpdateSolution")]
    public class UpdateSolution : ICommand
    {

        [Parameter]
        public DataContainerReference Container = null;

        /// <summary>
        /// Passed to Update as is, including null when the caller omits it.
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public UpdateOptions UpdateOptions = null;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<UpdateState> UpdateState = null;

        public void Execute(IFullContext context)
        {
            Console.WriteLine(" *****  STARTING UPDATE POLYFLOW SOLUTION  *****");
            // disable interruption during computations
            context.ProgressMonitor.CanInterrupt = false;
            context.ProgressMonitor.CanAbort = true;

            context.ProgressMonitor.BeginTask(Message.Format("Update Solution"), 100.0);
            // The cast throws if the resolved object is some other type, so only a null result
            // reaches the check below.
            PolyflowSolution solution = (PolyflowSolution)Utilities.GetPolyflowResObject(Container, context);

            if (solution == null)
            {
                throw new ApplicationException(Message.Format("Cannot update Solution: PolyflowSolution object not found."));
            }

            UpdateState state = solution.Update(context, UpdateOptions);
            if (state == null)
            {
                // The container reference is attached to the exception before it is thrown.
                var ex = new UserReadableFailureException(Message.Format("No UpdateState object returned from RunSolver."));
                ex.SetDataContainerReference(Container);
                throw ex;
            }
            Console.WriteLine(" *****  ENDING UPDATE POLYFLOW SOLUTION  *****");
            SetIfNotNull(UpdateState, state);
        }
    }
}
