using System.CodeDom.Compiler;

namespace Melmedex.Polyflow
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class PolyflowSetupEntityProperties
    {
        public const string File = "File";
        public const string _polyflowSolution = "_polyflowSolution";
        public const string OldResultHashCode = "OldResultHashCode";
        public const string OldRestartHashCode = "OldRestartHashCode";
        public const string OldCsvHashCode = "OldCsvHashCode";
        public const string CurResultHashCode = "CurResultHashCode";
        public const string CurRestartHashCode = "CurRestartHashCode";
        public const string CurCsvHashCode = "CurCsvHashCode";
        public const string ImportedSetup = "ImportedSetup";
        public const string TaskType = "TaskType";
    }
}
