// Engineering Data stand-in: the per-container caches of derived data (nothing is cached in the stand-in).
namespace Melmedex.EngineeringData.ContainerService
{
    public static class CacheManager
    {
        public static void RegisterAndInitializeCacheForEdContainer(object context, object container, object relatedContainers) { }
        public static void UnRegisterEdContainer(object container) { }
    }
}

namespace Melmedex.EngineeringData.ContainerService
{
    /// <summary>The persisted form of a container's caches (empty in the stand-in).</summary>
    public static class Persistence
    {
        public static System.Collections.Generic.Dictionary<string, string> GetPersistanceMapOfContainerCacheForEdContainer(object container) => new System.Collections.Generic.Dictionary<string, string>();
    }
}
