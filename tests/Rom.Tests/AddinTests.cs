/*
 * Checks what loading the ROM add-in into a RomHost registers: three named commands, six file
 * types whose keys start with ROM, and the container persistence rules. Registration containers
 * persist at workbench scope, and any other container type falls back to add-in scope.
 */
using System.Linq;
using Melmedex.Core.Persistence;
using Melmedex.Core.Addins;
using Xunit;

namespace Rom.Tests
{
    public class AddinTests
    {
        const string RegistrationType = "Melmedex.Rom.Addin:RegistrationContainer";

        [Fact]
        public void LoadRegistersCommandsFileTypesAndRegistrationContainer()
        {
            var host = new RomHost();
            var names = host.App.CommandManager.CommandNames.ToList();
            Assert.Contains("RegisterSolverSystemCommand", names);
            Assert.Contains("GetFileSummaryHTMLQuery", names);
            Assert.Contains("ApproveAllDataCommand", names);
            Assert.Equal(6, host.App.FileTypeRepository.Templates.Keys.Count(k => k.StartsWith("ROM")));
            var addin = host.App.Addins.OfType<PersistableAddinBase>().Single(a => a.GetType().FullName == "Melmedex.Rom.Addin");
            Assert.Equal(PersistenceScope.Workbench, addin.GetContainerPersistenceScope(RegistrationType));
            Assert.Equal(PersistenceScope.Addin, addin.GetContainerPersistenceScope("Other"));
            // exactMatch false also accepts a subclass of DataObjectContainer.
            Assert.IsType<Melmedex.Core.DataModel.DataObjects.DataObjectContainer>(addin.CreateContainer(RegistrationType), exactMatch: false);
        }
    }
}
