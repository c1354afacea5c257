using System.CodeDom.Compiler;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ExternalModelOutputProviderEntityProperties
    {
        public const string SignalModifiedDuringAcquire = "SignalModifiedDuringAcquire";
    }
}
