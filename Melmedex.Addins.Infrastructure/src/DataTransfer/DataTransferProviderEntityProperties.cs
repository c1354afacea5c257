using System.CodeDom.Compiler;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DataTransferProviderEntityProperties
    {
        public const string DataConnections = "DataConnections";
        public const string TransferDataObject = "TransferDataObject";
    }
}
