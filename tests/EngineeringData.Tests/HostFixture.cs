using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Framework;
using Melmedex.Host;
using Xunit;

// The add-in keeps its state in statics (one add-in per process, as in the host), so all tests share one
// host application and run one after another; each test works on its own Engineering Data system.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EngineeringData.Tests
{
    public static class EngineeringDataHost
    {
        private static readonly object Gate = new object();
        private static HostApplication _app;

        /// <summary>The host application with the Engineering Data add-in loaded the way examples/Host loads it.</summary>
        public static HostApplication App
        {
            get
            {
                lock (Gate)
                {
                    if (_app == null)
                    {
                        _app = new HostApplication(NewDirectory("ed-tests"));
                        Program.LoadAddins(_app, typeof(Melmedex.EngineeringData.Commands.Addin).Assembly);
                        // the analysis systems' stand-in: the materials source an Engineering Data cell reads from
                        Program.LoadAddins(_app, typeof(Melmedex.AnalysisSystems.Addin).Assembly);
                    }
                    return _app;
                }
            }
        }

        public static string NewDirectory(string prefix)
        {
            var dir = Path.Combine(Path.GetTempPath(), prefix + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>The lines every journal starts with: an Engineering Data system, its container, a name helper.</summary>
        public const string Prologue =
            "system = CreateSystemFromTemplate(TemplateName='EngData')\n" +
            "container = GetContainerForSystemComponent(System=system, ComponentName='Engineering Data')\n" +
            "name = lambda m: GetEntityProperty(Entity=m, PropertyName='DisplayName')\n" +
            "names = lambda c: sorted(name(m) for m in GetMaterials(Container=c))\n";

        /// <summary>Runs a journal through the host; a failed Python assert or a failed command fails the test.</summary>
        public static void Run(string journal) { Program.RunJournal(App, journal); }

        public static object Invoke(string name, IDictionary<string, object> arguments) { return App.Invoke(name, arguments); }

        public static DataContainerReference NewEngineeringDataContainer()
        {
            var system = Invoke("CreateSystemFromTemplate", new Dictionary<string, object> { { "TemplateName", "EngData" } });
            return (DataContainerReference)Invoke("GetContainerForSystemComponent", new Dictionary<string, object> { { "System", system }, { "ComponentName", "Engineering Data" } });
        }

        public static void Execute(object command) { App.RootContext.InvokeAsync(command).Wait(); }
    }
}
