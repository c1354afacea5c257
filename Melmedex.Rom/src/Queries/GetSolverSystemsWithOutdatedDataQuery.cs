/*
 * Returns the names of solver system handlers flagged as outdated by a non-parametric change, by
 * filtering every handler from the query context and passing the names out through the
 * return-value parameter.
 */
using Melmedex.Core.Commands;
using System;
using System.Linq;

namespace Melmedex.Rom.Queries
{
    /// <summary>
    /// Retrieve the list of solver systems with outdated data.
    /// </summary>
    [Query]
    public class GetSolverSystemsWithOutdatedDataQuery : IQuery
    {
        [Parameter(IsReturnValue = true)]
        public Output<System.Collections.Generic.IEnumerable<String>> SolverSystemIds;
        public void Execute(IQueryContext context)
        {
            // Where and Select are deferred, so each handler's flag is read only when the caller
            // enumerates the result.
            var retVal = DataObjects.SolverSystemHandlerDataObject.GetAllSolverSystemHandlers(context)
                .Where(handler=>handler.OutdatedDueToNonParametricChange).Select(handler=>handler.Name);
            Output.SetIfNotNull(SolverSystemIds, retVal);
        }
    }
}
