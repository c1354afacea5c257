namespace Melmedex.Rom.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.Locale;
    using Melmedex.Rom.DataObjects;
    
    /// <summary>
    /// Register a snapshot file of a ROM solver system.
    /// The snapshot file must already be in the solver production folder.
    /// </summary>
    [Command]
    public partial class RegisterNewSnapshotFileCommand
    {
        /// <summary>
        /// The identifier of the solver system.
        /// </summary>
        [Parameter]
        public string SolverSystemId;
        /// <summary>
        /// The name of the snapshot file.
        /// The snapshot must already be in the solver production folder.
        /// </summary>
        [Parameter]
        public string SnapshotName;
        #region Run
        /// <summary>
        /// Resolves the handler from SolverSystemId, then registers the named snapshot with it.
        /// </summary>
        public void Execute(IFullContext context)
        {
            var runner = SolverSystemHandlerDataObject.GetSolverSystemHandler(context, SolverSystemId);
            // An unknown identifier yields no handler; it is reported as a command argument error
            // naming the identifier, before any registration is tried.
            if (runner == null)
                throw new CommandArgumentException(Message.Format("The system {0} is not registered.", SolverSystemId));
            // SnapshotName is passed as given; this command does not check that the file is in the
            // production folder.
            runner.RegisterNewSnapshotFile(context, SnapshotName);
        }
        #endregion
    }
}
