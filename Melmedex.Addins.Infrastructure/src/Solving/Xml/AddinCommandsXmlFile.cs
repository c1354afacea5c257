using System.Collections.Generic;
using Melmedex.Rsm.Client.CommandsXml;

namespace Melmedex.Addins.Infrastructure.Solving.Xml
{
    /// <summary>
    /// Overrides <see cref="CommandsXmlFile"/> to make backwards compatible.
    /// </summary>
    public class AddinCommandsXmlFile : CommandsXmlFile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddinCommandsXmlFile"/> class.
        /// </summary>
        /// <param name="jobName">Name of the job.</param>
        /// <param name="cores">The cores.</param>
        /// <param name="applications">The applications.</param>
        /// <param name="arguments">The arguments.</param>
        /// <param name="environmentVariables">The environment variables.</param>
        public AddinCommandsXmlFile(string jobName, int cores, List<Application> applications, List<Argument> arguments, List<EnvironmentVariable> environmentVariables)
            : base(jobName, cores, applications, arguments, environmentVariables)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddinCommandsXmlFile"/> class.
        /// </summary>
        /// <param name="jobName">Name of the job.</param>
        /// <param name="synchronousExecution">The synchronous execution.</param>
        /// <param name="cores">The cores.</param>
        /// <param name="redirect">The redirect.</param>
        /// <param name="applications">The applications.</param>
        /// <param name="arguments">The arguments.</param>
        /// <param name="environmentVariables">The environment variables.</param>
        public AddinCommandsXmlFile(string jobName, SynchronousExecution synchronousExecution, string cores, Redirect redirect,
                                    IEnumerable<Application> applications, IEnumerable<Argument> arguments, List<EnvironmentVariable> environmentVariables)
            : base(jobName, synchronousExecution, cores, redirect, applications, arguments, environmentVariables)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddinCommandsXmlFile"/> class.
        /// </summary>
        /// <param name="jobName">Name of the job.</param>
        /// <param name="synchronousExecution">The synchronous execution.</param>
        /// <param name="cores">The cores.</param>
        /// <param name="redirect">The redirect.</param>
        /// <param name="applications">The applications.</param>
        /// <param name="arguments">The arguments.</param>
        /// <param name="environmentVariables">The environment variables.</param>
        public AddinCommandsXmlFile(string jobName, SynchronousExecution synchronousExecution, int cores, Redirect redirect,
                                    IEnumerable<Application> applications, IEnumerable<Argument> arguments, IEnumerable<EnvironmentVariable> environmentVariables)
            : base(jobName, synchronousExecution, cores, redirect, applications, arguments, environmentVariables)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddinCommandsXmlFile"/> class.
        /// </summary>
        /// <param name="jobName">Name of the job.</param>
        /// <param name="synchronousExecution">The synchronous execution.</param>
        /// <param name="cores">The cores.</param>
        /// <param name="redirect">The redirect.</param>
        /// <param name="applications">The applications.</param>
        /// <param name="arguments">The arguments.</param>
        /// <param name="environmentVariables">The environment variables.</param>
        public AddinCommandsXmlFile(string jobName, SynchronousExecution synchronousExecution, string cores, Redirect redirect,
                                    IEnumerable<Application> applications, IEnumerable<Argument> arguments, IEnumerable<EnvironmentVariable> environmentVariables)
            : base(jobName, synchronousExecution, cores, redirect, applications, arguments, environmentVariables)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddinCommandsXmlFile"/> class.
        /// </summary>
        /// <param name="jobName">Name of the job.</param>
        /// <param name="sync">The sync.</param>
        /// <param name="cores">The cores.</param>
        /// <param name="distributed">if set to <c>true</c> [distributed].</param>
        /// <param name="exclusive">if set to <c>true</c> [exclusive].</param>
        /// <param name="memoryPerCore">The memory per core.</param>
        /// <param name="redirect">The redirect.</param>
        /// <param name="applications">The applications.</param>
        /// <param name="arguments">The arguments.</param>
        /// <param name="environmentVariables">The environment variables.</param>
        public AddinCommandsXmlFile(string jobName, SynchronousExecution sync, string cores, bool distributed, bool exclusive,
                                    long memoryPerCore, Redirect redirect, IEnumerable<Application> applications, IEnumerable<Argument> arguments,
                                    IEnumerable<EnvironmentVariable> environmentVariables)
            : base(jobName, sync, cores, distributed, exclusive, memoryPerCore, redirect, applications, arguments, environmentVariables)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddinCommandsXmlFile"/> class.
        /// </summary>
        /// <param name="jobName">Name of the job.</param>
        /// <param name="sync">The sync.</param>
        /// <param name="cores">The cores.</param>
        /// <param name="distributed">if set to <c>true</c> [distributed].</param>
        /// <param name="exclusive">if set to <c>true</c> [exclusive].</param>
        /// <param name="memoryPerCore">The memory per core.</param>
        /// <param name="allowLocalScratchOnWindows">if set to <c>true</c> [allow local scratch on windows].</param>
        /// <param name="redirect">The redirect.</param>
        /// <param name="applications">The applications.</param>
        /// <param name="arguments">The arguments.</param>
        /// <param name="environmentVariables">The environment variables.</param>
        public AddinCommandsXmlFile(string jobName, SynchronousExecution sync, string cores, bool distributed, bool exclusive,
                                    long memoryPerCore, bool allowLocalScratchOnWindows, Redirect redirect, IEnumerable<Application> applications,
                                    IEnumerable<Argument> arguments, IEnumerable<EnvironmentVariable> environmentVariables)
            : base(jobName, sync, cores, distributed, exclusive, memoryPerCore, allowLocalScratchOnWindows, redirect, applications, arguments, environmentVariables)
        { }

        /// <summary>
        /// Required for serialization and deserialization. Don't delete.
        /// </summary>
        public AddinCommandsXmlFile(string jobName, string cores, IEnumerable<Application> enumerable1, IEnumerable<Argument> enumerable2)
            : base(jobName, cores, enumerable1, enumerable2) { }

        /// <summary>
        /// Adds the new environment variable.
        /// </summary>
        /// <param name="newVariable">The new variable to add.</param>
        public void AddEnvironmentVariable(EnvironmentVariable newVariable)
        {
            // The variable is added with no check for a duplicate name.
            this.EnvironmentVariables.Add(newVariable);
        }
    }
}
