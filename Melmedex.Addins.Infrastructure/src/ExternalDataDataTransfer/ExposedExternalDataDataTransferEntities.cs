/*
 * String keys for external data transfers, for a CDB output provider and its output entity, and
 * for an external model provider and its output.
 */
using System.CodeDom.Compiler;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    public static class ExposedExternalDataDataTransferEntities
    {
        // Transfers
        public const string ExternalDataTraceOutput = "ExternalDataTraceOutput";
        public const string ExternalDataMaterialFieldDataOutput = "ExternalDataMaterialFieldDataOutput";
        public const string ExternalMaterialFieldDataSetup = "ExternalMaterialFieldDataSetup";
        public const string ExternalDataSetup = "ExternalDataSetup";
        public const string ExternalTraceDataSetup = "ExternalTraceDataSetup";
        public const string ExternalDataOutput = "ExternalDataOutput";
        public const string ExternalDataInput = "ExternalDataInput";

        // Providers
        public const string ExternalDataCdbOutputProvider = "ExternalDataCdbOutputProvider";

        // Data Entities
        public const string ExternalDataCdbOutput = "ExternalDataCdbOutput";

        /// <summary>
        /// The provider and its output use different strings, ending in "Provider" and "Output", so
        /// each must be looked up through its own constant.
        /// </summary>
        public const string ExternalModelOutputProvider = "ExternalModelOutputProvider";
        public const string ExternalModelOutput = "ExternalModelOutput";
    }
}
