using Melmedex.Core.Commands;
using Melmedex.Rom.DataObjects;
using System.Collections.Generic;
using System.Linq;


namespace Melmedex.Rom.Queries
{
    /// <summary>
    /// Get the solver systems currently in "Consumption" mode.
    /// These solver systems are using a ROM project to evaluate
    /// results rather than doing solves.
    /// </summary>
    [Query]
    public class GetConsumingSolverSystemsQuery
    {
        /// <summary>
        /// Set only when a caller asked for the return value; Output.SetIfNotNull skips the
        /// assignment when this output is null.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<IEnumerable<string>> SolverSystemIds;

        public void Execute(IQueryContext context)
        {
            // The sequence is lazy, so handlers are read and filtered when the caller enumerates
            // it, not when Execute runs.
            Output.SetIfNotNull(
                SolverSystemIds,
                SolverSystemHandlerDataObject.GetAllSolverSystemHandlers(context)
                    .Where(h => h.ActionMode == Melmedex.Rom.DataObjects.ActionMode.Consumption)
                    .Select(h => h.Name));
        }
    }
}
