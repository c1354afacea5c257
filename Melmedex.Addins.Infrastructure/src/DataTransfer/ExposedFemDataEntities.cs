/*
 * String keys for FEM model, mesh and setup entities. GeometryObject holds "Geometry", the same
 * value as ExposedDesignModelerDataEntities.Geometry.
 */
namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    public static class ExposedFemDataEntities
    {
        public const string ModelObject = "FEMModel";
        public const string MeshObject = "FEMMesh";
        public const string SetupObject = "FEMSetup";
        public const string GeometryObject = "Geometry";
    }
}
