/*
 * Covers two hooks that the ROM templates give solver add-ins. The first is queries, looked up by
 * name, that list a system's solver files and parameter ids. The second is a migration handler
 * that rewrites units inside a stored setup. The first test registers two systems and checks that
 * each answers from its own container. The second builds a storage tree by hand and runs the
 * migration manager over it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.Persistence;
using Melmedex.Rom;
using Melmedex.Rom.Migration;
using Xunit;

namespace Rom.Tests
{
    public class SolverHookTests
    {
        [Fact]
        public void SolverQueriesAreCalledByNameAndMustDeriveFromTheirBase()
        {
            // each of two systems answers with the files and parameters of its own container
            var host = new RomHost();
            // Two systems on one host make the checks show that each query is scoped to the system
            // id passed.
            foreach (var id in new[] { host.RegisterSystem(), host.RegisterSystem() })
            {
                var container = ((DataReference)host.Invoke("GetSolverSetup", "SolverSystemId", id)).Container;
                var solverFile = Path.Combine(host.Directory, id, "solver.dat");
                Directory.CreateDirectory(Path.GetDirectoryName(solverFile));
                File.WriteAllText(solverFile, "");
                // The file is registered into the setup's container and must then be the only file
                // the resume query lists.
                var registered = host.Invoke("RegisterFile", "FilePath", solverFile, "Container", container);
                Assert.Equal(new[] { registered }, ((DataReferenceSet)host.Invoke("GetSolverFilesForResumeQuery", "SolverSystemId", id)).Cast<object>());
                var ids = (Dictionary<DataReference, string>)host.Invoke("GetParametersSolverIdsQuery", "SolverSystemId", id);
                Assert.Equal(new[] { "Length", "MaxTemperature" }, ids.Values.OrderBy(v => v));
            }
            // Each setter is given the other query's type, and both must refuse with
            // ArgumentException because the type does not derive from the base that setter
            // expects.
            Assert.Throws<ArgumentException>(() => Templates.SetGetSolverFilesQuery("Other", typeof(Melmedex.RomSolver.GetRomSolverParameterIdsQuery)));
            Assert.Throws<ArgumentException>(() => Templates.SetGetParametersSolverIdsQuery("Other", typeof(Melmedex.RomSolver.GetRomSolverFilesQuery)));
        }

        [Fact]
        public void MigrationRewritesUnitsOfAStoredSetup()
        {
            var host = new RomHost();
            // The conversion maps millimetre to mm and kelvin to K and returns any other unit
            // unchanged. So NodeCount and QuantityName must come through untouched.
            Templates.SetUnitConversionMethod("MigratedSolver", unit => unit == "millimetre" ? "mm" : unit == "kelvin" ? "K" : unit);
            // The handler is bound to the container type Solver:Setup, which the container below
            // is given.
            host.App.MigrationManager.RegisterMigrationHandler(new ConvertSolverUnitMigrationHandler("ConvertUnits", "MigratedSolver", new[] { "Solver:Setup" }));
            var root = new StorageObject("Project", null);
            var container = root.Add("Containers", null).Add("Container", "SYS");
            container.WriteString("container-type", "Solver:Setup");
            var setup = container.Add("Object", "SYS/ROMSetup:Setup");
            setup.WriteString("member-data", "{\"Setup\": {\"MeshUnit\": \"millimetre\", \"Results\": [{\"Unit\": \"kelvin\", \"QuantityName\": \"Temperature\"}], \"NodeCount\": \"12\"}}");

            host.App.MigrationManager.Migrate(root, new XmlStorageVisitorContext(null));

            // The expected text has no outer Setup wrapper because GetDataObjectMembers is indexed
            // by the Setup key.
            Assert.Equal("{\"MeshUnit\": \"mm\", \"Results\": [{\"Unit\": \"K\", \"QuantityName\": \"Temperature\"}], \"NodeCount\": \"12\"}", ProjectPersistDataHelper.GetDataObjectMembers(setup)["Setup"]);
        }
    }
}
