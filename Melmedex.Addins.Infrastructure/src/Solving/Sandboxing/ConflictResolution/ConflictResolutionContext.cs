namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.ConflictResolution
{
    #region Using Directives

    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure.Interfaces;

    #endregion Using Directives

    /// <summary>
    /// What a conflict resolver is told when an external file would land in a sandbox under a name
    /// already taken: the sandbox and the names taken so far.
    /// </summary>
    public class ConflictResolutionContext
    {
        public ConflictResolutionContext(IOwnWorkingDirectory sandbox, IEnumerable<string> takenDestinationNames)
        {
            Sandbox = sandbox;
            TakenDestinationNames = new List<string>(takenDestinationNames);
        }

        public IOwnWorkingDirectory Sandbox { get; private set; }

        public IList<string> TakenDestinationNames { get; private set; }
    }
}
