using System.CodeDom.Compiler;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ConnectionsDataObjectEntityProperties
    {
        public const string InputConnections = "InputConnections";
        public const string InputConnectionsToRemove = "InputConnectionsToRemove";
    }
}
