using System.CodeDom.Compiler;
using Melmedex.Addins.Infrastructure.Solving;

namespace Melmedex.Polyflow
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class PolyflowSolutionEntityProperties
    {
        public const string File = "File";
        public const string Entity = "Entity";
        public const string ConnectionKey = "ConnectionKey";
        public const string RestartFiles = "RestartFiles";
        public const string ResultFiles = "ResultFiles";
        public const string CsvFiles = "CsvFiles";
        public const string OldSolverRestartMode = "OldSolverRestartMode";
        public const string OldResultFileKey = "OldResultFileKey";
        public const string OldRestartFileKey = "OldRestartFileKey";
        public const string OldCsvFileKey = "OldCsvFileKey";
        public const string OldResultHashCode = "OldResultHashCode";
        public const string OldRestartHashCode = "OldRestartHashCode";
        public const string OldCsvHashCode = "OldCsvHashCode";
    }
}
