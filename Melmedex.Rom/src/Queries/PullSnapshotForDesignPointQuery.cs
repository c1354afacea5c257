using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Rom.DataObjects;
using Melmedex.Rom.Interop.Snapshot;
using System;

namespace Melmedex.Rom.Queries
{
    /// <summary>
    /// Retrieve the snapshot calculated by a given solver system for a design point.
    /// </summary>
    [Query()]
    public class PullSnapshotForDesignPointQuery
        : IQuery
    {
        /// <param name="SolverSystemId">The identifier of the solver system.</param>
        [Parameter()]
        public string SolverSystemId;

        /// <param name="DesignPoint">DataReference to the design point</param>
        [Parameter()]
        public DataReference DesignPoint;

        /// <summary>
        /// Null is a normal result meaning no cached snapshot, not an error.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        /// <returns>The snapshot file name, or null if no snapshot was created for these inputs.</returns>
        public Output<string> SnapshotFileName;

        public void Execute(IQueryContext context)
        {
            // An unknown or unregistered id gives a null handler, which is reported as an argument
            // error, not an empty result.
            SolverSystemHandlerDataObject handler = SolverSystemHandlerDataObject.GetSolverSystemHandler(context, SolverSystemId);
            if (handler == null) throw new ArgumentException("The solver system is not registered as a ROM solver system.", "SolverSystemId");
            // Only a handler in Production mode is expected to have a snapshot cache, so any other
            // mode is rejected before the cache is touched.
            if (handler.ActionMode != ActionMode.Production) throw new ArgumentException("The solver system is not currently producing so no snapshot cache is associated to it.", "SolverSystemId");

            SnapshotCacheEntry entry = handler.SnapshotCache.Pull(context, DesignPoint);
            // A cache miss is passed through as null so callers can tell "not computed" apart from
            // a failure.
            if (entry == null)
                Output.SetIfNotNull(SnapshotFileName, null);
            else
                Output.SetIfNotNull(SnapshotFileName, entry.SnapshotFile);
        }
    }
}
