// Test helper: the host stand-in's application with the ROM add-in and the stand-in solver add-in loaded as the host loads them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rom.Tests
{
    public class RomHost
    {
        public readonly HostApplication App;
        public readonly string Directory;

        public RomHost()
        {
            Directory = Path.Combine(Path.GetTempPath(), "rom-tests-" + Guid.NewGuid().ToString("N"));
            App = new HostApplication(Directory);
            App.LoadAddin(typeof(Melmedex.Rom.Templates).Assembly.GetType("Melmedex.Rom.Addin"));
            App.LoadAddin(typeof(Melmedex.RomSolver.Addin));
        }

        /// <summary>Invokes a command or query by name with name/value pairs.</summary>
        public object Invoke(string name, params object[] arguments)
        {
            var dictionary = new Dictionary<string, object>();
            for (int i = 0; i < arguments.Length; i += 2) dictionary[(string)arguments[i]] = arguments[i + 1];
            return App.Invoke(name, dictionary);
        }

        /// <summary>Creates a stand-in solver system and registers its ROM setup; gives the solver system id.</summary>
        public string RegisterSystem()
        {
            var system = Invoke("CreateSystemFromTemplate", "TemplateName", "RomSolver");
            var container = Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", "Setup");
            var setup = (DataReference)Invoke("GetRomSolverSetup", "Container", container);
            Invoke("RegisterSolverSystemCommand", "Setup", setup);
            return ((DataReference)system).Name;
        }

        public DataReference BaseDesignPoint => (DataReference)Invoke("GetBaseDesignPoint");

        /// <summary>Registers a system, switches it to production and solves the base design point.</summary>
        public string ProduceBaseDesignPoint()
        {
            var id = RegisterSystem();
            Invoke("SwitchSolverSystemToProductionModeCommand", "SolverSystemId", id);
            Invoke("RunRomSolver", "SolverSystemId", id, "DesignPoint", BaseDesignPoint);
            return id;
        }
    }
}
