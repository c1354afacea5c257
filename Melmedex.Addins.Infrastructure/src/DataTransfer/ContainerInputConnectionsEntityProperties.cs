using System.CodeDom.Compiler;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ContainerInputConnectionsEntityProperties
    {
        public const string Connections = "Connections";
    }
}
