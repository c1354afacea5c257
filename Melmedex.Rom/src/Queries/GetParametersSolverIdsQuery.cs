using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Rom.DataObjects;

namespace Melmedex.Rom.Queries
{
    /// <summary>
    /// <para>
    ///  Return the mapping between the Workbench parameters and the Solver ID of such parameters.
    ///  The output may be empty, for example if the solver does not support import of a ROM archive.
    /// </para>
    /// </summary>
    [Query]
    public partial class GetParametersSolverIdsQuery : IQuery
    {
        /// <summary>
        /// <para>Define IQuery.Execute method.</para>
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // Whitespace-only identifiers are rejected as well as null or empty ones, so no lookup
            // ever runs on a blank system identifier.
            if (String.IsNullOrWhiteSpace(SolverSystemId))
                throw new ArgumentNullException("SolverSystemId");

            var solverSystemHandlerDataObject = SolverSystemHandlerDataObject.GetSolverSystemHandler(context, SolverSystemId);
            if (solverSystemHandlerDataObject == null)
                throw new Exception(Message.Format("The system {0} is not registered.", SolverSystemId));

            var setupDataObject = context.Project.TryBind<SetupDataObject>(solverSystemHandlerDataObject.Setup);

            string queryName;
            // A solver with no registered query, or one registered with an empty name, gets an
            // empty mapping rather than an error.
            if (!Templates.GetParametersSolverIdsQueries.TryGetValue(setupDataObject.Solver, out queryName) ||
                string.IsNullOrEmpty(queryName))
            {
                // The caller always receives a non-null dictionary on this path, so it can tell
                // "no support" apart from a failure, which throws.
                Output.SetIfNotNull<Dictionary<DataReference, string>>(ParametersSolverIds,
                    new Dictionary<DataReference, string>());

                return;
            }

            var queryOutput = new Output<Dictionary<DataReference, string>>();
            var arguments = new CommandManager.ArgDictionary();
            arguments.Add("SolverSystemId", SolverSystemId);
            arguments.Add("ParametersSolverIds", queryOutput);

            // The solver-specific query fills queryOutput asynchronously; waiting here ensures Get
            // below reads a completed value.
            context.InvokeAsync(queryName, arguments).Wait();

            Output.SetIfNotNull<Dictionary<DataReference, string>>(ParametersSolverIds, queryOutput.Get());
        }
    }
}
