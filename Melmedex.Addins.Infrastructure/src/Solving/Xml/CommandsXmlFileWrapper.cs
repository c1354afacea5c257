using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Core.Preference.Queries;
using Melmedex.JobManager.Data;
using Melmedex.Rsm.Client.CommandsXml;
using System.Globalization;

namespace Melmedex.Addins.Infrastructure.Solving.Xml
{
    /// <summary>
    /// Wrapper class for the CommandsXmlFile for sensible addin defaults.
    /// Additionally, this class helps to minimize risk when upgrading.
    ///  This way, there is a single point of change if we change defaults.
    ///  Also, save to a single location to avoid problems with hidden dependencies
    ///   when implicitly using empty constructors of CommandsXmlFile.
    /// </summary>
    public class CommandsXmlFileWrapper
    {
        /// <summary>
        /// The only state this wrapper holds. Every constructor sets it exactly once, either
        /// directly or through a chained constructor, so WrappedCommandsXmlFile is never null after
        /// construction.
        /// </summary>
        readonly AddinCommandsXmlFile wrappedCommandsXmlFile;

        /// <summary>
        /// Constructs a commands.xml file based on the full constructor used to construct a commands.xml file.
        /// Shortcut to create all sorts of commands.xml object in a consistent way.
        /// </summary>
        /// <param name="jobName">The name of the job executing the commands.</param>
        /// <param name="sync">Synchronous execution type.</param>
        /// <param name="cores">The number of cores requested for parallel tasks.</param>
        /// <param name="distributed">Whether the cores are distributed to different machines.</param>
        /// <param name="exclusive">Whether the cores are requested to be exclusive to other jobs.</param>
        /// <param name="memoryPerCore">The number of bytes of memory to allocation per core.</param>
        /// <param name="allowLocalScratchOnWindows">Whether to allow for writing to a scratch directory on a local drive other than the
        /// drive where Windows is installed when running on Windows.</param>
        /// <param name="redirect">Whether to redirect (stdout/stderr) from a specified node.</param>
        /// <param name="applications">The applications to run.</param>
        /// <param name="arguments">The arguments to send to the applications.</param>
        /// <param name="environmentVariables">The environment variables to send to the applications.</param>
        public CommandsXmlFileWrapper(string jobName,
                                      SynchronousExecution sync,
                                      string cores,
                                      bool distributed,
                                      bool exclusive,
                                      long memoryPerCore,
                                      bool allowLocalScratchOnWindows,
                                      Redirect redirect,
                                      IEnumerable<Application> applications,
                                      IEnumerable<Argument> arguments,
                                      IEnumerable<EnvironmentVariable> environmentVariables)
        {
            // This is the single place where all eleven settings are passed through unchanged.
            // Most of the shorter constructors end up here, so a change to how the file is built
            // only needs to be made once.
            wrappedCommandsXmlFile = new AddinCommandsXmlFile(jobName,
                                                              sync,
                                                              cores,
                                                              distributed,
                                                              exclusive,
                                                              memoryPerCore,
                                                              allowLocalScratchOnWindows,
                                                              redirect,
                                                              applications,
                                                              arguments,
                                                              environmentVariables);
        }

        /// <summary>
        /// Constructs a commands.xml file based on the full constructor used to construct a commands.xml file.
        /// Shortcut to create all sorts of commands.xml object in a consistent way.
        /// </summary>
        /// <remarks>
        /// This constructor is very similar to the full constructor.
        /// Note the absence of the allowLocalScratchOnWindows parameter in favor
        /// of always allowing local scratch on Windows.
        /// </remarks>
        /// <param name="jobName">The name of the job executing the commands.</param>
        /// <param name="sync">Synchronous execution type.</param>
        /// <param name="cores">The number of cores requested for parallel tasks.</param>
        /// <param name="distributed">Whether the cores are distributed to different machines.</param>
        /// <param name="exclusive">Whether the cores are requested to be exclusive to other jobs.</param>
        /// <param name="memoryPerCore">The number of bytes of memory to allocation per core.</param>
        /// <param name="redirect">Whether to redirect (stdout/stderr) from a specified node.</param>
        /// <param name="applications">The applications to run.</param>
        /// <param name="arguments">The arguments to send to the applications.</param>
        /// <param name="environmentVariables">The environment variables to send to the applications.</param>
        public CommandsXmlFileWrapper(string jobName,
                                      SynchronousExecution sync,
                                      string cores,
                                      bool distributed,
                                      bool exclusive,
                                      long memoryPerCore,
                                      Redirect redirect,
                                      IEnumerable<Application> applications,
                                      IEnumerable<Argument> arguments,
                                      IEnumerable<EnvironmentVariable> environmentVariables)
        {
            // Local scratch is hard-wired to true here. Every shorter overload that chains to this
            // constructor, including the sync/cores/redirect ones and the ones with only a name,
            // therefore also allows local scratch on Windows.
            wrappedCommandsXmlFile = new AddinCommandsXmlFile(jobName,
                                                              sync,
                                                              cores,
                                                              distributed,
                                                              exclusive,
                                                              memoryPerCore,
                                                              true, //allowLocalScratchOnWindows
                                                              redirect,
                                                              applications,
                                                              arguments,
                                                              environmentVariables);
        }

        /// <summary>
        /// Constructs a commands.xml file based on the full constructor used to construct a commands.xml file.
        /// Shortcut to create all sorts of commands.xml object in a consistent way.
        /// </summary>
        /// <param name="jobName">The name of the job executing the commands.</param>
        /// <param name="sync">Synchronous execution type.</param>
        /// <param name="cores">The number of cores requested for parallel tasks.</param>
        /// <param name="distributed">Whether the cores are distributed to different machines.</param>
        /// <param name="exclusive">Whether the cores are requested to be exclusive to other jobs.</param>
        /// <param name="memoryPerCore">The number of bytes of memory to allocation per core.</param>
        /// <param name="allowLocalScratchOnWindows">Whether to allow for writing to a scratch directory on a local drive other than the
        /// drive where Windows is installed when running on Windows.</param>
        /// <param name="redirect">Whether to redirect (stdout/stderr) from a specified node.</param>
        /// <param name="applications">The applications to run.</param>
        /// <param name="arguments">The arguments to send to the applications.</param>
        /// <param name="environmentVariables">The environment variables to send to the applications.</param>
        public CommandsXmlFileWrapper(string jobName,
                                      SynchronousExecution sync,
                                      int cores,
                                      bool distributed,
                                      bool exclusive,
                                      long memoryPerCore,
                                      bool allowLocalScratchOnWindows,
                                      Redirect redirect,
                                      IEnumerable<Application> applications,
                                      IEnumerable<Argument> arguments,
                                      IEnumerable<EnvironmentVariable> environmentVariables)
          : this(jobName,
                 sync,
                 cores.ToString(CultureInfo.InvariantCulture),
                 distributed,
                 exclusive,
                 memoryPerCore,
                 allowLocalScratchOnWindows,
                 redirect,
                 applications,
                 arguments,
                 environmentVariables)
        {
        }

        /// <summary>
        /// Constructs a commands.xml file based on the full constructor used to construct a commands.xml file.
        /// Shortcut to create all sorts of commands.xml object in a consistent way.
        /// </summary>
        /// <remarks>
        /// This constructor is very similar to the full constructor.
        /// Note the absence of the allowLocalScratchOnWindows parameter in favor
        /// of always allowing local scratch on Windows.
        /// </remarks>
        /// <param name="jobName">The name of the job executing the commands.</param>
        /// <param name="sync">Synchronous execution type.</param>
        /// <param name="cores">The number of cores requested for parallel tasks.</param>
        /// <param name="redirect">Whether to redirect (stdout/stderr) from a specified node.</param>
        /// <param name="applications">The applications to run.</param>
        /// <param name="arguments">The arguments to send to the applications.</param>
        /// <param name="environmentVariables">The environment variables to send to the applications.</param>
        public CommandsXmlFileWrapper(string jobName,
                                      SynchronousExecution sync,
                                      string cores,
                                      Redirect redirect,
                                      IEnumerable<Application> applications,
                                      IEnumerable<Argument> arguments,
                                      IEnumerable<EnvironmentVariable> environmentVariables)
          : this(jobName,
                 sync,
                 cores,
                 true,
                 false,
                 0,
                 redirect,
                 applications,
                 arguments,
                 environmentVariables)
        {
        }

        /// <summary>
        /// Constructs a commands.xml file based on the full constructor used to construct a commands.xml file.
        /// Shortcut to create all sorts of commands.xml object in a consistent way.
        /// </summary>
        /// <remarks>
        /// This constructor is very similar to the full constructor.
        /// Note the absence of the allowLocalScratchOnWindows parameter in favor
        /// of always allowing local scratch on Windows.
        /// </remarks>
        /// <param name="jobName">The name of the job executing the commands.</param>
        /// <param name="sync">Synchronous execution type.</param>
        /// <param name="cores">The number of cores requested for parallel tasks.</param>
        /// <param name="redirect">Whether to redirect (stdout/stderr) from a specified node.</param>
        /// <param name="applications">The applications to run.</param>
        /// <param name="arguments">The arguments to send to the applications.</param>
        /// <param name="environmentVariables">The environment variables to send to the applications.</param>
        public CommandsXmlFileWrapper(string jobName,
                                      SynchronousExecution sync,
                                      int cores,
                                      Redirect redirect,
                                      IEnumerable<Application> applications,
                                      IEnumerable<Argument> arguments,
                                      IEnumerable<EnvironmentVariable> environmentVariables)
          : this(jobName,
                 sync,
                 cores.ToString(CultureInfo.InvariantCulture),
                 redirect,
                 applications,
                 arguments,
                 environmentVariables)
        {
        }

        /// <summary>
        /// Constructs a commands.xml file based on a full constructor used to construct a commands.xml file.
        /// Shortcut to create all sorts of commands.xml object in a consistent way.
        /// </summary>
        /// <remarks>
        /// This constructor is very similar to the full constructor.
        /// Note the absence of the sync, distributions, exclusive, memoryPerCore, allowLocalScratchOnWindows,
        /// redirect, and environmentVariable parameters in favor of using the same value as the RSM default.
        /// </remarks>
        /// <param name="jobName">The name of the job executing the commands.</param>
        /// <param name="applications">The applications to run.</param>
        /// <param name="arguments">The arguments to send to the applications.</param>
        /// <param name="environmentVariables">The environment variables to send to the applications.</param>
        public CommandsXmlFileWrapper(string jobName,
                                      IEnumerable<Application> applications,
                                      IEnumerable<Argument> arguments,
                                      IEnumerable<EnvironmentVariable> environmentVariables)
          : this(jobName,
                 SynchronousExecution.Default,
                 string.Empty,
                 Redirect.NoRedirect,
                 applications,
                 arguments,
                 environmentVariables)
        {
        }

        /// <summary>
        /// Constructs a commands.xml file based on a full constructor used to construct a commands.xml file.
        /// Shortcut to create all sorts of commands.xml object in a consistent way.
        /// </summary>
        /// <remarks>
        /// This constructor is very similar to the full constructor.
        /// Note the absence of the sync, distributions, exclusive, memoryPerCore, allowLocalScratchOnWindows,
        /// redirect, and environmentVariable parameters in favor of using the same value as the RSM default.
        /// </remarks>
        /// <param name="jobName">The name of the job executing the commands.</param>
        /// <param name="cores">The number of cores requested for parallel tasks.</param>
        /// <param name="applications">The applications to run.</param>
        /// <param name="arguments">The arguments to send to the applications.</param>
        /// <param name="environmentVariables">The environment variables to send to the applications.</param>
        public CommandsXmlFileWrapper(string jobName,
                                      int cores,
                                      IEnumerable<Application> applications,
                                      IEnumerable<Argument> arguments,
                                      IEnumerable<EnvironmentVariable> environmentVariables)
          : this(jobName,
                 SynchronousExecution.Default,
                 cores,
                 Redirect.NoRedirect,
                 applications,
                 arguments,
                 environmentVariables)
        {
        }

        /// <summary>
        /// Constructs a commands.xml file based on a solve settings entity and a full constructor
        /// used to construct a commands.xml file.
        /// </summary>
        /// <remarks>
        /// This constructor is very similar to the full constructor.
        /// Note the absence of the sync, distributions, exclusive, memoryPerCore, allowLocalScratchOnWindows,
        /// redirect, and environmentVariable parameters in favor of using the same value as the RSM default.
        /// </remarks>
        /// <param name="jobName">The name of the job executing the commands.</param>
        /// <param name="cores">The number of cores requested for parallel tasks.</param>
        /// <param name="applications">The applications to run.</param>
        /// <param name="arguments">The arguments to send to the applications.</param>
        public CommandsXmlFileWrapper(string jobName,
                                      string cores,
                                      IEnumerable<Application> applications,
                                      IEnumerable<Argument> arguments)
        {
            // This builds the file directly instead of chaining, so the shorter
            // AddinCommandsXmlFile overload supplies its own defaults for distribution,
            // exclusivity, memory and local scratch. Those defaults are not the true, false, 0 and
            // true that the string-cores chain uses. The empty list gives the file an empty
            // environment-variable set rather than a null one.
            wrappedCommandsXmlFile = new AddinCommandsXmlFile(
                jobName,
                SynchronousExecution.Default,
                cores,
                Redirect.NoRedirect,
                applications,
                arguments,
                new List<EnvironmentVariable>());
        }

        /// <summary>
        /// Constructs a commands.xml file based on a solve settings entity and a full constructor
        /// used to construct a commands.xml file.
        /// </summary>
        /// <remarks>
        /// This constructor is very similar to the one below it, but provide applicaitons and arguments
        /// separately. The defaults are possible to distinguish based on the different types.
        /// </remarks>
        /// <param name="jobName">The name of the job executing the commands.</param>
        /// <param name="componentSolveSettingsEntity">The solve setting entity to use for distribution, exclusivity,
        /// memory, and number of processes.</param>
        /// <param name="applications">The applications to run.</param>
        /// <param name="arguments">The arguments to send to the applications.</param>
        /// <param name="environmentVariables">The environment variables to send to the applications.</param>
        public CommandsXmlFileWrapper(string jobName,
                                      ISolutionSettingsEntityProvider componentSolveSettingsEntity,
                                      IEnumerable<Application> applications,
                                      IEnumerable<Argument> arguments,
                                      IEnumerable<EnvironmentVariable> environmentVariables)
          : this(
              jobName,
              componentSolveSettingsEntity.RealObject,
              applications,
              arguments,
              environmentVariables,
              true)
        {
        }

        /// <summary>
        /// Constructs a commands.xml file based on a solve settings entity and a full constructor
        /// used to construct a commands.xml file.
        /// </summary>
        /// <remarks>
        /// This constructor is very similar to the one below it, but provide applicaitons and arguments
        /// separately. The defaults are possible to distinguish based on the different types.
        /// </remarks>
        /// <param name="jobName">The name of the job executing the commands.</param>
        /// <param name="componentSolveSettingsEntity">The solve setting entity to use for distribution, exclusivity,
        /// memory, and number of processes.</param>
        /// <param name="allowLocalScratchOnWindows">Whether to allow for writing to a scratch directory on a local drive other than the
        /// drive where Windows is installed when running on Windows.</param>
        /// <param name="applications">The applications to run.</param>
        /// <param name="arguments">The arguments to send to the applications.</param>
        /// <param name="environmentVariables">The environment variables to send to the applications.</param>
        public CommandsXmlFileWrapper(string jobName,
                                      ISolutionSettingsEntityProvider componentSolveSettingsEntity,
                                      bool allowLocalScratchOnWindows,
                                      IEnumerable<Application> applications,
                                      IEnumerable<Argument> arguments,
                                      IEnumerable<EnvironmentVariable> environmentVariables)
          : this(
              jobName,
              componentSolveSettingsEntity.RealObject,
              applications,
              arguments,
              environmentVariables,
              allowLocalScratchOnWindows)
        {
        }

        /// <summary>
        /// Constructs a commands.xml file based on a solve settings entity.
        /// </summary>
        /// <param name="jobName">The name of the job executing the commands.</param>
        /// <param name="solutionSettings">The solve setting entity to use for distribution, exclusivity,
        /// memory, and number of processes.</param>
        public CommandsXmlFileWrapper(string jobName, ISolutionSettingsEntityProvider solutionSettings)
        {
            // This uses the shorter AddinCommandsXmlFile overload with the raw NumberOfProcesses,
            // so ExecutionMode is not consulted. A serial component is not forced down to one core
            // here, unlike the ComponentSolveSettingsEntity constructor.
            wrappedCommandsXmlFile = new AddinCommandsXmlFile(jobName,
                                                              solutionSettings.NumberOfProcesses,
                                                              new List<Application>(),
                                                              new List<Argument>(),
                                                              new List<EnvironmentVariable>());

            // The user environment is read from the underlying entity, not from the provider. It
            // may be null, which the check below allows for.
            var preferenceLevelEnvironmentVariables = solutionSettings.RealObject.GetUserEnvironment();

            // Preference-level environment variables are added only when the ShowBetaOptions
            // preference is on. The cast to bool throws if the query returns null or a non-boolean
            // value. That query runs first, before the null check, so it is evaluated even when
            // there are no variables.
            if ((bool)GetPreferenceValueQuery.InvokeAndWait(Core.Commands.CurrentContext.AsQueryContext, "ShowBetaOptions") &&
                preferenceLevelEnvironmentVariables != null)
            {
                // The variables are appended after construction, one per key/value pair, in the
                // order the dictionary enumerates them.
                foreach (var preferenceLevelEnvironmentVariable in preferenceLevelEnvironmentVariables)
                {
                    var environmentVariable =
                        new EnvironmentVariable(preferenceLevelEnvironmentVariable.Key, preferenceLevelEnvironmentVariable.Value);
                    // This adds to whatever environment variables the file already holds; nothing
                    // here removes or merges duplicate keys.
                    wrappedCommandsXmlFile.AddEnvironmentVariable(environmentVariable);
                }
            }
        }

        /// <summary>
        /// Constructs a commands.xml file based on a full constructor
        /// used to construct a commands.xml file.
        /// </summary>
        /// <remarks>
        /// This constructor could remain internal. Use the constructors that takes
        /// solve settings entities instead if possible.
        /// </remarks>
        /// <param name="jobName">The name of the job executing the commands.</param>
        /// <param name="componentSolveSettingsEntity">The solve setting entity to use for distribution, exclusivity,
        /// memory, and number of processes.</param>
        /// <param name="allowLocalScratchOnWindows">Whether to allow for writing to a scratch directory on a local drive other than the
        /// drive where Windows is installed when running on Windows.</param>
        /// <param name="applications">The applications to run.</param>
        /// <param name="arguments">The arguments to send to the applications.</param>
        /// <param name="environmentVariables">The environment variables to send to the applications.</param>
        public CommandsXmlFileWrapper(string jobName,
                                      ComponentSolveSettingsEntity componentSolveSettingsEntity,
                                      IEnumerable<Application> applications,
                                      IEnumerable<Argument> arguments,
                                      IEnumerable<EnvironmentVariable> environmentVariables,
                                      bool allowLocalScratchOnWindows)
          : this(
              jobName,
              SynchronousExecution.Default,
              componentSolveSettingsEntity.ExecutionMode == "Serial"
                  ? 1
                  : componentSolveSettingsEntity.NumberOfProcesses,
              componentSolveSettingsEntity.ExecutionMode == "Parallel",
              false,
              0,
              allowLocalScratchOnWindows,
              Redirect.NoRedirect,
              applications,
              arguments,
              environmentVariables)
        {
            // Environment variables passed to the constructor are already in the file at this
            // point. The user's preference-level variables are appended after them, not in place
            // of them.
            var preferenceLevelEnvironmentVariables =
                componentSolveSettingsEntity.GetUserEnvironment();

            // The same beta-options gate as the provider-based constructor. With the preference
            // off, the user environment is silently ignored.
            if ((bool)GetPreferenceValueQuery.InvokeAndWait(Core.Commands.CurrentContext.AsQueryContext, "ShowBetaOptions") &&
                preferenceLevelEnvironmentVariables != null)
            {
                // Each pair becomes one EnvironmentVariable. A key also present in the caller's
                // environmentVariables is added a second time rather than replacing the first.
                foreach (var preferenceLevelEnvironmentVariable in preferenceLevelEnvironmentVariables)
                {
                    // The key and value are copied as they are, with no trimming or validation.
                    var environmentVariable =
                        new EnvironmentVariable(preferenceLevelEnvironmentVariable.Key, preferenceLevelEnvironmentVariable.Value);
                    // This mutates the file built by the chained constructor, so this loop must
                    // stay after that constructor has run.
                    wrappedCommandsXmlFile.AddEnvironmentVariable(environmentVariable);
                }
            }
        }

        /// <summary>
        /// Constructs a commands.xml file based on a solve settings entity and a full constructor
        /// used to construct a commands.xml file.
        /// </summary>
        /// <remarks>
        /// This constructor is very similar to the one below it, but provide application and arguments
        /// separately. The defaults are possible to distinguish based on the different types.
        /// </remarks>
        /// <param name="jobName">The name of the job executing the commands.</param>
        /// <param name="applications">The applications to run.</param>
        /// <param name="arguments">The arguments to send to the applications.</param>
        public CommandsXmlFileWrapper(string jobName,
                                      IEnumerable<Application> applications,
                                      IEnumerable<Argument> arguments)
          : this(jobName,
                 SynchronousExecution.Default,
                 string.Empty, //cores,
                 Redirect.NoRedirect,
                 applications,
                 arguments,
                 Enumerable.Empty<EnvironmentVariable>())
        {
        }

        /// <summary>
        /// Constructs a commands.xml file based on a solve settings entity and a full constructor
        /// used to construct a commands.xml file.
        /// </summary>
        /// <remarks>
        /// This constructor is very similar to the one below it, but provide applicaitons and arguments
        /// separately. The defaults are possible to distinguish based on the different types.
        /// </remarks>
        /// <param name="jobName">The name of the job executing the commands.</param>
        /// <param name="cores">The number of cores requested for parallel tasks.</param>
        /// <param name="applications">The applications to run.</param>
        /// <param name="arguments">The arguments to send to the applications.</param>
        public CommandsXmlFileWrapper(string jobName,
                                      int cores,
                                      IEnumerable<Application> applications,
                                      IEnumerable<Argument> arguments)
          : this(jobName,
                 SynchronousExecution.Default,
                 cores,
                 Redirect.NoRedirect,
                 applications,
                 arguments,
                 Enumerable.Empty<EnvironmentVariable>())
        {
        }

        /// <summary>
        /// Constructs a commands.xml file based on a solve settings entity and a full constructor
        /// used to construct a commands.xml file.
        /// </summary>
        /// <remarks>
        /// This constructor is very similar to the one below it, but provide applicaitons and arguments
        /// separately. The defaults are possible to distinguish based on the different types.
        /// </remarks>
        /// <param name="jobName">The name of the job executing the commands.</param>
        /// <param name="componentSolveSettingsEntity">The solve setting entity to use for distribution, exclusivity,
        /// memory, and number of processes.</param>
        /// <param name="applications">The applications to run.</param>
        /// <param name="arguments">The arguments to send to the applications.</param>
        public CommandsXmlFileWrapper(string jobName,
                                      ComponentSolveSettingsEntity componentSolveSettingsEntity,
                                      IEnumerable<Application> applications,
                                      IEnumerable<Argument> arguments)
          : this(jobName,
                 componentSolveSettingsEntity,
                 applications,
                 arguments,
                 Enumerable.Empty<EnvironmentVariable>(),
                 true)
        {
        }

        /// <summary>
        /// Constructs a commands.xml file based on a solve settings entity and a full constructor
        /// used to construct a commands.xml file.
        /// </summary>
        /// <remarks>
        /// This constructor is very similar to the one below it, but provide applicaitons and arguments
        /// separately. The defaults are possible to distinguish based on the different types.
        /// </remarks>
        /// <param name="jobName">The name of the job executing the commands.</param>
        /// <param name="componentSolveSettingsEntity">The solve setting entity to use for distribution, exclusivity,
        /// memory, and number of processes.</param>
        /// <param name="applications">The applications to run.</param>
        /// <param name="arguments">The arguments to send to the applications.</param>
        public CommandsXmlFileWrapper(string jobName,
                                      ISolutionSettingsEntityProvider componentSolveSettingsEntity,
                                      IEnumerable<Application> applications,
                                      IEnumerable<Argument> arguments)
          : this(jobName,
                 componentSolveSettingsEntity.RealObject,
                 applications,
                 arguments)
        {
        }

        /// <summary>
        /// Constructs a commands.xml file based on a full constructor used to construct a commands.xml file.
        /// Shortcut to create all sorts of commands.xml object in a consistent way.
        /// </summary>
        /// <remarks>
        /// This constructor is very similar to the full constructor.
        /// Note the absence of the sync, distributions, exclusive, memoryPerCore, allowLocalScratchOnWindows,
        /// redirect, and environmentVariable parameters in favor of using the same value as the RSM default.
        /// </remarks>
        /// <param name="jobName">The name of the job executing the commands.</param>
        /// <param name="cores">The number of cores requested for parallel tasks.</param>
        public CommandsXmlFileWrapper(string jobName,
                                      int cores)
          : this(jobName,
                 SynchronousExecution.Default,
                 cores,
                 Redirect.NoRedirect,
                 new Application[0],
                 new Argument[0],
                 new EnvironmentVariable[0])
        {
        }


        /// <summary>
        /// This is internal, so only this assembly can create a file with just a job name. The
        /// empty cores string defers the core count to whatever default the underlying file
        /// applies.
        /// </summary>
        internal CommandsXmlFileWrapper(string jobName)
          : this(jobName,
                 SynchronousExecution.Default,
                 string.Empty,
                 Redirect.NoRedirect,
                 new Application[0],
                 new Argument[0],
                 new EnvironmentVariable[0])
        {
        }

        /// <summary>
        /// The wrapped commands.xml file itself.
        /// </summary>
        public CommandsXmlFile WrappedCommandsXmlFile
        {
            // The field is returned as the base CommandsXmlFile type, so callers cannot reach
            // AddinCommandsXmlFile-specific members through this property.
            get { return wrappedCommandsXmlFile; }
        }
    }
}
