using System.CodeDom.Compiler;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DownstreamAwareDataTransferObjectEntityProperties
    {
        public const string TransferObject = "TransferObject";
        public const string DownstreamContainer = "DownstreamContainer";
    }
}
