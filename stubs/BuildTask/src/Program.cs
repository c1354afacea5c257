// Stand-in for the outside build task: the part of it that runs a processor plug-in.
// Usage: Melviren.PreProcessFilesBuildTask.exe <processor.dll> <outDir> <sources.txt> <outputs.txt>
// Loads every IBuildTimeFileProcessor of the dll, runs it over the files listed one per line
// in sources.txt, and writes the files it returns one per line to outputs.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Melviren.PreProcessFilesBuildTask
{
    internal static class Program
    {
        private sealed class ConsoleReporter : IMessageReporter
        {
            public void ReportMessage(bool isDebug, string message)
            {
                Console.WriteLine(message);
            }
        }

        private static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: Melviren.PreProcessFilesBuildTask.exe <processor.dll> <outDir> <sources.txt> <outputs.txt>");
                return 2;
            }
            var sources = File.ReadAllLines(args[2]).Where(l => l.Trim().Length > 0).ToList();
            var outputs = new List<string>();
            foreach (Type type in Assembly.LoadFrom(args[0]).GetTypes()
                .Where(t => typeof(IBuildTimeFileProcessor).IsAssignableFrom(t) && !t.IsAbstract))
            {
                var processor = (IBuildTimeFileProcessor)Activator.CreateInstance(type);
                outputs.AddRange(processor.CreateOrUpdateFiles(args[1], sources, new BuildConfigInfo(), new ConsoleReporter()));
            }
            File.WriteAllLines(args[3], outputs);
            return 0;
        }
    }
}
