namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    /// <summary>
    /// A list of exposed data transfer data entities.
    /// </summary>
    public static class ExposedDataTransferDataEntities
    {
        /// <summary>
        /// The base data transfer provider type.
        /// </summary>
        public const string DataTransferProviderType = "DataTransferProviderType";

        /// <summary>
        /// The downstream aware data transfer provider type.
        /// </summary>
        public const string DownstreamAwareDataTransferProviderType =
            "DownstreamAwareDataTransferProviderType";

        /// <summary>
        /// The downstream aware data transfer object type.
        /// </summary>
        public const string DownstreamAwareDataTransferObjectType =
            "DownstreamAwareDataTransferObjectType";

        /// <summary>
        /// The container input connections data entity.
        /// </summary>
        public const string ContainerInputConnections = "ContainerInputConnections";

        /// <summary>
        /// The outputs generated manager data entity.
        /// </summary>
        public const string OutputsGeneratedManagerDataEntityType =
            "OutputsGeneratedManagerDataEntityType";
    }
}
