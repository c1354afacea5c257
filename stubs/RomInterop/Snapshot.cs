// ROM interop stand-in: points, snapshot files and the snapshot cache.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;
using Newtonsoft.Json;

namespace Melmedex.Rom.Interop.Snapshot
{
    /// <summary>Values by parameter id.</summary>
    public abstract class PointBase : IDisposable
    {
        [JsonProperty("values")] public Dictionary<string, double> Values = new Dictionary<string, double>();
        public void SetValue(string id, double value) => Values[id] = value;
        public double GetValue(string id) => Values.TryGetValue(id, out var v) ? v : throw new KeyNotFoundException("The point has no value for " + id + ".");
        public bool HasValue(string id) => Values.ContainsKey(id);
        public void Dispose() { }

        internal bool SameAs(PointBase other) =>
            Values.Count == other.Values.Count && Values.All(kv => other.Values.TryGetValue(kv.Key, out var v) && Math.Abs(v - kv.Value) <= 1e-12 * Math.Max(1.0, Math.Abs(v)));
    }

    public class UserPoint : PointBase { }

    /// <summary>Values of one component on one support, by entity id.</summary>
    public class SnapshotComponentData
    {
        [JsonProperty("ids")] public List<uint> EntityIds = new List<uint>();
        [JsonProperty("values")] public List<double> Values = new List<double>();

        public uint AssignedEntityValueCount => (uint)EntityIds.Count;

        public void AddValue(uint entityId, double value) { EntityIds.Add(entityId); Values.Add(value); }

        public void GetValue(uint index, out uint entityId, out double value)
        {
            entityId = EntityIds[(int)index];
            value = Values[(int)index];
        }

        public double GetValueByEntityId(uint entityId)
        {
            int index = EntityIds.IndexOf(entityId);
            return index < 0 ? 0.0 : Values[index];
        }

        public void ClearMemory() { }
    }

    /// <summary>A snapshot file: its configuration and the data of each component on each support.</summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Snapshot : IDisposable
    {
        [JsonProperty("version")] public int Version = 1;
        [JsonProperty("snapshot")] public SnapshotCfg Configuration = new SnapshotCfg();
        [JsonProperty("data")] public Dictionary<string, SnapshotComponentData> Data = new Dictionary<string, SnapshotComponentData>();

        static string Key(string componentId, string supportId) => componentId + "@" + supportId;

        public SnapshotComponentData GetComponentData(string componentId, string supportId) =>
            Data.TryGetValue(Key(componentId, supportId), out var data) ? data : null;

        /// <summary>Adds the component to the support in the configuration and returns its (empty) data.</summary>
        public SnapshotComponentData AddComponentData(string componentId, string supportId)
        {
            var support = Configuration.SupportCfgs.FirstOrDefault(s => s.SolverId == supportId) ?? Configuration.AddSupport();
            support.SolverId = supportId;
            var component = Configuration.ComponentCfgs.FirstOrDefault(c => c.SolverId == componentId) ?? Configuration.AddComponent();
            component.SolverId = componentId;
            Configuration.AddComponentToSupport(component, support);
            var data = new SnapshotComponentData();
            Data[Key(componentId, supportId)] = data;
            return data;
        }

        public void Save(string path) => RomObject.Write(path, this);
        public void Resume(string path) => RomObject.Read(path, this);
        public void Dispose() { }
    }

    public class SnapshotCacheEntry
    {
        [JsonProperty("snapshot")] public string SnapshotFile;
        [JsonProperty("input")] public UserPoint InputPoint = new UserPoint();
        [JsonProperty("output")] public UserPoint OutputPoint = new UserPoint();
    }

    /// <summary>The index of the snapshots produced: input point, output point and snapshot file name.</summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class SnapshotCache : IDisposable
    {
        [JsonProperty("version")] public int Version = 1;
        [JsonProperty("AllSnapshots")] List<SnapshotCacheEntry> _entries = new List<SnapshotCacheEntry>();

        public IEnumerable<SnapshotCacheEntry> Entries => _entries;

        public SnapshotCacheEntry Pull(PointBase inputPoint) => _entries.FirstOrDefault(e => e.InputPoint.SameAs(inputPoint));

        /// <summary>Adds an entry; false when the input point already has one.</summary>
        public bool Push(PointBase inputPoint, PointBase outputPoint, string snapshotFile)
        {
            if (Pull(inputPoint) != null)
                return false;
            var entry = new SnapshotCacheEntry { SnapshotFile = snapshotFile };
            Copy(inputPoint, entry.InputPoint);
            Copy(outputPoint, entry.OutputPoint);
            _entries.Add(entry);
            return true;
        }

        /// <summary>Replaces the outputs (and the file name unless empty) of the entry of the input point; false when there is none.</summary>
        public bool Update(PointBase inputPoint, PointBase outputPoint, string snapshotFile)
        {
            var entry = Pull(inputPoint);
            if (entry == null)
                return false;
            entry.OutputPoint.Values.Clear();
            Copy(outputPoint, entry.OutputPoint);
            if (!string.IsNullOrEmpty(snapshotFile))
                entry.SnapshotFile = snapshotFile;
            return true;
        }

        static void Copy(PointBase from, PointBase to)
        {
            if (from != null)
                foreach (var kv in from.Values) to.Values[kv.Key] = kv.Value;
        }

        public void Clear() => _entries.Clear();

        public void RemoveParameter(string id) => _entries.ForEach(e => { e.InputPoint.Values.Remove(id); e.OutputPoint.Values.Remove(id); });

        public void RemoveEntriesWithSnapshot(string snapshotFile) => _entries.RemoveAll(e => e.SnapshotFile == snapshotFile);

        public void Save(string path) => RomObject.Write(path, this);
        public void Resume(string path) => RomObject.Read(path, this);
        public void Dispose() { }
    }
}
