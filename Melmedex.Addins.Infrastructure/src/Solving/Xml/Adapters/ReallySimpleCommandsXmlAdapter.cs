/*
 * Immutable ISimpleCommandsXmlAdapter: the constructor stores five strings and the properties
 * return them unchanged, for CommandsXmlConverter to read.
 */
using Melmedex.Addins.Infrastructure.Solving.Interfaces;

namespace Melmedex.Addins.Infrastructure.Solving.Xml.Adapters
{
    public class ReallySimpleCommandsXmlAdapter : ISimpleCommandsXmlAdapter
    {
        private readonly string jobName;
        private readonly string cores;
        private readonly string windowsApplicationPath;
        private readonly string linuxApplicationPath;
        private readonly string arguments;

        /// <summary>
        /// Values are not checked; CommandsXmlConverter treats a null path or argument string the
        /// same as an empty one.
        /// </summary>
        public ReallySimpleCommandsXmlAdapter(string jobName,
                                              string cores,
                                              string windowsApplicationPath,
                                              string linuxApplicationPath,
                                              string arguments)
        {
            this.jobName = jobName;
            this.cores = cores;
            this.windowsApplicationPath = windowsApplicationPath;
            this.linuxApplicationPath = linuxApplicationPath;
            this.arguments = arguments;
        }

        /// <summary>
        /// Sets both paths and the arguments to empty strings, so the converter emits no
        /// applications and no arguments, only job name and cores.
        /// </summary>
        public ReallySimpleCommandsXmlAdapter(string jobName, string cores)
            : this(jobName, cores, string.Empty, string.Empty, string.Empty)
        {
        }

        public string JobName
        {
            get { return jobName; }
        }

        public string Cores
        {
            get { return cores; }
        }

        public string ApplicationPathWindows
        {
            get { return windowsApplicationPath; }
        }

        public string ApplicationPathLinux
        {
            get { return linuxApplicationPath; }
        }

        public string Arguments
        {
            get { return arguments; }
        }
    }
}
