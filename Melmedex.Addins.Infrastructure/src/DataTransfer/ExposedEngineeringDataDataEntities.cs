/*
 * A single string key for the engineering data entity.
 */
namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    public static class ExposedEngineeringDataDataEntities
    {
        public const string EngineeringData = "EngineeringData";
    }
}
