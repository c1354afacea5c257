using System.CodeDom.Compiler;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ComponentDataTransferProviderEntityProperties
    {
        public const string TransferFile = "TransferFile";
        public const string Files = "Files";
    }
}
