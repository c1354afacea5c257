/*
 * Tests export of a ROM archive from a host whose base design point has been produced.
 * WriteRomProject, which ConsumptionTests also uses, writes a two-sample ROM project into the
 * system's production directory and registers it as a file. The export then bundles the solver
 * input, the ROM project, the processed mesh, the interop binaries for two platforms and a licence
 * text into a zip, which the test reads back.
 */
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Melmedex.Core.DataModel;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Mesh;
using Melmedex.Rom.Interop.Project;
using Melmedex.Rom.Interop.Snapshot;
using Xunit;

namespace Rom.Tests
{
    public class ArchiveTests
    {
        /// <summary>Writes a ROM project over the parameter Length (0.05..0.15 m, values in SI) with samples at 0.05 and 0.15 m
        /// where T(node) = 300 + 1000 * Length * (column of the node), and registers it.</summary>
        public static DataReference WriteRomProject(RomHost host, string id)
        {
            var project = new Project();
            project.Configuration.ParametricSpaceCfg.Add(new ParameterCfg { SolverId = "Length", WorkbenchId = "wb-length", MinValue = 0.05, MaxValue = 0.15, DefaultValue = 0.1, Unit = "m" });
            foreach (double length in new[] { 0.05, 0.15 })
            {
                var sample = new ProjectSample();
                // Sample points are keyed by the workbench id of the parameter, not by its solver
                // id.
                sample.Point["wb-length"] = length;
                var data = sample.Snapshot.AddComponentData("T", "nodes");
                // Node ids 1 to 12 fall in columns 0, 1 and 2 by (node - 1) % 3. At Length 0.05,
                // node 2 gets 300 + 1000 * 0.05 * 1 = 350. At 0.15, node 3 gets 300 + 1000 * 0.15
                // * 2 = 600.
                for (uint node = 1; node <= 12; node++) data.AddValue(node, 300 + 1000 * length * ((node - 1) % 3));
                project.Samples.Add(sample);
            }
            var path = Path.Combine((string)host.Invoke("GetSystemProductionDirectoryQuery", "SolverSystemId", id), "model.romprj");
            project.Save(path);
            // The reference returned from registering the file is what callers pass as RomFiles.
            return (DataReference)host.Invoke("RegisterFile", "FilePath", path);
        }

        [Fact]
        public void ExportWritesSolverRomBinaryAndLicenceEntries()
        {
            var host = new RomHost();
            var id = host.ProduceBaseDesignPoint();
            var romFiles = new DataReferenceSet(new[] { WriteRomProject(host, id) });
            var archive = Path.Combine(host.Directory, "model.romzip");

            // With IncludeApiBinaries true, the archive is expected to hold the interop DLL for
            // both Win64 and Linux64.
            host.Invoke("ExportRomArchiveCommand", "SolverSystemId", id, "RomFiles", romFiles, "ArchivePath", archive, "IncludeApiBinaries", true);

            using (var zip = new ZipFile(archive))
            {
                var names = zip.Cast<ZipEntry>().Select(e => e.Name).ToList();
                Assert.Contains("Solver/solver.inp", names);
                Assert.Contains("ROM/model.romprj", names);
                Assert.Contains("ROM/mesh.rommsh", names);
                Assert.Contains("bin/Win64/Melmedex.Rom.Interop.dll", names);
                Assert.Contains("bin/Linux64/Melmedex.Rom.Interop.dll", names);
                Assert.Contains("License.txt", names);
                using (var reader = new StreamReader(zip.GetInputStream(zip.GetEntry("License.txt"))))
                    Assert.Contains("evaluation", reader.ReadToEnd());
                // The archived mesh is the processed one: the skin of the two hexahedra (10 quadrangles), no volume elements.
                var meshPath = Path.Combine(host.Directory, "exported.rommsh");
                // The mesh entry is copied to a file first because MeshFactory.LoadMesh takes a
                // path.
                using (var input = zip.GetInputStream(zip.GetEntry("ROM/mesh.rommsh")))
                using (var output = File.Create(meshPath))
                    input.CopyTo(output);
                var mesh = (RomMesh)MeshFactory.LoadMesh(meshPath);
                Assert.Equal(10, mesh.Faces.Count);
                Assert.Empty(mesh.Elements);
            }
        }
    }
}
