/*
 * Checks that a project saved after producing the base design point reopens with its producing
 * system, its cached snapshot and its migrated setup. The saved text is edited to look older
 * before a fresh host opens it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Rom.DataObjects;
using Xunit;

namespace Rom.Tests
{
    public class PersistenceTests
    {
        [Fact]
        public void SavedProjectOpensWithItsSystemsCacheAndMigratedSetup()
        {
            var host = new RomHost();
            var id = host.ProduceBaseDesignPoint();
            string snapshot = (string)host.Invoke("PullSnapshotForDesignPointQuery", "SolverSystemId", id, "DesignPoint", host.BaseDesignPoint);
            var path = Path.Combine(host.Directory, "project.wbpj");
            host.App.Save(path);
            // an older project names the setup's units as the solver does: the solver add-in's migration converts them
            File.WriteAllText(path, File.ReadAllText(path).Replace("RomSolverUnits", "").Replace("\"Unit\": \"K\"", "\"Unit\": \"kelvin\""));

            // A second host opens the file, so every answer below must come from what the file
            // stored and from the migration, not from the first host's memory.
            var reopened = new RomHost();
            reopened.App.Open(path);

            Assert.Equal(new[] { id }, ((IEnumerable<string>)reopened.Invoke("GetProducingSolverSystemsQuery")).ToArray());
            Assert.Equal(snapshot, reopened.Invoke("PullSnapshotForDesignPointQuery", "SolverSystemId", id, "DesignPoint", reopened.BaseDesignPoint));
            // A null request shows that the reopened cache still counts the base design point as
            // solved.
            Assert.Null(reopened.Invoke("GetSnapshotProductionRequestQuery", "SolverSystemId", id, "DesignPoint", reopened.BaseDesignPoint));
            var setup = reopened.App.Project.Bind<SetupDataObject>((DataReference)reopened.Invoke("GetSolverSetupQuery", "SolverSystemId", id));
            Assert.Equal("K", setup.Setup.Results.Single().Unit);
            Assert.Equal("nodes", setup.Setup.Regions.Single().Supports.Single().Id);
        }
    }
}
