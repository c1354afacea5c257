/*
 * Tests export of learning data after solving a second design point, DP1, at 150 mm. The export
 * writes one folder named after the system id with -Temperature appended. The folder holds binary
 * points and snapshots, a DOE table and JSON settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.DataModel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Rom.Tests
{
    public class LearningDataTests
    {
        [Fact]
        public void ExportWritesPointsDoeSettingsAndSnapshots()
        {
            var host = new RomHost();
            var id = host.ProduceBaseDesignPoint();
            var dp1 = (DataReference)host.Invoke("CreateDesignPoint", "Name", "DP1");
            var length = (DataReference)host.Invoke("GetParameter", "Name", "Length");
            host.Invoke("SetParametersInDesignPoint", "DesignPoint", dp1, "Values", new Dictionary<DataReference, string> { { length, "150 [mm]" } });
            host.Invoke("RunRomSolver", "SolverSystemId", id, "DesignPoint", dp1);

            var destination = Path.Combine(host.Directory, "learning");
            host.Invoke("ExportTBLearningDataCommand", "DestinationFolder", destination);
            var folder = Path.Combine(destination, id + "-Temperature");

            var points = File.ReadAllBytes(Path.Combine(folder, "points.bin"));
            // points.bin begins with an Int64 count of 36 doubles, three coordinates for each of
            // 12 nodes, so its length is 8 + 36 * 8 = 296 bytes.
            Assert.Equal(36L, BitConverter.ToInt64(points, 0));
            Assert.Equal(8 + 36 * 8, points.Length);
            // Offset 8 + 2 * 3 * 8 = 56 skips the count and the coordinates of two nodes, landing
            // on x of the third node.
            Assert.Equal(2.0, BitConverter.ToDouble(points, 8 + 2 * 3 * 8)); // x of the third node

            var doe = File.ReadAllLines(Path.Combine(folder, "doe.csv"));
            // There is one row per design point: the base point at 0.1 and DP1 at 0.15, both in
            // metres.
            Assert.Equal(new[] { "Temperature,Length", "snapshot_1.bin,0.1", "snapshot_2.bin,0.15" }, doe);

            var settings = JObject.Parse(File.ReadAllText(Path.Combine(folder, "settings.json")));
            Assert.Equal(new JArray(0, -1, 11), settings["namedSelections"]["nodes"]);
            Assert.Equal(new JArray(1, -1, 12), settings["ids"]);

            var snapshot = File.ReadAllBytes(Path.Combine(folder, "Snapshots", "snapshot_2.bin"));
            // Each snapshot begins with an Int64 count of 12 values, one for each node.
            Assert.Equal(12L, BitConverter.ToInt64(snapshot, 0));
            // Offset 8 + 2 * 8 reads the third node's value. At 0.15 m that node's column 2 gives
            // 300 + 1000 * 0.15 * 2 = 600.
            Assert.Equal(600.0, BitConverter.ToDouble(snapshot, 8 + 2 * 8), 9); // T at x = 2 for 150 mm
        }
    }
}
