// Engineering Data stand-in: the per-container caches of derived data (nothing is cached in the stand-in).
namespace Melmedex.EngineeringData.ContainerService
{
    public static class CacheManager
    {
        public static void RegisterAndInitializeCacheForEdContainer(object context, object container, object relatedContainers) { }
        public static void UnRegisterEdContainer(object container) { }
    }
}
