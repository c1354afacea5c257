/*
 * Holds the two key strings naming parameters of the parameters-solver-ids query.
 */
namespace Melmedex.Rom.Queries
{
    public static class GetParametersSolverIdsQueryParameters
    {
        public const string SolverSystemId = "SolverSystemId";
        public const string ParametersSolverIds = "ParametersSolverIds";
    }
}
