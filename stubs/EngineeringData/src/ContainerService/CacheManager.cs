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
        public static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> GetPersistanceMapOfContainerCacheForEdContainer(object container) => new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
        public static void ParseModelContainerDependenciesAndUpdateCache(object context, object container, object dependencies) { }
    }
}

namespace Melmedex.EngineeringData.ContainerService
{
    /// <summary>Finds the model containers downstream of a container (none: the stand-in has no simulation models).</summary>
    public static class ProjectHelper
    {
        public static System.Collections.Generic.List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> GetDownStreamContainersForContainer(object context, object container, string containerType) => new System.Collections.Generic.List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>();
        public static System.Collections.Generic.List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> GetDownstreamModelContainersForModelContainer(object context, object container) => new System.Collections.Generic.List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>();
    }
}
