/*
 * Registers one system and checks how the ROM queries list it before any production. It must be
 * registered but not producing, consuming, outdated or approved, with a ROMSetup setup and a
 * production directory under the project directory. Registering the same setup again must fail.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Xunit;

namespace Rom.Tests
{
    public class SystemTests
    {
        [Fact]
        public void RegisteredSystemIsListedAndCannotRegisterTwice()
        {
            var host = new RomHost();
            var id = host.RegisterSystem();
            Assert.Equal(new[] { id }, ((IEnumerable<string>)host.Invoke("GetRegisteredSolverSystemsQuery")).ToArray());
            Assert.Empty((IEnumerable<string>)host.Invoke("GetProducingSolverSystemsQuery"));
            Assert.Empty((IEnumerable<string>)host.Invoke("GetConsumingSolverSystemsQuery"));
            Assert.Empty((IEnumerable<string>)host.Invoke("GetSolverSystemsWithOutdatedDataQuery"));
            Assert.Empty((IEnumerable<string>)host.Invoke("GetSolverSystemsWithApprovedGeneratedDataQuery"));
            Assert.Equal("ROMSetup", ((DataReference)host.Invoke("GetSolverSetupQuery", "SolverSystemId", id)).Type);
            var directory = (string)host.Invoke("GetSystemProductionDirectoryQuery", "SolverSystemId", id);
            // The directory is the project directory, then dp0/global/ROM, then the system id.
            Assert.Equal(Path.Combine(host.Directory, "dp0", "global", "ROM", id), directory);

            var setup = host.Invoke("GetSolverSetupQuery", "SolverSystemId", id);
            // Any exception type is accepted for the second registration of the same setup.
            Assert.ThrowsAny<System.Exception>(() => host.Invoke("RegisterSolverSystemCommand", "Setup", setup));
        }
    }
}
