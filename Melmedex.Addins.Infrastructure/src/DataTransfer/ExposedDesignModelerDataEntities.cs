/*
 * String keys for geometry and modeler data entities, held as constants.
 */
namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    public static class ExposedDesignModelerDataEntities
    {
        public const string Geometry = "Geometry";
        public const string Modeler = "Modeler";
    }
}
