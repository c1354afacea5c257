// ROM interop stand-in: configuration objects, saved and read as JSON text.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Rom.Interop.Common;
using Newtonsoft.Json;

namespace Melmedex.Rom.Interop.Configuration
{
    public enum SupportEntityType { None = 0, Unknown = None, Node = 1, Element = 2, Face = 3, Edge = 4 }

    public enum TaskType { UNKNOWN_TASK_TYPE, DOE_PRODUCTION, PROJECT_PRODUCTION }

    public enum RomBuilderType { Unknown, SVD_Surrogate, SVD_Surrogate_Refinement }

    [JsonObject(MemberSerialization.OptIn)]
    public abstract class CfgFile : IDisposable
    {
        [JsonProperty("version")] public int Version = 1;
        public void Save(string path) => RomObject.Write(path, this);
        public void Resume(string path) => RomObject.Read(path, this);
        public void Dispose() { }
    }

    public class ComponentCfg
    {
        [JsonProperty("solverId")] public string SolverId;
        [JsonProperty("caption")] public string Caption;
    }

    public class SupportCfg
    {
        [JsonProperty("solverId")] public string SolverId;
        [JsonProperty("count")] public uint EntityCount;
        [JsonProperty("entityType")] public SupportEntityType EntitiesType;
    }

    public class SupportCfgId
    {
        [JsonProperty("solverId")] public string Id;
    }

    public class FieldCfg
    {
        [JsonProperty("solverId")] public string SolverId;
        [JsonProperty("caption")] public string Caption;
        [JsonProperty("quantity")] public string Quantity;
        [JsonProperty("unit")] public string Unit;
        [JsonProperty("components")] public List<ComponentCfg> ComponentCfgs = new List<ComponentCfg>();
        [JsonProperty("supports")] public List<SupportCfgId> SupportCfgIds = new List<SupportCfgId>();
        public ComponentCfg AddComponent() { var c = new ComponentCfg(); ComponentCfgs.Add(c); return c; }
        public void AddSupport(string id) => SupportCfgIds.Add(new SupportCfgId { Id = id });
    }

    public class RegionCfg
    {
        [JsonProperty("solverId")] public string SolverId;
        [JsonProperty("caption")] public string Caption;
        [JsonProperty("supports")] public List<SupportCfg> SupportCfgs = new List<SupportCfg>();
        public SupportCfg AddSupport() { var s = new SupportCfg(); SupportCfgs.Add(s); return s; }
    }

    public class NodeDataCfg
    {
        [JsonProperty("count")] public uint Count;
        [JsonProperty("dim")] public int Dimension;
    }

    public class ConnectivityDataCfg
    {
        [JsonProperty("count")] public uint Count;
        [JsonProperty("connectivityTableSize")] public uint ConnectivityTableSize;
    }

    public class EdgeDataCfg : ConnectivityDataCfg { }
    public class FaceDataCfg : ConnectivityDataCfg { }
    public class StdElementDataCfg : ConnectivityDataCfg { }
    public class PolygonDataCfg : ConnectivityDataCfg { }
    public class PolyhedronDataCfg : ConnectivityDataCfg { }

    public class UserElementDataCfg
    {
        [JsonProperty("polygonData", NullValueHandling = NullValueHandling.Ignore)] PolygonDataCfg _polygons;
        [JsonProperty("polyhedronData", NullValueHandling = NullValueHandling.Ignore)] PolyhedronDataCfg _polyhedrons;
        public PolygonDataCfg ConfigurePolygonData() => _polygons = _polygons ?? new PolygonDataCfg();
        public PolyhedronDataCfg ConfigurePolyhedronData() => _polyhedrons = _polyhedrons ?? new PolyhedronDataCfg();
        public bool TryGetPolygonDataCfg(out PolygonDataCfg cfg) => (cfg = _polygons) != null;
        public bool TryGetPolyhedronDataCfg(out PolyhedronDataCfg cfg) => (cfg = _polyhedrons) != null;
    }

    public class ElementDataCfg
    {
        [JsonProperty("stdElementData", NullValueHandling = NullValueHandling.Ignore)] StdElementDataCfg _std;
        [JsonProperty("userElementData", NullValueHandling = NullValueHandling.Ignore)] UserElementDataCfg _user;
        public StdElementDataCfg ConfigureStdElementData() => _std = _std ?? new StdElementDataCfg();
        public UserElementDataCfg ConfigureUserElementData() => _user = _user ?? new UserElementDataCfg();
        public bool TryGetStdElementDataCfg(out StdElementDataCfg cfg) => (cfg = _std) != null;
        public bool TryGetUserElementDataCfg(out UserElementDataCfg cfg) => (cfg = _user) != null;
    }

    public class MeshDataCfg : CfgFile
    {
        [JsonProperty("unit")] public string Unit;
        [JsonProperty("regions")] public List<RegionCfg> RegionCfgs = new List<RegionCfg>();
        [JsonProperty("nodeData")] public NodeDataCfg NodeDataCfg = new NodeDataCfg();
        [JsonProperty("elementData")] public ElementDataCfg ElementDataCfg = new ElementDataCfg();
        [JsonProperty("edgeData")] public EdgeDataCfg EdgeDataCfg = new EdgeDataCfg();
        [JsonProperty("faceData")] public FaceDataCfg FaceDataCfg = new FaceDataCfg();
        public RegionCfg AddRegion() { var r = new RegionCfg(); RegionCfgs.Add(r); return r; }
    }

    /// <summary>Supports, components and which components each support carries (support id to component ids).</summary>
    public class SnapshotCfg : CfgFile
    {
        [JsonProperty("supports")] public List<SupportCfg> SupportCfgs = new List<SupportCfg>();
        [JsonProperty("components")] public List<ComponentCfg> ComponentCfgs = new List<ComponentCfg>();
        [JsonProperty("componentSupports")] public Dictionary<string, List<string>> ComponentSupports = new Dictionary<string, List<string>>();
        public SupportCfg AddSupport() { var s = new SupportCfg(); SupportCfgs.Add(s); return s; }
        public ComponentCfg AddComponent() { var c = new ComponentCfg(); ComponentCfgs.Add(c); return c; }

        public void AddComponentToSupport(ComponentCfg component, SupportCfg support)
        {
            if (!ComponentSupports.TryGetValue(support.SolverId, out var ids))
                ComponentSupports[support.SolverId] = ids = new List<string>();
            if (!ids.Contains(component.SolverId))
                ids.Add(component.SolverId);
        }

        public IEnumerable<ComponentCfg> GetComponentsOfSupport(SupportCfg support) =>
            ComponentSupports.TryGetValue(support.SolverId, out var ids) ? ids.Select(id => ComponentCfgs.First(c => c.SolverId == id)) : Enumerable.Empty<ComponentCfg>();
    }

    public class RomSetupCfg : CfgFile
    {
        [JsonProperty("meshData")] public MeshDataCfg MeshDataCfg = new MeshDataCfg();
        [JsonProperty("fields")] public List<FieldCfg> Fields = new List<FieldCfg>();
        public FieldCfg AddField() { var f = new FieldCfg(); Fields.Add(f); return f; }
    }

    /// <summary>A parameter of a ROM project's parametric space, values in its own unit.</summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ParameterCfg
    {
        [JsonProperty("solverId")] public string SolverId;
        [JsonProperty("workbenchId")] public string WorkbenchId;
        [JsonProperty("caption")] public string Caption;
        [JsonProperty("selectedState")] public SelectableState SelectedState;
        [JsonProperty("minValue")] public double MinValue;
        [JsonProperty("maxValue")] public double MaxValue;
        [JsonProperty("defaultValue")] public double DefaultValue;
        [JsonProperty("unit")] public string Unit;

        public bool IsEnabled => SelectedState == SelectableState.SS_Enabled;

        /// <summary>The default value brought into the domain.</summary>
        public double DefaultEvaluableValue => IsEnabled ? Math.Min(MaxValue, Math.Max(MinValue, DefaultValue)) : DefaultValue;

        public bool ValueBelongsToParameterDomain(double value)
        {
            double tolerance = 1e-9 * Math.Max(1.0, Math.Abs(IsEnabled ? MaxValue - MinValue : DefaultValue));
            return IsEnabled ? value >= MinValue - tolerance && value <= MaxValue + tolerance : Math.Abs(value - DefaultValue) <= tolerance;
        }

        public bool RomEquals(ParameterCfg other) =>
            other != null && WorkbenchId == other.WorkbenchId && SolverId == other.SolverId && Unit == other.Unit;
    }
}
