/*
 * A single string key for the meshing assembly transfer type.
 */
namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    public static class ExposedIcemDataEntities
    {
        public const string MeshingAssemblyTransferType = "MeshingAssemblyTransferType";
    }
}
