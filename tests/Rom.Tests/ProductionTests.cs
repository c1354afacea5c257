/*
 * Drives one system through production of the base design point, then checks the mesh and snapshot
 * files and the snapshot cache it leaves. After the solve, the cache file is read back with
 * SnapshotCache.Resume. The test then adds two hand-written snapshots through the import and
 * register commands and removes the produced one. Resume is called again after the commands, so
 * the entries asserted come from the cache file's new content.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Rom.Interop.Snapshot;
using Xunit;

namespace Rom.Tests
{
    public class ProductionTests
    {
        [Fact]
        public void SolvedDesignPointFillsMeshAndSnapshotCache()
        {
            var host = new RomHost();
            var id = host.ProduceBaseDesignPoint();
            Assert.Equal(new[] { id }, ((IEnumerable<string>)host.Invoke("GetProducingSolverSystemsQuery")).ToArray());
            var directory = (string)host.Invoke("GetSystemProductionDirectoryQuery", "SolverSystemId", id);
            Assert.False(File.Exists(Path.Combine(directory, "mesh.romcfg"))); // the request's configuration goes once fulfilled
            Assert.True(File.Exists(Path.Combine(directory, "mesh.rommsh")));

            var snapshots = (List<DataReference>)host.Invoke("GetSnapshotFilesQuery", "SolverSystemId", id);
            // A single solve gives exactly one snapshot file, and this list is kept to pass to
            // RemoveSnapshotsCommand at the end.
            Assert.Single(snapshots);
            string snapshotName = (string)host.Invoke("PullSnapshotForDesignPointQuery", "SolverSystemId", id, "DesignPoint", host.BaseDesignPoint);
            Assert.EndsWith(".romsnp", snapshotName);

            var cacheFile = (DataReference)host.Invoke("GetSnapshotCacheFileQuery", "SolverSystemId", id);
            var cache = new SnapshotCache();
            cache.Resume((string)host.App.Project.GetProperty(cacheFile, "Location"));
            var entry = cache.Entries.Single();
            Assert.Equal(snapshotName, entry.SnapshotFile);
            // The third Assert.Equal argument is the decimal precision, here 9 places. 0.1 and
            // 500.0 are the single input value and single output value stored in the produced
            // entry.
            Assert.Equal(0.1, entry.InputPoint.Values.Values.Single(), 9);
            Assert.Equal(500.0, entry.OutputPoint.Values.Values.Single(), 9);

            // Snapshots made elsewhere join the cache: imported with their parameter values, or registered as files.
            File.WriteAllText(Path.Combine(directory, "imported.romsnp"), "{}");
            // The imported snapshot carries its parameter values keyed by name, so its cache entry
            // must show an output of 700.0. The file registered next is passed with no values.
            host.Invoke("ImportSnapshotCommand", "SolverSystemId", id, "SnapshotName", "imported.romsnp",
                "ScalarValues", new Dictionary<object, double> { { "Length", 0.2 }, { "MaxTemperature", 700.0 } });
            File.WriteAllText(Path.Combine(directory, "extra.romsnp"), "{}");
            host.Invoke("RegisterNewSnapshotFileCommand", "SolverSystemId", id, "SnapshotName", "extra.romsnp");
            // Three files: the produced one, the imported one and the registered one.
            Assert.Equal(3, ((List<DataReference>)host.Invoke("GetSnapshotFilesQuery", "SolverSystemId", id)).Count);
            cache.Resume((string)host.App.Project.GetProperty(cacheFile, "Location"));
            Assert.Equal(700.0, cache.Entries.Single(e => e.SnapshotFile == "imported.romsnp").OutputPoint.Values.Values.Single());

            // A solved design point is not asked again; removing its snapshot takes it out of the cache.
            Assert.Null(host.Invoke("GetSnapshotProductionRequestQuery", "SolverSystemId", id, "DesignPoint", host.BaseDesignPoint));
            // Only the produced snapshot is removed, leaving 2 files, and the base design point
            // then has no snapshot to pull.
            host.Invoke("RemoveSnapshotsCommand", "SolverSystemId", id, "Snapshots", snapshots);
            Assert.Equal(2, ((List<DataReference>)host.Invoke("GetSnapshotFilesQuery", "SolverSystemId", id)).Count);
            Assert.Null(host.Invoke("PullSnapshotForDesignPointQuery", "SolverSystemId", id, "DesignPoint", host.BaseDesignPoint));
        }
    }
}
