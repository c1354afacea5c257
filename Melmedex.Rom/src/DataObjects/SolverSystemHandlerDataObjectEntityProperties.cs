namespace Melmedex.Rom.DataObjects
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SolverSystemHandlerDataObjectEntityProperties
    {
        public const string Setup = "Setup";
        
        public const string ActionMode = "ActionMode";
        
        public const string SnapshotCache = "SnapshotCache";
        
        public const string ProjectHandler = "ProjectHandler";
        
        public const string MeshFile = "MeshFile";
        
        public const string ProcessedMeshFile = "ProcessedMeshFile";
        
        public const string OutdatedDueToNonParametricChange = "OutdatedDueToNonParametricChange";
        
        public const string ContainedApprovedGeneratedData = "ContainedApprovedGeneratedData";
    }
}
