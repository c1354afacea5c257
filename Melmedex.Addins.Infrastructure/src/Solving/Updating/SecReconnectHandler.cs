using System;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Sec;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.Solving.Updating
{
    /// <summary>
    /// Class for handling reconnect with SEC logic and evaluating settings.
    /// </summary>
    internal class SecReconnectHandler : IExitCodeSource
    {
        /// <summary>
        /// The Sandbox object.
        /// </summary>
        private readonly SolverTaskSandbox sandbox;

        /// <summary>
        /// The ExpertProperties to use.
        /// </summary>
        private readonly ExpertProperties expertProperties;

        /// <summary>
        /// The ActiveSolverTaskData to use.
        /// </summary>
        private readonly ActiveSolverTaskData activeSolverTaskData;

        /// <summary>
        /// The initial interruption status.
        /// </summary>
        private readonly CommandCancellationStatus taskInterruptStatus;
        /// <summary>
        /// Whether the Addin sent a SEC interrupt signal.
        /// </summary>
        private readonly bool invokedSecInterrupt;

        /// <summary>
        /// The exit code from the solver.
        /// </summary>
        private int solverExitCode;

        /// <summary>
        ///  Whether to throw an exception for SEC failure to start.
        /// </summary>
        private bool throwSecFailedToStartException;

        /// <summary>
        /// Constructor of SecReconnectHandler.
        /// </summary>
        /// <param name="sandbox">The <see cref="SolverTaskSandbox"/> being used.</param>
        /// <param name="properties">The <see cref="ExpertProperties"/> to use.</param>
        /// <param name="activeSolverTaskData">The <see cref="ActiveSolverTaskData"/> to use.</param>
        /// <param name="taskInterruptStatus">The current interruption flag.</param>
        /// <param name="invokedSecInterrupt">Whether the Addin sent a Sec Interrupt signal.</param>
        internal SecReconnectHandler(SolverTaskSandbox sandbox, ExpertProperties properties, ActiveSolverTaskData activeSolverTaskData,
            CommandCancellationStatus taskInterruptStatus, bool invokedSecInterrupt)
        {
            // Only sandbox is required; expert properties and active task data may be null, and
            // ShutdownSecCommunication tolerates a null task data.
            if (sandbox == null)
            {
                throw new ArgumentNullException("sandbox");
            }
            this.sandbox = sandbox;
            expertProperties = properties;
            this.activeSolverTaskData = activeSolverTaskData;
            this.taskInterruptStatus = taskInterruptStatus;
            this.invokedSecInterrupt = invokedSecInterrupt;
        }

        /// <inheritdoc/>
        public int ExitCode
        {
            get
            {
                return solverExitCode;
            }
        }

        /// <summary>
        /// Value of <see cref="throwSecFailedToStartException"/>
        /// </summary>
        internal bool ThrowSecFailedToStartException
        {
            get
            {
                return throwSecFailedToStartException;
            }
        }

        /// <summary>
        /// Does the necessary reconnect logic and evaluates settings.
        /// </summary>
        /// <returns>The resultant <see cref="CommandCancellationStatus"/>.</returns>
        internal CommandCancellationStatus HandleSecReconnectLogic()
        {
            try
            {
                // PreChecks in reconnect mimic those during initial followProcess polling
                SecUtilities.CheckForSecFailureCause(sandbox.WorkingDirectory, sandbox.Container.ContainerReference);

                // Handle NonZero Exit Code
                bool exitCodeExists;
                int exitCode = SecUtilities.DetermineSolverNonZeroExitCode(sandbox.WorkingDirectory, out exitCodeExists);
                if (exitCodeExists)
                {
                    // If no exit code file exists, solverExitCode stays 0, which the evaluator
                    // treats as success.
                    solverExitCode = exitCode;
                }

                bool secInterrupted = invokedSecInterrupt;
                CommandCancellationStatus updatedInterruptStatus = taskInterruptStatus;
                // An interrupt signal from the add-in counts as interrupted without reading the
                // directory; otherwise the status becomes user-cancelled only if the directory
                // shows an interrupt.
                if (!secInterrupted && SecUtilities.WasSecInterrupted(sandbox.WorkingDirectory))
                {
                    secInterrupted = true;
                    updatedInterruptStatus = CommandCancellationStatus.CancelledByUserAction;
                }

                if (secInterrupted)
                {
                    // Wait for final SEC output and confirm interrupt has been applied
                    SecUtilities.ConfirmInterruptValidationFile(sandbox.WorkingDirectory, expertProperties);
                }

                // The start-failure check runs only for tasks that were still running, judged by
                // the initial status and not the updated one.
                if (taskInterruptStatus == CommandCancellationStatus.Running)
                {
                    throwSecFailedToStartException = SecUtilities.DidSecFailToStartStart(sandbox.WorkingDirectory, expertProperties);
                }

                return updatedInterruptStatus;
            }
            finally
            {
                // Nested finally blocks make output-file cleanup run even when shutting down
                // communication throws.
                try
                {
                    ShutdownSecCommunication();
                }
                finally
                {
                    // Output files are removed after every reconnect attempt, successful or not,
                    // so a later reconnect cannot read stale results.
                    SecUtilities.CleanOutputFilesFromDirectory(sandbox.WorkingDirectory);
                }
            }
        }

        /// <summary>
        /// Shutsdown the SEC communication.
        /// </summary>
        private void ShutdownSecCommunication()
        {
            if (activeSolverTaskData != null)
            {
                activeSolverTaskData.ShutdownSecCommunication();
            }
        }
    }
}
