// ROM interop stand-in: a ROM project (parametric space and sample snapshots) evaluated by inverse-distance interpolation.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Snapshot;
using Newtonsoft.Json;

namespace Melmedex.Rom.Interop.Project
{
    public class ProjectCfg
    {
        [JsonProperty("parameters")] public List<ParameterCfg> ParametricSpaceCfg = new List<ParameterCfg>();
    }

    public class ParametricSpace
    {
        public PointBase EvaluablePoint { get; } = new UserPoint();
    }

    /// <summary>A sample of the ROM: the snapshot computed at a point of the parametric space (by workbench id).</summary>
    public class ProjectSample
    {
        [JsonProperty("point")] public Dictionary<string, double> Point = new Dictionary<string, double>();
        [JsonProperty("data")] public Snapshot.Snapshot Snapshot = new Snapshot.Snapshot();
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Project : IDisposable
    {
        [JsonProperty("version")] public int Version = 1;
        [JsonProperty("parametricSpace")] public ProjectCfg Configuration = new ProjectCfg();
        [JsonProperty("AllSnapshots")] public List<ProjectSample> Samples = new List<ProjectSample>();

        public ParametricSpace ParametricSpace { get; } = new ParametricSpace();

        public void Save(string path) => RomObject.Write(path, this);
        public void Resume(string path) => RomObject.Read(path, this);
        public void Dispose() { }

        /// <summary>
        /// Writes the snapshot at the point: the samples' values weighted by the inverse square of
        /// their distance to the point, each enabled parameter scaled by its range (an exact match
        /// gives that sample). Parameters the point lacks take their default value.
        /// </summary>
        public void EvaluateWholeProject(PointBase point, string snapshotPath)
        {
            if (!Samples.Any())
                throw new InvalidOperationException("The ROM project holds no snapshot.");
            var weights = Samples.Select(sample =>
            {
                double d2 = Configuration.ParametricSpaceCfg.Where(p => p.IsEnabled).Sum(p =>
                {
                    double value = point.HasValue(p.WorkbenchId) ? point.GetValue(p.WorkbenchId) : p.DefaultEvaluableValue;
                    double at = sample.Point.TryGetValue(p.WorkbenchId, out var v) ? v : p.DefaultEvaluableValue;
                    double range = p.MaxValue > p.MinValue ? p.MaxValue - p.MinValue : 1.0;
                    return Math.Pow((value - at) / range, 2);
                });
                return d2 < 1e-24 ? double.PositiveInfinity : 1.0 / d2;
            }).ToList();
            if (weights.Any(double.IsPositiveInfinity))
                weights = weights.Select(w => double.IsPositiveInfinity(w) ? 1.0 : 0.0).ToList();
            double total = weights.Sum();

            var result = new Snapshot.Snapshot { Configuration = Samples[0].Snapshot.Configuration };
            foreach (var kv in Samples[0].Snapshot.Data)
            {
                var data = new SnapshotComponentData { EntityIds = kv.Value.EntityIds.ToList() };
                for (int i = 0; i < data.EntityIds.Count; ++i)
                    data.Values.Add(Enumerable.Range(0, Samples.Count).Sum(s => weights[s] * Samples[s].Snapshot.Data[kv.Key].Values[i]) / total);
                result.Data[kv.Key] = data;
            }
            result.Save(snapshotPath);
        }
    }
}
