namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    using Melmedex.Addins.Infrastructure.Solving.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Sandboxing;

    /// <summary>
    /// How a solver task is sandboxed: the mode, who settles name conflicts of external files, and
    /// who is told where the external files went. Without a postprocessor of its own the default
    /// one is used, which hands the map to the SEC input.
    /// </summary>
    public class SolverTaskSandboxInformation
    {
        public SolverTaskSandboxInformation(SandboxMode sandboxMode)
            : this(sandboxMode, null)
        {
        }

        public SolverTaskSandboxInformation(SandboxMode sandboxMode, ITaskFileInfoConflictResolver conflictResolver)
        {
            SandboxMode = sandboxMode;
            ConflictResolver = conflictResolver;
            UseDefaultExternalFileMapPostprocessor = true;
        }

        public SolverTaskSandboxInformation(SandboxMode sandboxMode, ITaskFileInfoConflictResolver conflictResolver, IPostProcessSandboxExternalFileMap externalFileMapPostprocessor)
        {
            SandboxMode = sandboxMode;
            ConflictResolver = conflictResolver;
            ExternalFileMapPostprocessor = externalFileMapPostprocessor;
        }

        public SandboxMode SandboxMode { get; private set; }

        public ITaskFileInfoConflictResolver ConflictResolver { get; private set; }

        public IPostProcessSandboxExternalFileMap ExternalFileMapPostprocessor { get; private set; }

        public bool UseDefaultExternalFileMapPostprocessor { get; private set; }

        /// <summary>
        /// The same information with the given postprocessor.
        /// </summary>
        public SolverTaskSandboxInformation NewInformation(IPostProcessSandboxExternalFileMap externalFileMapPostprocessor)
        {
            return new SolverTaskSandboxInformation(SandboxMode, ConflictResolver, externalFileMapPostprocessor);
        }
    }
}
