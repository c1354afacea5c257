using System.CodeDom.Compiler;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ExternalDataMaterialFieldDataOutputEntityProperties
    {
        public const string TransferFile = "TransferFile";
        public const string InputFiles = "InputFiles";
    }
}
