/*
 * Checks the file summary queries on three kinds of input: a mesh request's configuration file,
 * the mesh binary a solve writes, and a file of neither kind. The configuration path comes from
 * the request available right after switching to production mode, before any solve. The mesh file
 * is then looked for beside it once RunRomSolver has run.
 */
using System;
using System.IO;
using Melmedex.Rom.Communication;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Rom.Tests
{
    public class SummaryTests
    {
        [Fact]
        public void SummariesOfConfigurationAndBinaryFiles()
        {
            var host = new RomHost();
            var id = host.RegisterSystem();
            host.Invoke("SwitchSolverSystemToProductionModeCommand", "SolverSystemId", id);
            var request = (MeshRequest)host.Invoke("GetMeshProductionRequestQuery", "SolverSystemId", id);
            var configuration = request.GetConfigurationFullPath(host.App.RootContext);

            // A configuration file is given as its text; the HTML lists its regions and supports with their labels.
            var json = JObject.Parse((string)host.Invoke("GetFileSummaryJsonQuery", "FilePath", configuration));
            // nodes is the solver id of the single support of the single region in the
            // configuration.
            Assert.Equal("nodes", (string)json["regions"][0]["supports"][0]["solverId"]);
            var html = (string)host.Invoke("GetFileSummaryHTMLQuery", "FilePath", configuration);
            Assert.Contains("List of regions", html);
            Assert.Contains("Entity type", html);

            // A binary file is inspected: its bulk data is summarized by counts.
            host.Invoke("RunRomSolver", "SolverSystemId", id, "DesignPoint", host.BaseDesignPoint);
            var mesh = Path.Combine(Path.GetDirectoryName(configuration), "mesh.rommsh");
            var summary = JObject.Parse((string)host.Invoke("GetFileSummaryJsonQuery", "FilePath", mesh));
            // 12 and 2 are the node and element counts of the mesh the solve produced.
            Assert.Equal(12, (int)summary["nodesCount"]);
            Assert.Equal(2, (int)summary["elementsCount"]);

            File.WriteAllText(Path.Combine(host.Directory, "notes.txt"), "");
            // A text file is neither a configuration nor a mesh, so the query must throw; any
            // exception type passes.
            Assert.ThrowsAny<Exception>(() => host.Invoke("GetFileSummaryJsonQuery", "FilePath", Path.Combine(host.Directory, "notes.txt")));
        }

        [Fact]
        public void SummaryShowsACountBeyondTheIntRange()
        {
            var host = new RomHost();
            var id = host.RegisterSystem();
            host.Invoke("SwitchSolverSystemToProductionModeCommand", "SolverSystemId", id);
            var configuration = ((MeshRequest)host.Invoke("GetMeshProductionRequestQuery", "SolverSystemId", id)).GetConfigurationFullPath(host.App.RootContext);

            // the connectivity table of a large mesh: a count that fits its uint but not an int
            var json = JObject.Parse(File.ReadAllText(configuration));
            // 3000000000 is above int.MaxValue (2147483647) but below uint.MaxValue (4294967295),
            // so the summary must read it without narrowing to int.
            json["elementData"]["connectivityTableSize"] = 3000000000u;
            File.WriteAllText(configuration, json.ToString());
            // The HTML must show the full digits; a value wrapped into the int range would not
            // contain them.
            Assert.Contains("3000000000", (string)host.Invoke("GetFileSummaryHTMLQuery", "FilePath", configuration));
        }
    }
}
