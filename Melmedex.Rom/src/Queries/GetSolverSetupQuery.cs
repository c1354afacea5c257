namespace Melmedex.Rom.Queries
{
    using Core.Commands;
    using DataObjects;
    using System;
    using Core.DataModel;

    /// <summary>
    /// Retrieve the setup of a solver system.
    /// Return null if no such solver system has been registered.
    /// </summary>
    [Query]
    public class GetSolverSetupQuery : IQuery
    {
        [Parameter]
        public string SolverSystemId;

        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Setup;

        public void Execute(IQueryContext context)
        {
            // Only a missing id throws; an unknown id is not an error here.
            if (String.IsNullOrWhiteSpace(SolverSystemId))
                throw new ArgumentNullException("SolverSystemId");

            var component = SolverSystemHandlerDataObject.GetSolverSystemHandler(context, SolverSystemId);

            // An unregistered system leaves component null, so Setup receives null as the summary
            // states.
            Output.SetIfNotNull(Setup, component?.Setup);
        }
    }
}
