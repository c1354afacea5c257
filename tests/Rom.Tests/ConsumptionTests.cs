/*
 * Tests switching a registered ROM solver system between production and consumption mode, and
 * evaluating design points with an imported archive. Consumption mode needs an imported archive,
 * and production mode needs at least one output parameter. Once a system is producing, it can no
 * longer switch to consumption. The second test exports an archive from one host, imports it into
 * a fresh host and evaluates the base design point into a snapshot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Rom.Interop.Snapshot;
using Xunit;

namespace Rom.Tests
{
    public class ConsumptionTests
    {
        [Fact]
        public void ModeSwitchesCheckParametersAndImportedProject()
        {
            var host = new RomHost();
            var id = host.RegisterSystem();
            // A newly registered system has no imported archive, so the switch to consumption mode
            // is refused.
            var e = Assert.ThrowsAny<Exception>(() => host.Invoke("SwitchSolverSystemToConsumptionModeCommand", "SolverSystemId", id));
            Assert.Contains("archive must be imported", e.Message);
            // Without an output parameter the system cannot produce.
            var output = (DataReference)host.Invoke("GetParameter", "Name", "MaxTemperature");
            // Marking MaxTemperature as unused leaves no output parameter. Its usage is set back
            // to Output before the successful switch.
            host.App.Project.SetProperty(output, "Usage", Melmedex.ParameterManager.Data.ParameterUsage.Unused);
            e = Assert.ThrowsAny<Exception>(() => host.Invoke("SwitchSolverSystemToProductionModeCommand", "SolverSystemId", id));
            Assert.Contains("does not contain any output parameters", e.Message);
            host.App.Project.SetProperty(output, "Usage", Melmedex.ParameterManager.Data.ParameterUsage.Output);
            host.Invoke("SwitchSolverSystemToProductionModeCommand", "SolverSystemId", id);
            // A system in production mode cannot switch to consumption mode.
            Assert.ThrowsAny<Exception>(() => host.Invoke("SwitchSolverSystemToConsumptionModeCommand", "SolverSystemId", id));
        }

        [Fact]
        public void ImportedArchiveEvaluatesDesignPointsInItsDomain()
        {
            var producer = new RomHost();
            var producerId = producer.ProduceBaseDesignPoint();
            var archive = Path.Combine(producer.Directory, "model.romzip");
            producer.Invoke("ExportRomArchiveCommand", "SolverSystemId", producerId, "RomFiles",
                new DataReferenceSet(new[] { ArchiveTests.WriteRomProject(producer, producerId) }), "ArchivePath", archive);

            var host = new RomHost();
            var id = host.RegisterSystem();
            host.Invoke("ImportRomArchiveCommand", "SolverSystemId", id, "ArchivePath", archive);
            host.Invoke("SwitchSolverSystemToConsumptionModeCommand", "SolverSystemId", id);
            // After the switch, the importing system is the only one listed as consuming.
            Assert.Equal(new[] { id }, ((IEnumerable<string>)host.Invoke("GetConsumingSolverSystemsQuery")).ToArray());
            Assert.NotNull(host.Invoke("GetMeshFileQuery", "SolverSystemId", id));

            // The default of the project (0.1 m) was set in the design point: the evaluation lies between the two samples.
            var snapshot = new Snapshot();
            snapshot.Resume((string)host.Invoke("CreateEvaluationSnapshotCommand", "SolverSystemId", id, "DesignPoint", host.BaseDesignPoint));
            var values = snapshot.GetComponentData("T", "nodes").Values;
            // At the default of 0.1 m the sample formula gives 300 + 100 * column, so the first
            // three nodes are 300, 400 and 500. Rounding to nine places absorbs floating-point
            // noise.
            Assert.Equal(new[] { 300.0, 400.0, 500.0 }, values.Take(3).Select(v => Math.Round(v, 9)));

            var length = (DataReference)host.Invoke("GetParameter", "Name", "Length");
            // 200 mm is 0.2 m, which is outside the 0.05 to 0.15 m range, so the evaluation fails
            // with a range message.
            host.Invoke("SetParametersInDesignPoint", "DesignPoint", host.BaseDesignPoint, "Values", new Dictionary<DataReference, string> { { length, "200 [mm]" } });
            var e = Assert.ThrowsAny<Exception>(() => host.Invoke("CreateEvaluationSnapshotCommand", "SolverSystemId", id, "DesignPoint", host.BaseDesignPoint));
            Assert.Contains("must be between", e.Message);
        }
    }
}
