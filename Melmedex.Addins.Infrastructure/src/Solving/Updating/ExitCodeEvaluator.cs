using System;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;

namespace Melmedex.Addins.Infrastructure.Solving.Updating
{
    /// <summary>
    /// Class for evaluating a solver task's exit code and whether it should thrown an UpdateFailureException.
    /// </summary>
    internal class ExitCodeEvaluator
    {
        /// <summary>
        /// The SolverErrorProvider to use.
        /// </summary>
        private readonly ISolverErrorProvider solverErrorProvider;
        /// <summary>
        /// The primary exit code source.
        /// </summary>
        private readonly IExitCodeSource solverTaskExitCodeSource;
        /// <summary>
        /// The secondary exit code source.
        /// </summary>
        private readonly IExitCodeSource secSolverExitCodeSource;
        /// <summary>
        /// The commandCancellationStatus.
        /// </summary>
        private readonly CommandCancellationStatus commandCancellationStatus;

        /// <summary>
        /// Creates a new instance of <see cref="ExitCodeEvaluator"/>.
        /// </summary>
        /// <param name="solverErrorProvider">The <see cref="ISolverErrorProvider"/> to use.</param>
        /// <param name="solverTaskExitCodeSource">The primary exit code source.</param>
        /// <param name="secSolverExitCodeSource">The secondary exit code source.</param>
        /// <param name="commandCancellationStatus">The <see cref="CommandCancellationStatus"/> of the <see cref="SolverTaskBase"/>.</param>
        internal ExitCodeEvaluator(ISolverErrorProvider solverErrorProvider, IExitCodeSource solverTaskExitCodeSource, IExitCodeSource secSolverExitCodeSource, CommandCancellationStatus commandCancellationStatus)
        {
            // The secondary exit code source may be null, so only the error provider and the
            // primary source are required here.
            if (solverErrorProvider == null)
            {
                throw new ArgumentNullException("solverErrorProvider");
            }
            if (solverTaskExitCodeSource == null)
            {
                throw new ArgumentNullException("solverTaskExitCodeSource");
            }

            this.solverErrorProvider = solverErrorProvider;
            this.solverTaskExitCodeSource = solverTaskExitCodeSource;
            // Left null when there is no secondary source; ThrowExitCodeExceptionIfNeeded then
            // reads the primary source alone.
            this.secSolverExitCodeSource = secSolverExitCodeSource;
            this.commandCancellationStatus = commandCancellationStatus;
        }

        /// <summary>
        /// Does the necessary checks for an exit code on the current exit code source(s).
        /// Will throw an <see cref="System.Exception"/> if needed.
        /// </summary>
        internal void ThrowExitCodeExceptionIfNeeded()
        {
            int exitCode;
            if (secSolverExitCodeSource != null)
            {
                // A zero secondary code with a nonzero primary code means the failure lies outside
                // what the secondary source reports, so the descriptive provider is skipped and a
                // fixed message is raised.
                if (secSolverExitCodeSource.ExitCode == 0 && solverTaskExitCodeSource.ExitCode != 0)
                {
                    throw new UserReadableUpdateFailureException(
                        "Solve ended with a nonzero exit code of " + solverTaskExitCodeSource.ExitCode +
                        ", this could mean that SEC crashed due to an exception or when using Component RSM to a Cluster, that a Cluster command failed or it could mean SEC's non-zero solver exit code reporting mechanism is broken and the solver exited with a non-zero exit code.");
                }

                // With a secondary source present, its code decides the outcome and the primary
                // code is not checked again past this point.
                exitCode = secSolverExitCodeSource.ExitCode;
            }
            else
            {
                exitCode = solverTaskExitCodeSource.ExitCode;
            }

            // A zero exit code never throws; a nonzero one throws unless the provider chooses to
            // ignore it for the current cancellation status.
            if (exitCode != 0 &&
                    !solverErrorProvider.ShouldIgnoreNonzeroExitCode(new SolverErrorProviderShouldIgnoreData(commandCancellationStatus, exitCode)))
            {
                // The provider may throw a more specific error first; if it returns, the generic
                // message below is raised.
                solverErrorProvider.ThrowDescriptiveErrorForExitCode(exitCode);

                throw new UserReadableUpdateFailureException(Message.Format("The solver failed with a non-zero exit code of : {0}", exitCode));
            }
        }
    }
}
