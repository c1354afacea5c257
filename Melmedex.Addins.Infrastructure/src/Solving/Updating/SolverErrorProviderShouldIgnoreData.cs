using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.Solving.Updating
{
    /// <summary>
    /// Data packet to use for <see cref="ISolverErrorProvider.ShouldIgnoreNonzeroExitCode(SolverErrorProviderShouldIgnoreData)"/>
    /// </summary>
    public class SolverErrorProviderShouldIgnoreData
    {
        /// <summary>
        /// The commandCancellationStatus to use.
        /// </summary>
        private readonly CommandCancellationStatus commandCancellationStatus;

        /// <summary>
        /// The solverExitCode to use.
        /// </summary>
        private readonly int solverExitCode;

        /// <summary>
        /// Creates a new instance of <see cref="SolverErrorProviderShouldIgnoreData"/>
        /// </summary>
        /// <param name="commandCancellationStatus">The <see cref="CommandCancellationStatus"/> to use.</param>
        /// <param name="solverExitCode">The solver exit code to use.</param>
        internal SolverErrorProviderShouldIgnoreData(CommandCancellationStatus commandCancellationStatus, int solverExitCode)
        {
            // An immutable snapshot handed to the error provider so it can decide whether a
            // nonzero exit code reflects a cancellation.
            this.commandCancellationStatus = commandCancellationStatus;
            this.solverExitCode = solverExitCode;
        }

        /// <summary>
        /// The <see cref="CommandCancellationStatus"/>.
        /// </summary>
        public CommandCancellationStatus CommandCancellationStatus
        {
            get
            {
                return commandCancellationStatus;
            }
        }

        /// <summary>
        /// The solver exit code.
        /// </summary>
        public int SolverExitCode
        {
            get
            {
                return solverExitCode;
            }
        }
    }
}
