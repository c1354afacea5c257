// The start: does the host's part and no more. It creates the host stand-in's application, loads every
// add-in class found in the add-in assemblies beside it, then runs the journal named on the command line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using IronPython.Hosting;
using IronPython.Runtime;
using Melmedex.Core.Addins;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Framework;

namespace Melmedex.Host
{
    public static class Program
    {
        /// <summary>The add-in assemblies the host loads, in load order.</summary>
        public static readonly string[] AddinAssemblies =
        {
            "Melmedex.EngineeringData.Commands", "Melmedex.Polyflow", "Melmedex.Rom", "Melmedex.RomSolver", "Melmedex.TurboSystem.TSBase", "Melmedex.TurboSystem.Gui", "Melmedex.AnalysisSystems",
        };

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Melmedex.Host.exe JOURNAL.py [PROJECT_DIRECTORY]");
                return 2;
            }
            // the host's folder is the install root the add-ins find the external programs below, as an installed host sets it
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("AWP_ROOT"))) Environment.SetEnvironmentVariable("AWP_ROOT", AppDomain.CurrentDomain.BaseDirectory);
            var app = new HostApplication(args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "melmedex-" + Guid.NewGuid().ToString("N")));
            foreach (var name in AddinAssemblies) LoadAddins(app, Assembly.Load(name));
            try
            {
                RunJournal(app, File.ReadAllText(args[0]), args[0]);
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Journal failed: " + e.Message);
                return 1;
            }
        }

        /// <summary>Loads each add-in class of the assembly.</summary>
        public static void LoadAddins(HostApplication app, Assembly assembly)
        {
            foreach (var type in assembly.GetTypes().Where(t => typeof(AddinBase).IsAssignableFrom(t) && !t.IsAbstract))
                app.LoadAddin(type);
        }

        /// <summary>Runs a journal: every registered command and query is a function taking keyword arguments.</summary>
        public static void RunJournal(HostApplication app, string journal, string path = "<journal>")
        {
            ScriptMigration.Version = null;
            var engine = Python.CreateEngine();
            var scope = engine.CreateScope();
            scope.SetVariable("_host", new JournalHost(app));
            engine.Execute("def _command(name):\n    def call(**arguments):\n        return _host.Invoke(name, arguments)\n    call.__name__ = name\n    return call\n", scope);
            foreach (var name in app.CommandManager.CommandNames.Where(n => !n.Contains(".")))
                scope.SetVariable(name, engine.Execute<object>("_command('" + name + "')", scope));
            // a command registered in a namespace is also <Namespace>.<Name> (where another command has its plain name)
            engine.Execute("class _namespace(object): pass\n", scope);
            foreach (var name in app.CommandManager.CommandNames.Where(n => n.IndexOf('.') > 0 && n.IndexOf('.') == n.LastIndexOf('.')))
            {
                string space = name.Substring(0, name.IndexOf('.'));
                if (!scope.ContainsVariable(space)) scope.SetVariable(space, engine.Execute<object>("_namespace()", scope));
                engine.Execute(space + "." + name.Substring(space.Length + 1) + " = _command('" + name + "')", scope);
            }
            engine.CreateScriptSourceFromString(journal, path, Microsoft.Scripting.SourceCodeKind.File).Execute(scope);
        }
    }

    /// <summary>The journal's way into the host: calls by name with the keyword arguments.</summary>
    public class JournalHost
    {
        private readonly HostApplication _app;

        public JournalHost(HostApplication app) { _app = app; }

        public object Invoke(string name, IDictionary<object, object> arguments)
        {
            // a journal of an older version has its calls migrated as the middle tier does on each invoke
            var call = ScriptMigration.Migrate(_app.MigrationManager, name, arguments.ToDictionary(p => (string)p.Key, p => p.Value), _app.RootContext);
            var result = _app.Invoke(call.CommandName, call.NamedArguments);
            if (result is Dictionary<string, object> several)
            {
                var dictionary = new PythonDictionary();
                foreach (var pair in several) dictionary[pair.Key] = pair.Value;
                return dictionary;
            }
            return result;
        }
    }
}
