namespace Melmedex.Rom.DataObjects
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SetupDataObjectEntityProperties
    {
        public const string Setup = "Setup";
        
        public const string Solver = "Solver";
    }
}
