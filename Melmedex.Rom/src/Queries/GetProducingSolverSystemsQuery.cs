using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Rom.DataObjects;

namespace Melmedex.Rom.Queries
{
    /// <summary>
    /// <para>
    /// Get the solver systems currently in "Production" mode.
    /// These solver systems are producing meshes and snapshots in
    /// the goal of creating a ROM project.
    /// </para>
    /// </summary>
    [Query]
    public partial class GetProducingSolverSystemsQuery : IQuery
    {
        /// <summary>
        ///  Execute method, defining IQuery contrat.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            var handlers = SolverSystemHandlerDataObject.GetAllSolverSystemHandlers(context);

            // The filter is deferred, so handlers are tested for Production mode when the output
            // is enumerated, not when this query runs.
            Output.SetIfNotNull<IEnumerable<string>>(SolverSystemIds,
                handlers.Where(h => h.ActionMode == ActionMode.Production)
                    .Select(h => h.Name));
        }
    }
}
