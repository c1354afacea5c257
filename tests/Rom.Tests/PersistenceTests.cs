using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Rom;
using Melmedex.Rom.DataObjects;
using Melmedex.Rom.Migration;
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

            var reopened = new RomHost();
            Templates.SetUnitConversionMethod(Melmedex.RomSolver.Addin.Solver, unit => unit == "K" ? "Kelvin" : unit);
            reopened.App.MigrationManager.RegisterMigrationHandler(new ConvertSolverUnitMigrationHandler("RomSolverUnits", Melmedex.RomSolver.Addin.Solver, new[] { Melmedex.RomSolver.Addin.ContainerType }));
            reopened.App.Open(path);

            Assert.Equal(new[] { id }, ((IEnumerable<string>)reopened.Invoke("GetProducingSolverSystemsQuery")).ToArray());
            Assert.Equal(snapshot, reopened.Invoke("PullSnapshotForDesignPointQuery", "SolverSystemId", id, "DesignPoint", reopened.BaseDesignPoint));
            Assert.Null(reopened.Invoke("GetSnapshotProductionRequestQuery", "SolverSystemId", id, "DesignPoint", reopened.BaseDesignPoint));
            var setup = reopened.App.Project.Bind<SetupDataObject>((DataReference)reopened.Invoke("GetSolverSetupQuery", "SolverSystemId", id));
            Assert.Equal("Kelvin", setup.Setup.Results.Single().Unit);
            Assert.Equal("nodes", setup.Setup.Regions.Single().Supports.Single().Id);
        }
    }
}
