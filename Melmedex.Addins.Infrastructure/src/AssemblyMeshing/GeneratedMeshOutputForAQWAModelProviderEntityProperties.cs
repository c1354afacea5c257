using System.CodeDom.Compiler;

namespace Melmedex.Addins.Infrastructure.AssemblyMeshing
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class GeneratedMeshOutputForAQWAModelProviderEntityProperties
    {
        public const string PMDBFile = "PMDBFile";
        public const string ACMOFile = "ACMOFile";
        public const string Mechdb = "Mechdb";
        public const string UnitSystem = "UnitSystem";
    }
}
