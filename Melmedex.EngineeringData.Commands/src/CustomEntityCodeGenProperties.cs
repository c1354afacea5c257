using System.CodeDom.Compiler;


namespace Melmedex.EngineeringData.Commands
{

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class EDContainerPropertyDataObjectEntityProperties
    {
        public const string NumberOfMaterials = "NumberOfMaterials";
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ExternalModelDataObjectEntityProperties
    {
        public const string FileName = "FileName";
        public const string FileIdentifier = "FileIdentifier";
        public const string UniqueId = "UniqueId";
        public const string UnitSystem = "UnitSystem";
        public const string ApplicationSource = "ApplicationSource";
        public const string FileLastTimeChange = "FileLastTimeChange";
        public const string SourceFile = "SourceFile";
        public const string HasChanged = "HasChanged";
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DataTransferDataObjectEntityProperties
    {
        public const string DataTypeToTransferData = "DataTypeToTransferData";
        public const string TransferFile = "TransferFile";
    }
}
