using Melmedex.Core.Commands;
using System;
using System.Linq;

namespace Melmedex.Rom.Queries
{
    /// <summary>
    /// Retrieve the list of systems that contains data approved by the user as insignificant.
    /// </summary>
    [Query]
    public class GetSolverSystemsWithApprovedGeneratedDataQuery : IQuery
    {
        [Parameter(IsReturnValue = true)]
        public Output<System.Collections.Generic.IEnumerable<String>> SolverSystemIds;
        public void Execute(IQueryContext context)
        {
            // The filter runs lazily. The output holds a query, so the handlers are read and
            // filtered each time a caller enumerates it, not when Execute returns.
            var retVal = DataObjects.SolverSystemHandlerDataObject.GetAllSolverSystemHandlers(context)
                .Where(handler => handler.ContainedApprovedGeneratedData).Select(handler=>handler.Name);
            Output.SetIfNotNull(SolverSystemIds, retVal);
        }
    }
}
