using Melmedex.Core.Commands;
using Melmedex.Rom.Utilities;
using System;

namespace Melmedex.Rom.Queries
{
    /// <summary>
    /// Retrieve the full path to the directory where is stored the solver ROM production (snapshots and mesh).
    /// Return the full ROM working directory if SolverSystemId is empty.
    /// </summary>
    [QueryAttribute()]
    public class GetSystemProductionDirectoryQuery
        : IQuery
    {
        /// <param name="SolverSystemId">The identifier of the solver system.</param>
        [Parameter(IsOptional = true, Default = "")]
        public string SolverSystemId;

        /// <summary>
        /// Filled only when the caller bound an output; SetIfNotNull skips an unbound one.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<string> SystemProductionDirectory;

        public void Execute(IQueryContext context)
        {
            // Both null and empty count as "no system", so an omitted optional parameter yields
            // the whole ROM working directory.
            if (String.IsNullOrEmpty(SolverSystemId))
            {
                Output.SetIfNotNull(SystemProductionDirectory, Files.GetROMDirectoryPath(context));
            }
            else
            {
                // The path is only computed here, so the directory need not exist yet.
                Output.SetIfNotNull(SystemProductionDirectory, Files.GetSystemFullPath(context, SolverSystemId));
            }
        }
    }
}
