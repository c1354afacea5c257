// Engineering Data stand-in: versions, tracing, physics/analysis filters, property dependencies, migration messages,
// table helpers and locks (plain disposables).
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.UtilsHelper;

namespace Melmedex.EngineeringData.Utilities
{
    /// <summary>EngineeringDataTypeX is another name of X. Of two names of one value ToString gives the one the runtime's
    /// sorted lookup meets first; this order makes it the short name the favourites file and ItemType use.</summary>
    public enum EngineeringDataType
    {
        Material, EngineeringDataTypeMaterial = Material, Materials, Mixture, Mixtures, Load, EngineeringDataTypeLoad = Load,
        MaterialType_General, BeamSection, EngineeringDataTypeBeamSection = BeamSection, Solid
    }

    public static class VersionUtils
    {
        public static Version CurrentVersion { get; } = new Version(20, 2, 0, 0);
        public static Version StringToVersion(string text) => Version.TryParse(text, out Version v) ? v : new Version(0, 0);
    }

    public static class TraceWrapper
    {
        public static void WriteLine(string text) { System.Diagnostics.Trace.WriteLine(text); }
    }

    /// <summary>Physics/solver/analysis combinations a container filters its materials by.</summary>
    public class FilterDataColl : Dictionary<FilterInformation.FilterData, FilterInformation.FilterData> { }

    public static class FilterInformation
    {
        static readonly Dictionary<object, FilterDataColl> Filters = new Dictionary<object, FilterDataColl>();
        public static FilterDataColl ActiveContainerFilter { get; set; }
        public static FilterDataColl ActiveStateFilter { get; set; }
        public static bool FilterByContainer { get; set; } = true;

        public class FilterData
        {
            public FilterData(string physics, string solver, string analysis) { Physics = physics ?? ""; Solver = solver ?? ""; Analysis = analysis ?? ""; }
            public string Physics { get; set; }
            public string Solver { get; set; }
            public string Analysis { get; set; }
            public override bool Equals(object o) => o is FilterData f && f.Physics == Physics && f.Solver == Solver && f.Analysis == Analysis;
            public override int GetHashCode() => (Physics + "|" + Solver + "|" + Analysis).GetHashCode();
        }

        public static FilterDataColl GetContainerFilter(object container) => container != null && Filters.TryGetValue(container, out var f) ? f : new FilterDataColl();
        public static void SetContainerFilter(object container, FilterDataColl filter) { if (container != null) Filters[container] = filter ?? new FilterDataColl(); }
        public static void RemoveContainerFilter(object container) { if (container != null) Filters.Remove(container); }
        public static IDictionary<string, string> GetPhysicsTypes(FilterDataColl filter) => (filter ?? new FilterDataColl()).Keys.Where(k => k.Physics != "").GroupBy(k => k.Physics).ToDictionary(g => g.Key, g => g.Key);
        public static IDictionary<string, string> GetAnalysisTypes(FilterDataColl filter) => (filter ?? new FilterDataColl()).Keys.Where(k => k.Analysis != "").GroupBy(k => k.Analysis).ToDictionary(g => g.Key, g => g.Key);
        /// <summary>Filtering is on when the container has a filter other than the empty one.</summary>
        public static bool FilterMaterialProperties(FilterDataColl filter) => filter != null && filter.Keys.Any(k => k.Physics != "" || k.Solver != "" || k.Analysis != "");
        public static bool IsSupportedMaterialProperty(FilterDataColl filter, IMaterial material, string typeName, IQualifierColl qualifiers) => true;
    }

    /// <summary>Dependencies between properties; the stand-in knows none.</summary>
    public static class DependencyManager
    {
        public static void ResetDependency(IMaterial material, object arg = null) { }
        public static List<MaterialPropertyKey> GetDependencyProperties(MaterialPropertyKey key, string solver) => new List<MaterialPropertyKey>();
        public static List<MaterialPropertyKey> GetMutualExclusions(IMaterialProperty property, string solver) => new List<MaterialPropertyKey>();
        public static List<MaterialPropertyKey> GetMutualExceptions(IMaterialPropertyData data, string message) => new List<MaterialPropertyKey>();
        public static List<MaterialPropertyKey> GetPropertiesThatDependOn(MaterialPropertyKey key) => new List<MaterialPropertyKey>();
    }

    public static class MigrationPublishEvent
    {
        public delegate void MigrationMessageHandler(string message);
        public static event MigrationMessageHandler handleMigrationMessage;
        public static void SendMigrationMessage(string message) { TraceWrapper.WriteLine(message); }
        public static void Publish(string message) { handleMigrationMessage?.Invoke(message); }
    }

    public static class MaterialExtensions
    {
        public static void UniqueSource(IMaterial material, object context, string source) { material.UniqueSource(context, source); }
    }
}

namespace Melmedex.EngineeringData.Utilities.Locking
{
    public enum LockType { Read, Write, Suspend }

    public interface IWriteLock : IDisposable { }

    public class LockState
    {
        public LockState(object container, LockType type) { Container = container; Type = type; }
        public object Container { get; }
        public LockType Type { get; }
    }

    /// <summary>Container locks; the stand-in runs commands one at a time, so each lock is a plain disposable.</summary>
    public static class LockHelper
    {
        sealed class Lock : IWriteLock { public void Dispose() { } }
        public static IWriteLock ContainerWriteLock(object context, object container) => new Lock();
        public static IDisposable ContainerReadLock(object context, object container) => new Lock();
        public static IDisposable SuspendLocks(object context) => new Lock();
        public static IDisposable SuspendContainerLock(object context, object container) => new Lock();
        public static IDisposable TakeLocks(object context, IEnumerable<LockState> locks) => new Lock();
        public static IDisposable MultiContainerReadLock(object context, System.Collections.IEnumerable containers) => new Lock();
    }
}

namespace Melmedex.EngineeringData.Utilities
{
    /// <summary>Where a material read from an external model came from: container, file and material ids.</summary>
    public class LookUpId
    {
        public string ContainerId { get; set; }
        public string FileId { get; set; }
        public string MatId { get; set; }
    }
}
