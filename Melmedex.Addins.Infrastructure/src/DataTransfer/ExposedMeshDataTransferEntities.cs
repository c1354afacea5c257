/*
 * A single string key whose value matches its field name.
 */
namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    public static class ExposedMeshDataTransferEntities
    {
        public const string GeneratedMeshOutputForAQWAModelProvider = "GeneratedMeshOutputForAQWAModelProvider";
    }
}
