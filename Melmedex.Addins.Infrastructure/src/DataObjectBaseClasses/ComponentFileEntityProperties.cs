using System.CodeDom.Compiler;

namespace Melmedex.Addins.Infrastructure.DataObjectBaseClasses
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ComponentFileEntityProperties
    {
        public const string File = "File";
        public const string Properties = "Properties";
    }
}
