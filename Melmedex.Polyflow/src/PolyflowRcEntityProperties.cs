using System.CodeDom.Compiler;
using Melmedex.Addins.Infrastructure.Solving;

namespace Melmedex.Polyflow
{

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class PolyflowRcEntityProperties
    {
        public const string File = "File";
        public const string OldHashCode = "OldHashCode";
    }
}
