// Host stand-in: a commands XML file whose job runs through the solver execution controller: its bootstrap application comes first.
using System.Xml.Linq;

namespace Melmedex.Rsm.Client.CommandsXml
{
    public class SecCommandsXmlFile : CommandsXmlFile
    {
        public SecCommandsXmlFile(CommandsXmlFile uninteractiveCommandsXmlFile, bool bootstrapApplication, bool bootstrapArguments)
            : base(uninteractiveCommandsXmlFile.JobName, uninteractiveCommandsXmlFile.SynchronousExecution, uninteractiveCommandsXmlFile.Cores, uninteractiveCommandsXmlFile.Distributed, uninteractiveCommandsXmlFile.Exclusive, uninteractiveCommandsXmlFile.MemoryPerCore, uninteractiveCommandsXmlFile.AllowLocalScratchOnWindows, uninteractiveCommandsXmlFile.Redirect, uninteractiveCommandsXmlFile.Applications, uninteractiveCommandsXmlFile.Arguments, uninteractiveCommandsXmlFile.EnvironmentVariables)
        {
            BootstrapApplication = bootstrapApplication;
            BootstrapArguments = bootstrapArguments;
        }

        public bool BootstrapApplication { get; private set; }
        public bool BootstrapArguments { get; private set; }

        public override XElement ToXml()
        {
            var xml = base.ToXml();
            xml.AddFirst(new XElement("Bootstrap", new XAttribute("Application", BootstrapApplication), new XAttribute("Arguments", BootstrapArguments)));
            return xml;
        }
    }
}
