/*
 * Holds the two key strings naming parameters of the solver-files-for-ROM-export query.
 */
namespace Melmedex.Rom.Queries
{
    public static class GetSolverFilesForRomExportQueryParameters
    {
        public const string SolverSystemId = "SolverSystemId";
        public const string FileReferences = "FileReferences";
    }
}
