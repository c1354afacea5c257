// Host stand-in: the commands XML file of a remote job (what to run, with which cores and environment); it writes the file for real.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Melmedex.Rsm.Client.CommandsXml
{
    public class CommandsXmlFile
    {
        public const string FileName = "commands.xml";

        public CommandsXmlFile(string jobName, int cores, IEnumerable<Application> applications, IEnumerable<Argument> arguments, IEnumerable<EnvironmentVariable> environmentVariables)
            : this(jobName, SynchronousExecution.Default, cores.ToString(), false, false, 0, false, Redirect.NoRedirect, applications, arguments, environmentVariables) { }

        public CommandsXmlFile(string jobName, SynchronousExecution synchronousExecution, string cores, Redirect redirect, IEnumerable<Application> applications, IEnumerable<Argument> arguments, IEnumerable<EnvironmentVariable> environmentVariables)
            : this(jobName, synchronousExecution, cores, false, false, 0, false, redirect, applications, arguments, environmentVariables) { }

        public CommandsXmlFile(string jobName, SynchronousExecution synchronousExecution, int cores, Redirect redirect, IEnumerable<Application> applications, IEnumerable<Argument> arguments, IEnumerable<EnvironmentVariable> environmentVariables)
            : this(jobName, synchronousExecution, cores.ToString(), false, false, 0, false, redirect, applications, arguments, environmentVariables) { }

        public CommandsXmlFile(string jobName, SynchronousExecution synchronousExecution, string cores, bool distributed, bool exclusive, long memoryPerCore, Redirect redirect, IEnumerable<Application> applications, IEnumerable<Argument> arguments, IEnumerable<EnvironmentVariable> environmentVariables)
            : this(jobName, synchronousExecution, cores, distributed, exclusive, memoryPerCore, false, redirect, applications, arguments, environmentVariables) { }

        public CommandsXmlFile(string jobName, string cores, IEnumerable<Application> applications, IEnumerable<Argument> arguments)
            : this(jobName, SynchronousExecution.Default, cores, false, false, 0, false, Redirect.NoRedirect, applications, arguments, null) { }

        public CommandsXmlFile(string jobName, SynchronousExecution synchronousExecution, string cores, bool distributed, bool exclusive, long memoryPerCore, bool allowLocalScratchOnWindows, Redirect redirect, IEnumerable<Application> applications, IEnumerable<Argument> arguments, IEnumerable<EnvironmentVariable> environmentVariables)
        {
            JobName = jobName;
            SynchronousExecution = synchronousExecution;
            Cores = cores;
            Distributed = distributed;
            Exclusive = exclusive;
            MemoryPerCore = memoryPerCore;
            AllowLocalScratchOnWindows = allowLocalScratchOnWindows;
            Redirect = redirect;
            Applications = new List<Application>(applications ?? new Application[0]);
            Arguments = new List<Argument>(arguments ?? new Argument[0]);
            EnvironmentVariables = new List<EnvironmentVariable>(environmentVariables ?? new EnvironmentVariable[0]);
        }

        public string JobName { get; private set; }
        public SynchronousExecution SynchronousExecution { get; private set; }
        public string Cores { get; private set; }
        public bool Distributed { get; private set; }
        public bool Exclusive { get; private set; }
        public long MemoryPerCore { get; private set; }
        public bool AllowLocalScratchOnWindows { get; private set; }
        public Redirect Redirect { get; private set; }
        public List<Application> Applications { get; private set; }
        public List<Argument> Arguments { get; private set; }
        public List<EnvironmentVariable> EnvironmentVariables { get; private set; }

        public virtual XElement ToXml()
        {
            return new XElement("Commands",
                new XAttribute("JobName", JobName ?? ""),
                new XAttribute("Synchronous", SynchronousExecution),
                new XAttribute("Cores", Cores ?? ""),
                new XAttribute("Distributed", Distributed),
                new XAttribute("Exclusive", Exclusive),
                new XAttribute("MemoryPerCore", MemoryPerCore),
                new XAttribute("AllowLocalScratchOnWindows", AllowLocalScratchOnWindows),
                new XAttribute("Redirect", Redirect),
                Applications.Select(a => new XElement("Application", new XAttribute("Platforms", a.Platforms), a.Path)),
                Arguments.Select(a => new XElement("Argument", new XAttribute("Platforms", a.Platforms), a.Value)),
                EnvironmentVariables.Select(v => new XElement("EnvironmentVariable", new XAttribute("Name", v.Name), v.Value)));
        }

        public void SaveToDirectory(string directory)
        {
            Directory.CreateDirectory(directory);
            new XDocument(ToXml()).Save(Path.Combine(directory, FileName));
        }
    }
}
