using System.CodeDom.Compiler;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ExternalDataSetupDataTransferProviderEntityProperties
    {
        public const string ImportType = "ImportType";
    }
}
