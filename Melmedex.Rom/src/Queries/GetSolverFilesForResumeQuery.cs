/*
 * Finds the registered solver system handler for the given id and binds its setup. It then looks
 * up the setup's solver in Templates.GetSolverFilesQueries to find the name of a solver-specific
 * query. If no name is found, the result is an empty reference set. Otherwise it runs that query
 * with the id and a fresh output slot, waits for it, and passes its result on.
 */
namespace Melmedex.Rom.Queries
{
    using Core.Commands;
    using Core.DataModel;
    using Core.Locale;
    using DataObjects;
    using System;

    /// <summary>
    /// Retrieves the references to solver files necessary for an import.
    /// The output may be empty, for example if the solver does not support import of a ROM archive.
    /// </summary>
    [Query]
    public class GetSolverFilesForResumeQuery : IQuery
    {
        [Parameter]
        public string SolverSystemId;
                
        [Parameter(IsReturnValue = true)]
        public Output<Core.DataModel.DataReferenceSet> SolverFiles;

        public void Execute(IQueryContext context)
        {
            // Whitespace-only ids are rejected as well as null or empty ones.
            if (String.IsNullOrWhiteSpace(SolverSystemId))
                throw new ArgumentNullException("SolverSystemId");

            SolverSystemHandlerDataObject solverHandler = SolverSystemHandlerDataObject.GetSolverSystemHandler(context, SolverSystemId);

            if (solverHandler == null)
                throw new Exception(Message.Format("The system {0} is not registered.", SolverSystemId));

            SetupDataObject setup = context.Project.TryBind<SetupDataObject>(solverHandler.Setup);

            string queryName;
            // A solver with no entry and one mapped to an empty name both give an empty set, not
            // an error.
            if (!Templates.GetSolverFilesQueries.TryGetValue(setup.Solver, out queryName) || String.IsNullOrEmpty(queryName))
            {
                Output.SetIfNotNull(SolverFiles, new DataReferenceSet());
                return;
            }

            var fileReferences = new Output<DataReferenceSet>();
            // The keys match the parameter fields of GetSolverFilesForRomExportQueryBase.
            var arguments = new CommandManager.ArgDictionary
            {
                { "SolverSystemId", SolverSystemId },
                { "FileReferences", fileReferences }
            };
            // Blocking here ensures fileReferences has been filled before it is read below.
            context.InvokeAsync(queryName, arguments).Wait();
            Output.SetIfNotNull(SolverFiles, fileReferences.Get());
        }
    }
}
