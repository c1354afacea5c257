/*
 * Collects helpers for running a solver under SEC, the Python-based Solver Execution Controller.
 * It reads environment variables and expert-property modifiers to decide the operation mode,
 * communication, custom-solver use and which internal Python modules SEC loads, and it writes
 * those settings through an AddinSecInputWriter. ConvertToSecProcessStartInfo rewrites a solver's
 * ProcessStartInfo so that Python launches the SEC script and the solver path and arguments go
 * into the SEC input instead. GetAdditionalSecInputTaskFiles and GetAdditionalSecOutputTaskFiles
 * declare the marker files that RSM must move or keep. Other methods read those markers or delete
 * them from a working directory, before a run (CleanOutputFilesFromDirectory) and after it
 * (VerifySecStarted, CheckForSecFailureCause, DetermineSolverNonZeroExitCode). Python path and
 * interrupt lookups are handed to the Rsm client class that has the same SecUtilities name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Rsm.Client.Sec;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Sec.Communication;
using Melmedex.Addins.Infrastructure.Solving.Sec.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;
using Melmedex.Addins.Infrastructure.Solving.TaskDefinitions;
using Melmedex.Addins.Infrastructure.Solving.Updating;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.JobManager;
using Melmedex.Utilities;
using Microsoft.Scripting.Hosting;

namespace Melmedex.Addins.Infrastructure.Solving.Sec
{
    /// <summary>
    /// Accessory methods to assist with interactions related to use of the Solver Execution Controller (SEC)
    /// </summary>
    public static class SecUtilities
    {
        #region SEC installed file names

        /// <summary>
        /// Script names that SEC installs; SecPath and SecInputWriterPath return these bare names,
        /// relative to the working directory, when RunningSecFromWorkingDirectory is set.
        /// </summary>
        internal const string SecInputWriterFileName = "secInputWriter.py";
        internal const string SecFileName = "runsec.py";
        internal const string SecInterruptScriptName = "secInterrupt.py";

        #endregion

        #region File IO names

        /// <summary>
        /// Marker and data files that SEC and this class exchange through the working directory;
        /// the private Clean methods delete them, and GetAdditionalSecOutputTaskFiles registers
        /// most of them as task outputs.
        /// </summary>
        internal const string SecInterruptFileName = "sec.interrupt";
        internal const string SecFailureCauseFileName = "sec.failure";
        internal const string SecInterruptValidationFileName = "secInterrupt.verify";
        internal const string SecDebugLogFileName = "SecDebugLog.txt";
        internal const string SecRunStartTouchFileName = "secStart.log";
        internal const string SecInputFileName = "SecInput.txt";
        /// <summary>
        /// The first line holds the solver's exit code as text; DetermineSolverNonZeroExitCode
        /// parses it.
        /// </summary>
        internal const string SecSolverExitCodeFileName = "sec.solverexitcode";
        internal const string SecValidationExecutedFileName = "sec.validation.executed";
        internal const string SecEnvironmentVariableValidationExecutedFileName = "sec.envvarvalidation.executed";

        #endregion

        #region Runtime references

        internal const string UnixPythonLibPath = "lib/python2.6";
        /// <summary>
        /// Joined under the install root in GetSecSourceFolderPath when SEC_CUSTOM_LOCATION is
        /// unset; the folder must exist there or a DirectoryNotFoundException is thrown.
        /// </summary>
        internal const string SecLocationUnderAwpRoot = "SEC/SolverExecutionController";

        #endregion

        #region SEC environment variables

        /// <summary>
        /// Custom SEC location environment variable.  If this environment variable is defined, then the entire location of SEC will be pointed to the directory provided in this variable.
        /// Variable name is: SEC_CUSTOM_LOCATION
        /// </summary>
        internal const string CustomSecLocationEnvironmentVariable = "SEC_CUSTOM_LOCATION";        
        /// <summary>
        /// GetEnvironmentVariableNamesForInclusionOfUadpViaRsmUpdate yields each of these names
        /// together with SEC_CUSTOM_LOCATION; SEC_DISABLE_LIVE_COMMUNICATION is not in that list.
        /// </summary>
        private const string DisableSelectivePluginEnforcementEnvironmentVariable = "SEC_DISABLE_SELECTIVE_PLUGIN_ENFORCEMENT";        
        private const string EnableRunSecFromWorkingDirectoryEnvironmentVariable = "SEC_ENABLE_RUN_FROM_WORKING_DIRECTORY";        
        private const string DisableLiveSecCommunicationEnvironmentVariable = "SEC_DISABLE_LIVE_COMMUNICATION";        
        private const string OverrideSecOperationModeEnvironmentVariable = "SEC_OP_MODE";        
        /// <summary>
        /// WriteAdditionalInformation requests manual run mode when this holds any non-empty value
        /// other than "0".
        /// </summary>
        private const string EnableManualSecSolveEnvironmentVariable = "WB_MANUAL_UPDATE";        
        private const string UseSecEnvironmentVariable = "USE_SEC";             
        /// <summary>
        /// Used only when the properties define no CustomApplication input;
        /// WriteCustomSolverInformation then writes this value together with the arguments variable
        /// below.
        /// </summary>
        private const string CustomApplicationEnvironmentVariable = "WB_CUSTOM_SOLVER";        
        private const string CustomArgumentsEnvironmentVariable = "WB_CUSTOM_SOLVER_ARGS";

        #endregion

        #region SEC internal plugin module names

        /// <summary>
        /// Internal module names yielded by InternalSecPluginModules and
        /// InternalSecBootstrapModules; AllModulesForSelectivePluginLoading drops "__init__" before
        /// prefixing.
        /// </summary>
        private const string InternalSecModuleDebug = "debug";
        private const string InternalSecModuleInit = "__init__";
        private const string InternalSecModuleValidation = "validation";
        private const string InternalSecModuleTesting = "testing";
        private const string InternalSecModuleCommonErrors = "commonErrors";
        private const string InternalSecModuleCommon = "common";
        private const string InternalSecModuleAdvanced = "advanced";
        private const string InternalSecModuleUsage = "usage";

        #endregion

        #region Rerun names

        /// <summary>
        /// RSM is told not to clean these scripts, but CleanRerunSecScriptsFromDirectory deletes
        /// them during per-run cleanup.
        /// </summary>
        private const string RerunSecScriptFileNameWindows = "rerunsec.bat";
        private const string RerunSecScriptFileNameLinux = "rerunsec.sh";

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the value that manages whether SEC is used during solve operations.
        /// SEC is used by default, and the USE_SEC environment variable needs to be set to false to disable SEC usage throughout the API.
        /// </summary>
        public static bool AllowSecUsage
        {
            // The comparison ignores case, so "false" and "FALSE" both disable SEC; unset, empty,
            // "0", "no" or any other value leave it enabled.
            get
            {
                string useSec = Environment.GetEnvironmentVariable(UseSecEnvironmentVariable);
                if (!String.IsNullOrEmpty(useSec))
                {
                    if (useSec.ToUpperInvariant() == "FALSE")
                    {
                        return false;
                    }
                }
                return true;
            }            
        }

        /// <summary>
        /// Gets whether SEC usage was explicitly requested by setting the USE_SEC environment variable to true.
        /// </summary>
        public static bool AllowSecUsageExplicitOnly
        {
            // Unlike AllowSecUsage, an unset variable gives false; only a case-insensitive "true"
            // gives true, so "1" or "yes" also give false.
            get
            {
                string useSec = Environment.GetEnvironmentVariable(UseSecEnvironmentVariable);
                if (String.IsNullOrEmpty(useSec))
                {
                    return false;
                }

                if (useSec.ToUpperInvariant() == "TRUE")
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns an enumeration of strings that are the names of SEC environment variables that can affect SEC execution with the UADP RSM update over RSM-SEC.
        /// </summary>
        public static IEnumerable<string> GetEnvironmentVariableNamesForInclusionOfUadpViaRsmUpdate
        {
            // Iterator yields the eight names in this fixed order on each enumeration; it reads no
            // variable values.
            get
            {
                yield return DisableSelectivePluginEnforcementEnvironmentVariable;
                yield return EnableRunSecFromWorkingDirectoryEnvironmentVariable;
                yield return CustomSecLocationEnvironmentVariable;
                yield return OverrideSecOperationModeEnvironmentVariable;
                yield return EnableManualSecSolveEnvironmentVariable;
                yield return UseSecEnvironmentVariable;
                yield return CustomApplicationEnvironmentVariable;
                yield return CustomArgumentsEnvironmentVariable;
            }
        }

        #endregion

        #region Internal properties

        /// <summary>
        /// Combines the same executable path and argument string that ConvertToSecProcessStartInfo
        /// assigns, joined by one space.
        /// </summary>
        internal static string FullPythonCommandLineForLocalUse
        {
            get
            {
                return GetExpandedPythonExecutablePath() + " " + GetPythonArguments();
            }
        }

        /// <summary>
        /// Any non-empty value disables live communication, even "0", unlike the flags below where
        /// "0" counts as off.
        /// </summary>
        internal static bool DisableLiveSecCommunication
        {
            get
            {
                return !String.IsNullOrEmpty(Environment.GetEnvironmentVariable(DisableLiveSecCommunicationEnvironmentVariable));
            }
        }

        /// <summary>
        /// On when the variable holds anything other than empty or "0"; SecPath and
        /// SecInputWriterPath then return bare file names.
        /// </summary>
        internal static bool RunningSecFromWorkingDirectory
        {
            get
            {
                string enableRunSecFromWorkingDirectory = Environment.GetEnvironmentVariable(EnableRunSecFromWorkingDirectoryEnvironmentVariable);
                if (String.IsNullOrEmpty(enableRunSecFromWorkingDirectory) || enableRunSecFromWorkingDirectory == "0")
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Same on/off rule as RunningSecFromWorkingDirectory: empty or "0" means false.
        /// </summary>
        internal static bool DisableSelectivePluginEnforcement
        {
            get
            {
                string disableSelectivePluginEnforcement = Environment.GetEnvironmentVariable(DisableSelectivePluginEnforcementEnvironmentVariable);
                if (String.IsNullOrEmpty(disableSelectivePluginEnforcement) || disableSelectivePluginEnforcement == "0")
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Only checks whether the variable is set; GetSecSourceFolderPath returns its value
        /// unchecked.
        /// </summary>
        internal static bool UsingCustomSecLocation
        {
            get
            {
                return !String.IsNullOrEmpty(Environment.GetEnvironmentVariable(CustomSecLocationEnvironmentVariable));
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Resolving the source folder first means this overload throws DirectoryNotFoundException
        /// when neither the custom location nor the install-root folder resolves, before any file
        /// is deleted.
        /// </summary>
        internal static void CleanOutputFilesFromDirectory(string workingDirectory)
        {
            CleanOutputFilesFromDirectory(GetSecSourceFolderPath(), workingDirectory);
        }

        /// <summary>
        /// Each marker is deleted only if present, so missing files are skipped; SecBuilder then
        /// removes the SEC copy. The debug log and the validation-executed markers are left;
        /// CleanUpFilesLeftFromPreviousUpdate removes those.
        /// </summary>
        internal static void CleanOutputFilesFromDirectory(string secSourceDirectory, string workingDirectory)
        {
            CleanSecInputFile(workingDirectory);
            CleanSecStartedFile(workingDirectory);
            CleanSecFailureCauseFileFromDirectory(workingDirectory);
            CleanSolverExitCodeFileFromDirectory(workingDirectory);
            CleanSecInterruptFileFromDirectory(workingDirectory);
            CleanInterruptValidationFile(workingDirectory);            
            CleanRerunSecScriptsFromDirectory(workingDirectory);
            SecBuilder.CleanUpSecFromWorkingDirectory(secSourceDirectory, workingDirectory);
        }

        /// <summary>
        /// Removes the debug log and both validation-executed markers; these are kept apart from
        /// the per-run files deleted by CleanOutputFilesFromDirectory.
        /// </summary>
        internal static void CleanUpFilesLeftFromPreviousUpdate(string directory)
        {
            CleanSecDebugLogFileFromDirectory(directory);
            CleanSecValidationExecutedFileFromDirectory(directory);
            CleanSecEnvironmentVariableValidationExecutedFileFromDirectory(directory);
        }

        /// <summary>
        /// Checked only in debug operation mode; a missing interrupt-verify file publishes a
        /// warning and does not throw.
        /// </summary>
        internal static void ConfirmInterruptValidationFile(string directory, ExpertProperties properties)
        {
            if (SecUtilities.IsSecOperationModeDebug(properties))
            {
                string secInterruptVerifyFile = Path.Combine(directory, SecUtilities.SecInterruptValidationFileName);
                if (!File.Exists(secInterruptVerifyFile))
                {
                    ErrorHelper.PublishWarningMessage("WARNING:  There could be false alarms with this check over RSM.  SolverTask expected the solver's interrupt function to be called, but it was not.");
                }
            }
        }

        /// <summary>
        /// With no exit code file, returns 0 and leaves exitCodeInformationFound false. Otherwise
        /// the first line is trimmed and parsed with the invariant culture; for example " 3 " gives
        /// 3 and sets the flag. A file holding "0" returns 0 with the flag true. An empty or blank
        /// first line throws InvalidOperationException, and non-numeric text makes Int32.Parse
        /// throw.
        /// </summary>
        internal static int DetermineSolverNonZeroExitCode(string workingDirectory, out bool exitCodeInformationFound)
        {
            exitCodeInformationFound = false;

            string solverExitCodeFile = Path.Combine(workingDirectory, SecSolverExitCodeFileName);
            if (File.Exists(solverExitCodeFile) == false)
            {
                return 0;
            }

            string solverExitCode;

            using (StreamReader sr = new StreamReader(solverExitCodeFile))
            {
                solverExitCode = sr.ReadLine();
            }

            // Trimming only non-empty text lets a null from ReadLine on an empty file reach the
            // empty check below instead of being dereferenced.
            if (!String.IsNullOrEmpty(solverExitCode))
            {
                solverExitCode = solverExitCode.Trim();
            }

            if (String.IsNullOrEmpty(solverExitCode))
            {
                throw new InvalidOperationException("The exit code file was empty");
            }

            exitCodeInformationFound = true;
            return Int32.Parse(solverExitCode, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The bare file name is resolved relative to the working directory; otherwise the Rsm
        /// client resolves the installed path in the requested format.
        /// </summary>
        internal static string SecInputWriterPath(bool linuxFormat)
        {
            if (RunningSecFromWorkingDirectory)
            {
                return SecInputWriterFileName;
            }
            return Melmedex.Rsm.Client.Sec.SecUtilities.SecInputWriterPath(linuxFormat);
        }

        internal static string SecPath(bool linuxFormat)
        {
            if (RunningSecFromWorkingDirectory)
            {
                return SecFileName;
            }
            return Melmedex.Rsm.Client.Sec.SecUtilities.SecPath(linuxFormat);
        }

        /// <summary>
        /// Overload that takes the communication default from
        /// SolverTaskSecInformation.EnableCommunication.
        /// </summary>
        internal static void WriteAdditionalInformation(AddinSecInputWriter inputWriter, ExpertProperties properties, SolverTaskSecInformation solverTaskSecInformation, IProvideSecInteractionSettings secInteractionSettings, bool enableCaptureStdout, bool enableCaptureStderr)
        {
            WriteAdditionalInformation(inputWriter, properties, solverTaskSecInformation.EnableCommunication, secInteractionSettings, enableCaptureStdout, enableCaptureStderr);
        }

        /// <summary>
        /// Writes SEC input settings in a fixed order. Each write depends on expert-property
        /// modifiers, environment variables or the flags passed in, except product version and
        /// exit-code-on-failure, which are always written.
        /// </summary>
        internal static void WriteAdditionalInformation(AddinSecInputWriter inputWriter, ExpertProperties properties, bool enableCommunication, IProvideSecInteractionSettings secInteractionSettings, bool enableCaptureStdout, bool enableCaptureStderr)
        {
            // The mode from DetermineOperationMode (SEC_OP_MODE, or else "Normal") is written only
            // when the properties lack an OperationMode modifier; when the modifier is defined,
            // nothing is written here.
            if (properties == null || !properties.IsModifierDefined("OperationMode"))
            {
                inputWriter.WriteOperationMode(DetermineOperationMode(properties));
            }

            inputWriter.WriteProductVersion();

            // A defined EnableCommunication modifier overrides the enableCommunication argument.
            if (EnableCommunication(properties, enableCommunication))
            {
                inputWriter.WriteEnableCommunication();
            }

            string manualSolve = Environment.GetEnvironmentVariable(EnableManualSecSolveEnvironmentVariable);
            if (!String.IsNullOrEmpty(manualSolve) && manualSolve != "0")
            {
                inputWriter.WriteRunModeManual();
            }

            // True when the properties define a CustomApplication input or WB_CUSTOM_SOLVER is
            // set; the helper then writes backup, dump and enable settings.
            if (EnableCustomSolver(properties))
            {
                WriteCustomSolverInformation(inputWriter, properties);
            }

            inputWriter.WriteEnableWriteSolverExitCodeFileOnFailure();

            // With null interaction settings, neither bootstrapping flag is written.
            if (secInteractionSettings != null)
            {

                if (secInteractionSettings.BootstrapApplication)
                {
                    inputWriter.WriteEnableApplicationBootstrapping();
                }

                if (secInteractionSettings.BootstrapArguments)
                {
                    inputWriter.WriteEnableArgumentBootstrapping();
                }
            }

            if (enableCaptureStdout)
            {
                inputWriter.WriteEnableCaptureSolverStdout();
            }

            if (enableCaptureStderr)
            {
                inputWriter.WriteEnableCaptureSolverStderr();
            }

            // Disables the "AaS Command Line Parameter" in the SEC Execution Log when it is not required by the operation.
            string disableAas = Environment.GetEnvironmentVariable("SEC_DISABLE_AAS");
            // Any non-empty value other than "0" writes the AllowAaS modifier as False.
            if (!String.IsNullOrEmpty(disableAas) && disableAas != "0")
            {
                inputWriter.WriteModifier("AllowAaS", "False");
            }
        }

        /// <summary>
        /// Returns plugin names prefixed "plugins." followed by bootstrap names prefixed
        /// "bootstrap.", with internal modules added and "__init__" removed. Example: pluginModules
        /// {"myPlugin"}, empty bootstrapModules, properties with no modifiers, no custom solver or
        /// mock variables, communication false gives plugins.myPlugin, plugins.common,
        /// plugins.usage, bootstrap.common.
        /// </summary>
        internal static IEnumerable<string> AllModulesForSelectivePluginLoading(IEnumerable<string> pluginModules, IEnumerable<string> bootstrapModules, ExpertProperties properties, bool enableCommunication)
        {
            FilterFunction<string> isNotInitModule = (string pluginName) => { return !(pluginName == InternalSecModuleInit); };

            IEnumerable<string> pluginModulesWithInternalModules = FunctionalOperations.Filter(isNotInitModule, AddInternalPluginModulesToCollection(pluginModules, properties, enableCommunication));
            IEnumerable<string> bootstrapModulesWithInternalModules = FunctionalOperations.Filter(isNotInitModule, AddInternalBootstrapModulesToCollection(bootstrapModules, properties));

            Func<IEnumerable<string>, string, IEnumerable<string>> moduleListWithequalizedForm = (IEnumerable<string> moduleList, string prefix) =>
            {
                MapFunction<string> assignBothPrefixes = (string pluginName) => { return prefix + "." + pluginName; };
                return FunctionalOperations.Map<string>(assignBothPrefixes, moduleList);
            };

            return ListOperations.Concatenate(moduleListWithequalizedForm(pluginModulesWithInternalModules, "plugins"), moduleListWithequalizedForm(bootstrapModulesWithInternalModules, "bootstrap"));
        }

        internal static IEnumerable<string> AddInternalPluginModulesToCollection(IEnumerable<string> modules, ExpertProperties properties, SolverTaskSecInformation solverTaskSecInformation)
        {
            return AddInternalPluginModulesToCollection(modules, properties, solverTaskSecInformation.EnableCommunication);
        }

        /// <summary>
        /// Drops caller modules that match an internal name, then appends the internal list, so
        /// each internal module appears once at the end and the caller's order is kept; repeats
        /// among non-internal caller names remain.
        /// </summary>
        internal static IEnumerable<string> AddInternalPluginModulesToCollection(IEnumerable<string> modules, ExpertProperties properties, bool enableCommunication)
        {
            IEnumerable<string> internalModules = InternalSecPluginModules(properties, enableCommunication);

            FilterFunction<string> isNotInternalModule = delegate(string m)
            {
                return !ListOperations.Contains(m, internalModules);
            };

            return ListOperations.Concatenate(FunctionalOperations.Filter(isNotInternalModule, modules), internalModules);
        }

        /// <summary>
        /// Same merge rule as the plugin overload, using the smaller bootstrap internal list.
        /// </summary>
        internal static IEnumerable<string> AddInternalBootstrapModulesToCollection(IEnumerable<string> bootstrapModules, ExpertProperties properties)
        {
            IEnumerable<string> internalModules = InternalSecBootstrapModules(properties);

            FilterFunction<string> isNotInternalModule = delegate(string m)
            {
                return !ListOperations.Contains(m, internalModules);
            };

            return ListOperations.Concatenate(FunctionalOperations.Filter(isNotInternalModule, bootstrapModules), internalModules);
        }

        /// <summary>
        /// Bundles both merged lists so that callers get plugins as Item1 and bootstrap modules as
        /// Item2.
        /// </summary>
        internal static Tuple<IEnumerable<string>, IEnumerable<string>> AddInternalModulesToAddinModuleCollections(IEnumerable<string> pluginModules, IEnumerable<string> bootstrapModules, ExpertProperties properties, bool enableCommunication)
        {
            IEnumerable<string> withInternalPluginModules = AddInternalPluginModulesToCollection(pluginModules, properties, enableCommunication);
            IEnumerable<string> withInternalBootstrapModules = AddInternalBootstrapModulesToCollection(bootstrapModules, properties);
            return new Tuple<IEnumerable<string>, IEnumerable<string>>(withInternalPluginModules, withInternalBootstrapModules);
        }

        /// <summary>
        /// True only in debug mode when the start touch file is missing. The touch file is deleted
        /// in every case so a later run cannot see a stale one; outside debug mode the result is
        /// always false.
        /// </summary>
        internal static bool DidSecFailToStartStart(string workingDirectory, ExpertProperties properties)
        {
            if (IsSecOperationModeDebug(properties) == false)
            {
                //Not in debug mode, so don't look for the touch file
                CleanSecStartedFile(workingDirectory);
                return false;
            }

            bool ret = !File.Exists(Path.Combine(workingDirectory, SecRunStartTouchFileName));
            CleanSecStartedFile(workingDirectory);
            return ret;
        }

        internal static void ThrowSecFailedToStartException()
        {
            throw new InvalidOperationException("Unable to start SEC.  Either python is not installed, or SEC was not properly copied to the working directory prior to starting the task");
        }

        /// <summary>
        /// Unlike DidSecFailToStartStart, this leaves the touch file in place and throws instead of
        /// returning a flag.
        /// </summary>
        internal static void VerifySecStarted(string workingDirectory, ExpertProperties properties)
        {
            if (SecUtilities.IsSecOperationModeDebug(properties))
            {
                string touch = Path.Combine(workingDirectory, SecUtilities.SecRunStartTouchFileName);
                if (File.Exists(touch) == false)
                {
                    ThrowSecFailedToStartException();
                }
            }
        }

        /// <summary>
        /// Moves the solver application and arguments into the SEC input, then points the same
        /// ProcessStartInfo at Python running the SEC script and returns it. With bootstrapping
        /// enabled, SEC supplies that value, so a non-empty FileName or Arguments throws
        /// InvalidOperationException. A relative FileName such as "solver.exe" becomes a quoted
        /// full path resolved by FileInfo against the current directory.
        /// </summary>
        internal static ProcessStartInfo ConvertToSecProcessStartInfo(ProcessStartInfo taskStartInfo, AddinSecInputWriter secInputWriter, IProvideSecInteractionSettings secInteractionSettings)
        {
            if (secInteractionSettings == null)
            {
                throw new ArgumentNullException("secInteractionSettings");
            }

            if (secInteractionSettings.BootstrapApplication == false)
            {
                if (String.IsNullOrEmpty(taskStartInfo.FileName) == false)
                {
                    // Quotation marks handle Application paths that contain blank spaces.
                    secInputWriter.WriteApplication( "\"" + new FileInfo(taskStartInfo.FileName).FullName + "\"");
                }
            }
            else
            {
                if (String.IsNullOrEmpty(taskStartInfo.FileName) == false)
                {
                    throw new InvalidOperationException("SEC Application bootstrapping is enabled, yet a solver path was supplied anyways.  Leave the taskStartInfo.FileName as null when using Application bootstrapping");
                }
            }

            if (secInteractionSettings.BootstrapArguments == false)
            {
                if (String.IsNullOrEmpty(taskStartInfo.Arguments) == false)
                {
                    secInputWriter.WriteArguments(taskStartInfo.Arguments);
                }
            }
            else
            {
                if (String.IsNullOrEmpty(taskStartInfo.Arguments) == false)
                {
                    throw new InvalidOperationException("SEC Argument bootstrapping is enabled, yet solver arugments were supplied anyways.  Leave the taskStartInfo.Arguments as null when using Argument bootstrapping");
                }
            }

            // Overwrites the solver values in every case; UseShellExecute must be false for
            // CreateNoWindow to take effect.
            taskStartInfo.FileName = GetExpandedPythonExecutablePath();
            taskStartInfo.Arguments = GetPythonArguments();
            taskStartInfo.CreateNoWindow = true;
            taskStartInfo.UseShellExecute = false;
            return taskStartInfo;
        }

        internal static string GetExpandedPythonExecutablePath()
        {
            return Melmedex.Rsm.Client.Sec.SecUtilities.GetExpandedPythonExecutablePath();
        }

        /// <summary>
        /// Appends the SEC script path in non-Linux form, with environment variables expanded and
        /// wrapped in quotes for paths containing spaces.
        /// </summary>
        internal static string GetPythonArguments()
        {
            return SecUtilities.GetPythonFlags() + "\"" + Environment.ExpandEnvironmentVariables(SecPath(false)) + "\"";
        }

        internal static string GetPythonFlags()
        {
            return Melmedex.Rsm.Client.Sec.SecUtilities.GetPythonFlags();
        }

        internal static string GetPythonExecutablePath()
        {
            return Melmedex.Rsm.Client.Sec.SecUtilities.GetPythonExecutablePath();
        }

        internal static string GetWindowsPythonExecutablePath()
        {
            return Melmedex.Rsm.Client.Sec.SecUtilities.GetWindowsPythonExecutablePath();
        }

        internal static string GetLinuxPythonExecutablePath()
        {
            return Melmedex.Rsm.Client.Sec.SecUtilities.GetLinuxPythonExecutablePath();
        }

        /// <summary>
        /// Precedence is the OperationMode modifier, then SEC_OP_MODE, then "Normal"; the value is
        /// returned as given, and IsSecOperationModeDebug compares it ignoring case.
        /// </summary>
        internal static string DetermineOperationMode(ExpertProperties properties)
        {
            if ((properties != null) && properties.IsModifierDefined("OperationMode"))
            {
                return properties.GetModifierValue("OperationMode");
            }

            string overrideMode = Environment.GetEnvironmentVariable(OverrideSecOperationModeEnvironmentVariable);
            if (!String.IsNullOrEmpty(overrideMode))
            {
                return overrideMode;
            }

            return "Normal";
        }

        internal static void InvokeInterrupt(string executingSecWorkingDirectory)
        {
            Melmedex.Rsm.Client.Sec.SecUtilities.InvokeInterrupt(executingSecWorkingDirectory);
        }

        /// <summary>
        /// A null or empty single path becomes null, so the overload below adds no extra search
        /// path.
        /// </summary>
        internal static ScriptScope GetPythonEngineInstance(string pythonScriptDirectory, string scriptFileName, string additionalSearchPath)
        {
            return GetPythonEngineInstance(pythonScriptDirectory, scriptFileName, string.IsNullOrEmpty(additionalSearchPath) ? null : ListOperations.Create(new string[] { additionalSearchPath }));
        }

        /// <summary>
        /// Uses the shared PythonEngine instance, so the search paths added here stay on the engine
        /// for later calls. Paths already present are skipped, and because the Where predicate
        /// checks the growing collection, a path repeated in additionalSearchPaths is added once.
        /// The script runs in a fresh scope, which is returned with the script's top-level
        /// definitions.
        /// </summary>
        internal static ScriptScope GetPythonEngineInstance(string pythonScriptDirectory, string scriptFileName, IEnumerable<string> additionalSearchPaths)
        {
            ScriptEngine engine = PythonEngine.Instance;

            ICollection<string> searchpaths = engine.GetSearchPaths();
            if (searchpaths.Contains(pythonScriptDirectory) == false)
            {
                searchpaths.Add(pythonScriptDirectory);
            }

            if (additionalSearchPaths != null)
            {
                foreach (string additionalSearchPath in additionalSearchPaths.Where(delegate(string searchPath) { return !(searchpaths.Contains(searchPath)); }))
                {
                    searchpaths.Add(additionalSearchPath);
                }
            }

            engine.SetSearchPaths(searchpaths);

            var script = engine.CreateScriptSourceFromFile(Path.Combine(pythonScriptDirectory, scriptFileName));

            var scope = engine.CreateScope();

            script.Execute(scope);

            return scope;
        }

        #endregion

        #region SEC file getting methods

        /// <summary>
        /// The clone gets the SEC interrupt input and the SEC output, cancel, failure and exclusion
        /// entries in addition to the original inputs and outputs.
        /// </summary>
        internal static TaskDefinitionBase CloneTaskDefinitionForSecUse(IOwnWorkingDirectory owner, TaskDefinitionBase originalTaskDefinition)
        {
            // Use TaskInfoFactory to obtain all additional interrupt, exit code, and common error file info objects.
            return originalTaskDefinition.CloneWithAdditionalInputsAndOutputs(GetAdditionalSecInputTaskFiles(owner), GetAdditionalSecOutputTaskFiles(owner));
        }

        /// <summary>
        /// The interrupt file is the only extra input.
        /// </summary>
        internal static IEnumerable<TaskFileInfo> GetAdditionalSecInputTaskFiles(IOwnWorkingDirectory owner)
        {
            List<TaskFileInfo> ret = new List<TaskFileInfo>();
            ret.Add(TaskInfoFactory.InternalCreateInterruptTaskFileInfo(owner, SecUtilities.SecInterruptFileName, FileType.FileName));
            return ret;
        }

        /// <summary>
        /// The start touch, interrupt verify and debug log files are registered for both failure
        /// and cancel, while the exit code, environment-variable validation and failure cause files
        /// are registered only for failure. Exclusion entries keep the listed files from RSM
        /// cleanup.
        /// </summary>
        internal static IEnumerable<TaskFileInfo> GetAdditionalSecOutputTaskFiles(IOwnWorkingDirectory owner)
        {
            List<TaskFileInfo> ret = new List<TaskFileInfo>();

            // Get AdditionalTaskFileInfo for all potential SEC files.
            ret.Add(TaskInfoFactory.InternalCreateFailureTaskFileInfo(owner, SecUtilities.SecRunStartTouchFileName, FileType.FileName));
            ret.Add(TaskInfoFactory.InternalCreateCancelTaskFileInfo(owner, SecUtilities.SecRunStartTouchFileName, FileType.FileName));
            ret.Add(TaskInfoFactory.InternalCreateFailureTaskFileInfo(owner, SecUtilities.SecInterruptValidationFileName, FileType.FileName));
            ret.Add(TaskInfoFactory.InternalCreateCancelTaskFileInfo(owner, SecUtilities.SecInterruptValidationFileName, FileType.FileName));
            ret.Add(TaskInfoFactory.InternalCreateFailureTaskFileInfo(owner, SecUtilities.SecDebugLogFileName, FileType.FileName));
            ret.Add(TaskInfoFactory.InternalCreateCancelTaskFileInfo(owner, SecUtilities.SecDebugLogFileName, FileType.FileName));
            ret.Add(TaskInfoFactory.InternalCreateFailureTaskFileInfo(owner, SecUtilities.SecSolverExitCodeFileName, FileType.FileName));
            ret.Add(TaskInfoFactory.InternalCreateFailureTaskFileInfo(owner, SecUtilities.SecEnvironmentVariableValidationExecutedFileName, FileType.FileName));
            ret.Add(TaskInfoFactory.InternalCreateFailureTaskFileInfo(owner, SecUtilities.SecFailureCauseFileName, FileType.FileName));

            // Get AdditionalTaskFileInfo for the SEC Communication Package File (fixed name cannot be overridden).
            ret.Add(TaskInfoFactory.InternalCreateTaskFileInfo(owner, "SecCommPackage.sec", FileType.FileGroupArchive, SecFileChannel.CommunicationFileSpecialTag));

            // Get AdditionalTaskFileInfo for the SEC Communication Port Configuration File (not plugin-based, to support remote connections).
            ret.Add(TaskInfoFactory.InternalCreateTaskFileInfo(owner, "ServerConfigFile.conf", FileType.FileName, SecSocketChannel.ServerConfigurationFileSpecialTag));
            // The communication package is also kept when the job is cancelled or fails, in
            // addition to its tagged entry above.
            ret.Add(TaskInfoFactory.InternalCreateCancelTaskFileInfo(owner, "SecCommPackage.sec", FileType.FileGroupArchive));
            ret.Add(TaskInfoFactory.InternalCreateFailureTaskFileInfo(owner, "SecCommPackage.sec", FileType.FileGroupArchive));

            // Tell RSM not to clean the interrupt or input files, since SolverTaskRemoteFunctions cannot call RSM directly.
            ret.Add(TaskInfoFactory.InternalCreateExclusionTaskFileInfo(owner, SecUtilities.SecInterruptFileName));
            ret.Add(TaskInfoFactory.InternalCreateExclusionTaskFileInfo(owner, SecUtilities.SecInputFileName));

            // Tell RSM not to clean the Rerun SEC scripts from the working directory.
            ret.Add(TaskInfoFactory.InternalCreateExclusionTaskFileInfo(owner, RerunSecScriptFileNameWindows));
            ret.Add(TaskInfoFactory.InternalCreateExclusionTaskFileInfo(owner, RerunSecScriptFileNameLinux));

            // Return the extra AdditionalTaskFileInfo.
            return ret;
        }

        /// <summary>
        /// A custom location is returned without checking that it exists. The install-root path
        /// must exist, and an unset root variable or a missing folder throws
        /// DirectoryNotFoundException.
        /// </summary>
        internal static string GetSecSourceFolderPath()
        {
            //First check the custom specification.  This override is not in normal use
            string customSec = Environment.GetEnvironmentVariable(CustomSecLocationEnvironmentVariable);
            if (!String.IsNullOrEmpty(customSec))
            {
                return customSec;
            }

            //Otherwise calculate from the install root directory
            string awpRoot = Environment.GetEnvironmentVariable(ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName);
            if (String.IsNullOrEmpty(awpRoot))
            {
                throw new DirectoryNotFoundException(String.Format(CultureInfo.InvariantCulture, "Could not find the install directory: {0} environment variable is empty.", ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName));
            }

            string pythonApiFolder =  Path.Combine(awpRoot, SecLocationUnderAwpRoot);
            if (Directory.Exists(pythonApiFolder) == false)
            {
                throw new DirectoryNotFoundException(pythonApiFolder);
            }

            return pythonApiFolder;
        }

        /// <summary>
        /// Returns normally when there is no failure cause file. Otherwise its first line becomes
        /// the message of a UserReadableFailureException thrown without a call stack, carrying the
        /// container reference when one is given. An empty first line throws
        /// InvalidOperationException. The file is not deleted here.
        /// </summary>
        internal static void CheckForSecFailureCause(string directory, DataContainerReference containerReference)
        {
            string secFailureFile = Path.Combine(directory, SecFailureCauseFileName);
            if (File.Exists(secFailureFile) == true)
            {
                string message;

                using (StreamReader sr = new StreamReader(secFailureFile))
                {
                    message = sr.ReadLine();
                }

                if (String.IsNullOrEmpty(message) == true)
                {
                    throw new InvalidOperationException("SEC Failure Cause file found, but no message was provided");
                }

                UserReadableFailureException failure = new UserReadableFailureException(message);
                if (containerReference != null)
                {
                    failure.SetDataContainerReference(containerReference);
                }
                failure.SetIncludeCallStack(false);
                throw failure;
            }
        }

        /// <summary>
        /// The interrupt-verify file is the only evidence checked; it is not deleted here.
        /// </summary>
        internal static bool WasSecInterrupted(string workingDirectory)
        {
            return File.Exists(Path.Combine(workingDirectory, SecInterruptValidationFileName));
        }

        /// <summary>
        /// Matches "debug" in any letter case, from whichever source DetermineOperationMode chose.
        /// </summary>
        internal static bool IsSecOperationModeDebug(ExpertProperties properties)
        {
            return (DetermineOperationMode(properties).ToUpperInvariant() == "Debug".ToUpperInvariant());
        }

        internal static bool EnableValidation(ExpertProperties properties)
        {
            //A validation update is nice to have, but it is not something to base a run on
            return SecUtilities.IsModifierTrue("EnableValidation", properties);
        }

        /// <summary>
        /// Also true when the mock output environment variables are set, even without the
        /// EnableTesting modifier.
        /// </summary>
        internal static bool EnableTesting(ExpertProperties properties)
        {
            return SecUtilities.IsModifierTrue("EnableTesting", properties) || MockOutputHandler.CheckMockOutputEnvironmentVariables();
        }

        internal static bool EnableErrorReporting(ExpertProperties properties)
        {
            return SecUtilities.IsModifierTrue("EnableErrorReporting", properties);
        }

        internal static bool EnableWarningReporting(ExpertProperties properties)
        {
            return SecUtilities.IsModifierTrue("EnableWarningReporting", properties);
        }

        internal static bool EnableInfoReporting(ExpertProperties properties)
        {
            return SecUtilities.IsModifierTrue("EnableInfoReporting", properties);
        }

        internal static bool EnableCommunication(ExpertProperties properties, SolverTaskSecInformation solverTaskSecInformation)
        {
            return EnableCommunication(properties, solverTaskSecInformation.EnableCommunication);
        }

        /// <summary>
        /// Whenever the modifier is defined, it wins over the argument, so any value other than a
        /// case-insensitive "True" turns communication off.
        /// </summary>
        internal static bool EnableCommunication(ExpertProperties properties, bool enableCommunication)
        {
            if (properties == null || !properties.IsModifierDefined("EnableCommunication"))
            {
                return enableCommunication;
            }
            else
            {
                return IsModifierTrue("EnableCommunication", properties);
            }
        }

        /// <summary>
        /// A custom solver always implies advanced, so the advanced module is loaded for it.
        /// </summary>
        internal static bool EnableAdvanced(ExpertProperties properties)
        {
            return SecUtilities.IsModifierTrue("EnableAdvanced", properties) || EnableCustomSolver(properties);
        }

        /// <summary>
        /// The CustomApplication input is checked first; WB_CUSTOM_SOLVER counts when it holds any
        /// non-empty value.
        /// </summary>
        internal static bool EnableCustomSolver(ExpertProperties properties)
        {
            if (properties.IsInputDefined("CustomApplication"))
            {
                return true;
            }
            else
            {
                if (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable(SecUtilities.CustomApplicationEnvironmentVariable)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unix gets the "runpython" launcher under the base path, and every other platform gets
        /// "python.exe".
        /// </summary>
        internal static string GetPythonExecutablePath(PlatformID platform, bool arch64Bit)
        {
            string basePath = GetBasePathToPython(platform, arch64Bit);
            if (platform == PlatformID.Unix)
            {
                return basePath + "runpython";
            }
            return basePath + "python.exe";
        }

        /// <summary>
        /// Checks the pointer size of the current process, so a 32-bit process on a 64-bit OS
        /// returns false.
        /// </summary>
        internal static bool IsCurrentRunningPlatform64Bit()
        {
            return IntPtr.Size == 8;
        }

        /// <summary>
        /// Win32NT selects a Windows folder and every other platform a Linux one, chosen by
        /// bitness. The result begins with the install-root variable wrapped in percent signs and
        /// still needs expansion, for example by Environment.ExpandEnvironmentVariables.
        /// </summary>
        internal static string GetBasePathToPython(PlatformID platform, bool arch64Bit)
        {
            string pythonPath = "/commonfiles/CPython/2_7_11/";
            if (platform == PlatformID.Win32NT)
            {
                pythonPath += arch64Bit ? "winx64/Release/python/" : "win32/Release/python/";
            }
            else
            {
                pythonPath += arch64Bit ? "linx64/Release/python/" : "linia32/Release/python/";
            }

            return "%" + ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName + "%" + pythonPath;
        }

        /// <summary>
        /// Any non-empty value throws, including "0", which is stricter than
        /// RunningSecFromWorkingDirectory.
        /// </summary>
        internal static void AssertNoEnvironmentVariablesAreSetThatAreUnsupportedByStandaloneBootstrapper()
        {
            if (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable(EnableRunSecFromWorkingDirectoryEnvironmentVariable)))
            {
                throw new InvalidOperationException(EnableRunSecFromWorkingDirectoryEnvironmentVariable + " is not supported when using the StandaloneBootstrapper.");
            }
            if (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable(DisableLiveSecCommunicationEnvironmentVariable)))
            {
                throw new InvalidOperationException(DisableLiveSecCommunicationEnvironmentVariable + " is not supported when using the StandaloneBootstrapper.");
            }
        }

        #endregion

        #region Private clean methods

        /// <summary>
        /// Each private clean method deletes its single file only if it exists, so calling one on a
        /// directory without that file does nothing.
        /// </summary>
        private static void CleanSecStartedFile(string workingDirectory)
        {
            string secStartedFile = Path.Combine(workingDirectory, SecRunStartTouchFileName);
            if (File.Exists(secStartedFile))
            {
                File.Delete(secStartedFile);
            }
        }

        private static void CleanSecInputFile(string workingDirectory)
        {
            string secInput = Path.Combine(workingDirectory, SecInputFileName);
            if (File.Exists(secInput))
            {
                File.Delete(secInput);
            }
        }

        private static void CleanSecInterruptFileFromDirectory(string directory)
        {
            string sec = Path.Combine(directory, SecInterruptFileName);
            if (File.Exists(sec))
            {
                File.Delete(sec);
            }
        }

        private static void CleanSecFailureCauseFileFromDirectory(string directory)
        {
            string sec = Path.Combine(directory, SecFailureCauseFileName);
            if (File.Exists(sec))
            {
                File.Delete(sec);
            }
        }

        private static void CleanInterruptValidationFile(string directory)
        {
            string sec = Path.Combine(directory, SecInterruptValidationFileName);
            if (File.Exists(sec))
            {
                File.Delete(sec);
            }
        }

        private static void CleanSolverExitCodeFileFromDirectory(string directory)
        {
            string sec = Path.Combine(directory, SecSolverExitCodeFileName);
            if (File.Exists(sec))
            {
                File.Delete(sec);
            }
        }

        private static void CleanSecValidationExecutedFileFromDirectory(string directory)
        {
            string validate = Path.Combine(directory, SecValidationExecutedFileName);
            if (File.Exists(validate))
            {
                File.Delete(validate);
            }
        }

        private static void CleanSecEnvironmentVariableValidationExecutedFileFromDirectory(string directory)
        {
            string validate = Path.Combine(directory, SecEnvironmentVariableValidationExecutedFileName);
            if (File.Exists(validate))
            {
                File.Delete(validate);
            }
        }

        private static void CleanSecDebugLogFileFromDirectory(string directory)
        {
            string debugLog = Path.Combine(directory, SecDebugLogFileName);
            if (File.Exists(debugLog))
            {
                File.Delete(debugLog);
            }
        }

        /// <summary>
        /// Both platform scripts are removed whatever the current platform is.
        /// </summary>
        private static void CleanRerunSecScriptsFromDirectory(string directory)
        {
            string windowsScript = Path.Combine(directory, RerunSecScriptFileNameWindows);
            if (File.Exists(windowsScript))
            {
                File.Delete(windowsScript);
            }

            string linuxScript = Path.Combine(directory, RerunSecScriptFileNameLinux);
            if (File.Exists(linuxScript))
            {
                File.Delete(linuxScript);
            }
        }

        #endregion 

        #region Private utility methods

        /// <summary>
        /// Null properties or an undefined modifier give false; the value must equal "True"
        /// ignoring case, so "1" or "yes" give false.
        /// </summary>
        private static bool IsModifierTrue(string modifierName, ExpertProperties properties)
        {
            return (properties != null)
                && (properties.IsModifierDefined(modifierName))
                && ("True".Equals(properties.GetModifierValue(modifierName), System.StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Lazy iterator, so its conditions, including environment variable reads, run again on
        /// each enumeration. It yields __init__, common and usage first, then optional modules in a
        /// fixed order.
        /// </summary>
        private static IEnumerable<string> InternalSecPluginModules(ExpertProperties properties, bool enableCommunication)
        {
            // The common script is always included.
            yield return InternalSecModuleInit;
            yield return InternalSecModuleCommon;
            yield return InternalSecModuleUsage;

            // If the Operation Mode is debug, then include the debug script.
            if (IsSecOperationModeDebug(properties))
            {
                yield return InternalSecModuleDebug;
            }

            // If validation is enable, then include the validation script.
            if (EnableValidation(properties))
            {
                yield return InternalSecModuleValidation;
            }

            // If testing is enable, then include the testing script.
            if (EnableTesting(properties))
            {
                yield return InternalSecModuleTesting;
            }

            // If communication is enabled, and either error or warning reporting is enabled, then include the common errors script.
            if (EnableCommunication(properties, enableCommunication))
            {
                if ((EnableErrorReporting(properties)) || (EnableWarningReporting(properties)))
                {
                    yield return InternalSecModuleCommonErrors;
                }
            }

            // If advanced is enable, then include the advanced script.
            if (EnableAdvanced(properties))
            {
                yield return InternalSecModuleAdvanced;
            }
        }

        /// <summary>
        /// The bootstrap set never holds usage, validation, commonErrors or advanced, and it yields
        /// testing before debug, the reverse of the plugin order.
        /// </summary>
        private static IEnumerable<string> InternalSecBootstrapModules(ExpertProperties properties)
        {
            // The common script is always included.
            yield return InternalSecModuleInit;
            yield return InternalSecModuleCommon;

            // If testing is enable, then include the testing script.
            if (EnableTesting(properties))
            {
                yield return InternalSecModuleTesting;
            }

            // If the Operation Mode is debug, then include the debug script.
            if (IsSecOperationModeDebug(properties))
            {
                yield return InternalSecModuleDebug;
            }
        }

        /// <summary>
        /// When CustomApplication is a defined input, no application or arguments are written here.
        /// Otherwise WB_CUSTOM_SOLVER must be set, and the arguments variable is written even when
        /// unset. Backup application, backup arguments and the dump file name are always written.
        /// </summary>
        private static void WriteCustomSolverInformation(AddinSecInputWriter inputWriter, ExpertProperties properties)
        {
            if (!properties.IsInputDefined("CustomApplication"))
            {
                string app = Environment.GetEnvironmentVariable(CustomApplicationEnvironmentVariable);
                string arg = Environment.GetEnvironmentVariable(CustomArgumentsEnvironmentVariable);

                if (String.IsNullOrEmpty(app))
                {
                    throw new InvalidOperationException("This method is being used incorrectly.  It should only be called if EnableCustomSolver is true");
                }

                inputWriter.WriteCustomApplication(app);
                inputWriter.WriteCustomArguments(arg);
            }

            inputWriter.WriteBackupApplication();
            inputWriter.WriteBackupArguments();
            inputWriter.WriteSolverInfoDumpFileName();

            // EnableAdvanced and EnableCustomSolver are written only when not already defined as
            // modifiers, so an explicit modifier value is left as it is.
            if (!properties.IsModifierDefined("EnableAdvanced"))
            {
                inputWriter.WriteEnableAdvanced();
            }

            //External usage always views this as an advanced feature
            if (!properties.IsModifierDefined("EnableCustomSolver"))
            {
                inputWriter.WriteEnableCustomSolver();
            }
        }

        #endregion        
    }
}
