using System.CodeDom.Compiler;

namespace Melmedex.Addins.Infrastructure.DataObjectBaseClasses
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DesignPointTaggedDataObjectEntityProperties
    {
        public const string TaggedDesignPoint = "TaggedDesignPoint";
    }
}
