/*
 * Four string keys for data entities; each value differs from its field name, so callers must
 * match on the value.
 */
namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    public static class ExposedMelmedexDataEntities
    {
        public const string CdbData = "MAPDLCdb";
        public const string DatabaseData = "MAPDLDatabase";
        public const string ResultsData = "MAPDLSolution";
        public const string SolverData = "MAPDLResults";
    }
}
