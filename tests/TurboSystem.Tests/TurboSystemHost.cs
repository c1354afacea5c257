// Test helper: the host stand-in's application with the TurboSystem add-in loaded as examples/Host loads it, on the
// Win64 platform its Vista, Setup and PerformanceMap templates need (the solver placeholders sit beside the add-in).
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Framework;
using Melmedex.Host;
using Melmedex.Utilities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TurboSystem.Tests
{
    public class TurboSystemHost
    {
        public readonly HostApplication App;
        public readonly string Directory;

        public TurboSystemHost(string platform = "Win64")
        {
            UseProgramsStandIn();
            ApplicationConfiguration.DefaultConfiguration.Platform = platform;
            Directory = Path.Combine(Path.GetTempPath(), "turbosystem-tests-" + Guid.NewGuid().ToString("N"));
            App = new HostApplication(Directory);
            Program.LoadAddins(App, typeof(Melmedex.TurboSystem.TSBase.TSBaseAddin).Assembly);
        }

        public object Invoke(string name, params object[] arguments)
        {
            var dictionary = new Dictionary<string, object>();
            for (int i = 0; i < arguments.Length; i += 2) dictionary[(string)arguments[i]] = arguments[i + 1];
            return App.Invoke(name, dictionary);
        }

        /// <summary>Runs a journal as examples/Host does (with the add-in of the systems made downstream loaded too).</summary>
        public void Run(string journal)
        {
            Program.LoadAddins(App, typeof(Melmedex.AnalysisSystems.Addin).Assembly);
            Program.RunJournal(App, journal);
        }

        /// <summary>The add-in's external programs are the programs stand-in (built with examples/Host): CFX_PROGRAMS_DIR
        /// names its folder (BladeGen is installed when found there, at load) and its cmd comes first on PATH.</summary>
        public static string UseProgramsStandIn()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!System.IO.Directory.Exists(Path.Combine(dir.FullName, "stubs", "Programs", "TurboSystem"))) dir = dir.Parent;
            string programs = Path.Combine(dir.FullName, "stubs", "Programs", "TurboSystem", "bin", "Debug", "cfx");
            Environment.SetEnvironmentVariable("CFX_PROGRAMS_DIR", programs);
            if (!Environment.GetEnvironmentVariable("PATH").Contains(programs))
                Environment.SetEnvironmentVariable("PATH", Path.Combine(programs, "bin") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            return programs;
        }

        /// <summary>Creates a system from the template and gives the container of the named component.</summary>
        public DataContainerReference CreateCell(string template, string component, string name = null)
        {
            var system = Invoke("CreateSystemFromTemplate", "TemplateName", template, "Name", name ?? template.Replace(" ", "").Replace("(", "").Replace(")", ""));
            return (DataContainerReference)Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", component);
        }

        public object Get(DataReference entity, string property) { return Invoke("GetEntityProperty", "Entity", entity, "PropertyName", property); }

        public void Set(DataReference entity, string property, object value) { Invoke("SetEntityProperty", "Entity", entity, "PropertyName", property, "Value", value); }
    }
}
