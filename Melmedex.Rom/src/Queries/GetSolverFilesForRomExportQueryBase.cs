/*
 * Base class for solver-specific queries that supply file references for a ROM export. Execute
 * only forwards to the subclass's DoExecute, which is expected to set FileReferences for
 * SolverSystemId.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Rom.Queries
{
    public abstract class GetSolverFilesForRomExportQueryBase : IQuery
    {
        [Parameter]
        public string SolverSystemId;

        [Parameter(IsReturnValue = true)]
        public Output<DataReferenceSet> FileReferences;

        public abstract void DoExecute(IQueryContext context);

        #region IQuery Members

        public void Execute(IQueryContext context)
        {
            this.DoExecute(context);
        }

        #endregion
    }
}
