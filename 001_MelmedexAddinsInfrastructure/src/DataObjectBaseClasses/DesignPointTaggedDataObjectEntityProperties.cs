using System.CodeDom.Compiler;
using Melmedex.Core.TypeGenerator;

namespace Melmedex.Addins.Infrastructure.DataObjectBaseClasses
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DesignPointTaggedDataObjectEntityProperties
    {
        public const string TaggedDesignPoint = "TaggedDesignPoint";
    }
}
