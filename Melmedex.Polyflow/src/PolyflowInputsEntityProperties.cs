using System.CodeDom.Compiler;

namespace Melmedex.Polyflow
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class PolyflowInputsEntityProperties
    {
        public const string _polyflowPost = "_polyflowPost";
        public const string _oldpolyflowPost = "_oldpolyflowPost";
    }
}
