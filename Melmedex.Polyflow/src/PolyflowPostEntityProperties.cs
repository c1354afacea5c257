using System.CodeDom.Compiler;

namespace Melmedex.Polyflow
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class PolyflowPostEntityProperties
    {
        public const string DataFile = "DataFile";
        public const string PubFile = "PubFile";
        public const string DataConnections = "DataConnections";
        public const string GeneratedFiles = "GeneratedFiles";
    }
}
