using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Rsm.Client.Sec;
using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.Solving.Sec
{
    /// <summary>
    /// Writer that guards the names it emits. Names written through a reserved path may never be
    /// written through the ordinary path, any name may be written through the ordinary path only
    /// once, and ordinary entries are held back until FlushPendingWrites unless
    /// DisablePendingWrites is set.
    /// </summary>
    public class StandardsEnforcedSecInputWriter : SecInputWriter
    {
        #region Internal Constants

        /// <summary>
        /// Name of the input defining the product version that is to be solved.
        /// </summary>
        internal const string InputDataNameProductVersion = "ProductVersion";

        /// <summary>
        /// Name of the input that defines the number of MPI processes
        /// </summary>
        internal const string InputDataNameNumberOfProcesses = "NumberOfProcesses";

        /// <summary>
        /// name of the input specifying the delay in seconds that the addin can hursel with an interrupt command before the addin self-escalates to a kill command.
        /// </summary>
        internal const string InputDataNameInterruptSelfDelay = "InterruptSelfDelay";

        /// <summary>
        /// Name of the input defining that the solve is run on existing nodes.
        /// </summary>
        internal const string InputDataNameAdHocSlaveMachineList = "AdHocSlaveMachineList";

        /// <summary>
        /// Name of the input that will be used by the SLM to build the slave list when running on an RSM cluster.
        /// </summary>
        internal const string InputDataNameRsmSlaveMachineListOverride = "RsmSlaveMachineListOverride";

        /// <summary>
        /// Name of the input defining the data structure assigning files for transfer to the solver execution location.
        /// </summary>
        internal const string InputDataNameExternalFileMap = "ExternalFileMap";

        /// <summary>
        /// name of the input specifying the time at which the solve becomes abortable.
        /// </summary>
        internal const string InputDataNameAbortTime = "AbortTime";

        /// <summary>
        /// name of the input that causes solve license start and end times to be printed.
        /// </summary>
        internal const string InputDataNameLicenseStats = "MelmedexLiStatsValue";

        /// <summary>
        /// name of the input that defines the list of plugins to use.
        /// </summary>
        internal const string InputDataNameSelectivePluginList = "SelectivePluginList";

        /// <summary>
        /// name of the input that defines a shared scratch path on a linux cluster.
        /// </summary>
        internal const string InputDataNameClusterSharedDirectory = "ClusterSharedDirectory";

        /// <summary>
        /// name of the input that defines a local scratch path on a linux cluster.
        /// </summary>
        internal const string InputDataNameClusterLocalScratchDirectory = "ClusterLocalScratchDirectory";

        /// <summary>
        /// name of the input that defines the partial windows UNC path for the cluster scratch.
        /// </summary>
        internal const string InputDataNameClusterLocalScratchWindowsPartialUnc = "ClusterScratchWindowsPartialUncPath";

        /// <summary>
        /// Name of the debugging confiuration option to override the defined RSM temporary directory.
        /// </summary>
        internal const string InputDataNameDebuggingRsmTemporaryDirectory = "DebuggingRsmTemporaryDirectory";

        /// <summary>
        /// Name of the debugging confiuration option to define the design point number.
        /// </summary>
        internal const string InputDataNameDesignPointNumber = "DesignPointNumber";

        /// <summary>
        /// Set only through WriteSystemName, which uses the ordinary path, so writing it a second
        /// time throws DuplicateInputOrModifierException.
        /// </summary>
        internal const string InputDataNameSystemName = "SystemName";

        /// <summary>
        /// Name of the input defining the backup solver used when the regular solver execution fails.
        /// </summary>
        internal const string InputDataNameBackupApplication = "BackupApplication";

        /// <summary>
        /// Name of the input defining the arguments for the backup solver used when the regular solver execution fails.
        /// </summary>
        internal const string InputDataNameBackupArguments = "BackupArguments";

        /// <summary>
        /// Name of the input defining the customized update solver application on entire replacement of the 
        /// regular solver, such as is needed for faster fluent solution update strategies.
        /// </summary>
        internal const string InputDataNameCustomApplication = "CustomApplication";

        /// <summary>
        /// Written with skipIfDefined, so a second WriteCustomArguments call is dropped without
        /// error and the first value is kept.
        /// </summary>
        internal const string InputDataNameCustomArguments = "CustomArguments";

        /// <summary>
        /// Paired with InputDataValueSolverInfoDumpFileName; WriteSolverInfoDumpFileName always
        /// writes that fixed value.
        /// </summary>
        internal const string InputDataNameSolverInfoDumpFileName = "SolverInfoDumpFileName";

        internal const string InputDataNameMockOutputLocation = "MockOutputLocation";

        /// <summary>
        /// Name of the input defining the solver stdout redirect file
        /// </summary>
        internal const string InputDataNameRedirectStdoutToFile = "RedirectSolverStdoutToFile";

        /// <summary>
        /// Name of the input defining the solver stdin redirect file
        /// </summary>
        internal const string InputDataNameReadStdinFromFile = "ReadSolverStdinFromFile";

        /// <summary>
        /// Written only through WriteReservedModifier, so once WriteExecutionMode has run, any
        /// ordinary write of this name is rejected as reserved.
        /// </summary>
        internal const string ModifierNameExecutionMode = "ExecutionMode";

        internal const string ModifierNameDistributed = "Distributed";

        internal const string ModifierNameAdHocDistributed = "AdHocDistributed";

        internal const string ModifierNameSharedMemoryParallel = "SharedMemoryParallel";

        /// <summary>
        /// name of the modifier that defines the whether the solve is being run through LSF, PBS, SGE, ADHOC, or MSCC
        /// </summary>
        internal const string ModifierNameBatchQueueType = "BatchQueueType";

        internal const string ModifierNameEnableValidation = "EnableValidation";

        /// <summary>
        /// Enable expert testing during the solution process.
        /// </summary>
        internal const string ModifierNameEnableTesting = "EnableTesting";

        /// <summary>
        /// name of the modifier that defines whether expert properties options are used.
        /// </summary>
        internal const string ModifierNameExpertPropertiesDefined = "ExpertPropertiesDefined";

        /// <summary>
        /// Reserved once WriteOperationMode has run; it is not in the static reserved set, so an
        /// ordinary write made before that point is still accepted.
        /// </summary>
        internal const string ModifierNameOperationMode = "OperationMode";

        internal const string ModifierNameOverrideRsmMachineList = "OverrideRsmMachineList";

        internal const string ModifierNameRunMode = "RunMode";

        internal const string ModifierNameIsRunningUnderFwUpdateViaRsm = "IsRunningUnderFwUpdateViaRsm";

        internal const string ModifierNameUsingLocalScratch = "UsingLocalScratch";

        /// <summary>
        /// Determines whether to use rsh or ssh when copying files from local scratch
        /// for distributed linux runs.
        /// </summary>
        internal const string ModifierNameUseSshToCreateLocalScratch = "UseSshToCreateLocalScratch";

        internal const string ModifierNameRunningOnCluster = "RunningOnCluster";

        internal const string ModifierNameRsmQueueName = "RsmQueueName";

        internal const string ModifierNameRsmComputeServerMachineName = "RsmComputeServerMachineName";

        /// <summary>
        /// name of the modifier that decides whether to enable file based communication, socket-based communication, or both.
        /// </summary>
        internal const string ModifierNameEnableCommunication = "EnableCommunication";

        /// <summary>
        /// name of the modifier that decides whether to enable file based communication.
        /// </summary>
        internal const string ModifierNameEnableFileBasedCommunication = "EnableFileBasedCommunication";

        /// <summary>
        /// name of the modifier that decides whether to enable socket-based communication.
        /// </summary>
        internal const string ModifierNameEnableSocketCommunication = "EnableSocketCommunication";

        /// <summary>
        /// name of the modifier that decides whether to enable error reporting, aka ED_DEBUG.
        /// </summary>
        internal const string ModifierNameEnableErrorReporting = "EnableErrorReporting";

        /// <summary>
        /// name of the modifier that decides whether to enable warning reporting, warning messages which are not a loss of accuracy.
        /// </summary>
        internal const string ModifierNameEnableWarningReporting = "EnableWarningReporting";

        /// <summary>
        /// name of the modifier that decides whether to enable *info* reporting.
        /// </summary>
        internal const string ModifierNameEnableInfoReporting = "EnableInfoReporting";

        /// <summary>
        /// name of the modifier that decides whether to enable the appending of failure conditions to the solver error list file.
        /// </summary>
        internal const string ModifierNameEnableFailureCauseReporting = "EnableFailureCauseReporting";

        /// <summary>
        /// name of the modifier that decides whether to enable to exiting of a timed-out solve.
        /// </summary>
        internal const string ModifierNameEnableAbortOnTimeout = "EnableAbortOnTimeout";

        /// <summary>
        /// name of the modifier that decides whether to enable writing of the solver exit code file on failure, instead of at the end of all solver execution.
        /// </summary>
        internal const string ModifierNameEnableWriteSolverExitCodeFileOnFailure = "EnableWriteSolverExitCodeFileOnFailure";

        /// <summary>
        /// name of the modifier that decides whether expert options should be written to the command line.
        /// </summary>
        internal const string ModifierNameEnableAdvanced = "EnableAdvanced";

        /// <summary>
        /// name of the modifier that decides whether a custom solver is used.
        /// </summary>
        internal const string ModifierNameEnableCustomSolver = "EnableCustomSolver";

        /// <summary>
        /// Only ever written as "False", by WriteDoNotRunSolver.
        /// </summary>
        internal const string ModifierNameRunSolver = "RunSolver";

        internal const string ModifierNameEnableMockOutput = "EnableMockOutput";

        internal const string ModifierNameModifyMockOutputLocation = "ModifyMockOutputLocation";

        /// <summary>
        /// Name of the modifier used for redirecting solver stdout to a file
        /// </summary>
        internal const string ModifierNameEnableSolverStdoutRedirection = "EnableSolverStdoutRedirection";

        /// <summary>
        /// Name of the modifier used for redirecting solver stdin to a file
        /// </summary>
        internal const string ModifierNameEnableSolverStdinRedirection = "EnableSolverStdinRedirection";

        /// <summary>
        /// Name of the modifier used for capturing solver stdout
        /// </summary>
        internal const string ModifierNameCaptureSolverStdout = "CaptureSolverStdout";

        /// <summary>
        /// Name of the modifier used for capturing solver stderr
        /// 
        /// NOTE: Both stdout and stderr share the same solver log output by default,
        /// so even if only this modifier is specified, stdout will be printed along with stderr.
        /// </summary>
        internal const string ModifierNameCaptureSolverStderr = "CaptureSolverStderr";

        /// <summary>
        /// Unlike the application and argument bootstrapping names, no writer method here emits
        /// this modifier.
        /// </summary>
        internal const string ModifierNameEnableRsmBootstrapping = "EnableRsmBootstrapping";

        /// <summary>
        /// Name of the modifier that determines whether solver bootstrapping is enabled or not.
        /// </summary>
        internal const string ModifierNameEnableBootstrapping = "EnableBootstrapping";

        /// <summary>
        /// Name of the modifier that determines whether solver application bootstrapping is enabled or not.
        /// </summary>
        internal const string ModifierNameEnableApplicationBootstrapping = "EnableApplicationBootstrapping";

        /// <summary>
        /// Name of the modifier that determines whether solver argument bootstrapping is enabled or not.
        /// </summary>
        internal const string ModifierNameEnableArgumentBootstrapping = "EnableArgumentBootstrapping";

        /// <summary>
        /// "On" is also the value written for AdHocDistributed and SharedMemoryParallel, not only
        /// for Distributed.
        /// </summary>
        internal const string ModifierValueDistrubtedOn = "On";

        internal const string ModifierValueDistrubtedOff = "Off";

        /// <summary>
        /// Expected values for BatchQueueType; WriteBatchQueueType passes any string through
        /// unchecked.
        /// </summary>
        internal const string ModifierValueBatchQueueTypeLsf = "LSF";
        internal const string ModifierValueBatchQueueTypePbs = "PBS";
        internal const string ModifierValueBatchQueueTypeSge = "SGE";
        internal const string ModifierValueBatchQueueTypeMscc = "MSCC";
        internal const string ModifierValueBatchQueueTypeAdhoc = "ADHOC";

        internal const string ModifierValueOperationModeNormal = "Normal";

        internal const string ModifierValueOperationModeDebug = "Debug";

        internal const string ModifierValueRunModeManual = "Manual";

        /// <summary>
        /// Boolean modifier values are written as these exact strings, not as bool.ToString output
        /// of the runtime.
        /// </summary>
        internal const string ModifierValueTrue = "True";

        internal const string ModifierValueFalse = "False";

        #endregion Internal Constants

        #region Private Constants

        /// <summary>
        /// The private names are reachable only through the dedicated writer methods, and most are
        /// reserved from construction, so callers can set them through those methods alone.
        /// </summary>
        private const string InputDataNameApplication = "Application";

        private const string InputDataNameArguments = "Arguments";

        private const string InputDataNameCommandLine = "CommandLine";

        private const string InputDataNameMachineList = "MachineList";

        private const string InputDataNameEnvironment = "Environment";

        /// <summary>
        /// Fixed value written for SolverInfoDumpFileName, never taken from a caller.
        /// </summary>
        private const string InputDataValueSolverInfoDumpFileName = "SolverInfo";

        private const string ModifierNameSolverTag = "SolverTag";

        #endregion Private Constants

        #region Private fields

        /// <summary>
        /// Names that have been written through a reserved path, seeded with the static reserved
        /// sets. Ordinary writes of any of these names throw ReservedInputOrModifierException.
        /// </summary>
        private readonly List<string> addedReservedInputDatas;
        private readonly List<string> addedReservedModifiers;
        /// <summary>
        /// Names accepted through the ordinary path. They are recorded even while held as pending,
        /// so a duplicate is caught before anything is flushed.
        /// </summary>
        private readonly List<string> addedInputDatas;
        private readonly List<string> addedModifiers;
        /// <summary>
        /// Pending entries keep insertion order within each list. On flush, all modifiers are
        /// written first, then single-valued, list and pair-list input data, in that order,
        /// regardless of how the calls were interleaved.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> pendingModifiers = new List<KeyValuePair<string, string>>();
        private readonly List<KeyValuePair<string, string>> pendingInputDatas = new List<KeyValuePair<string, string>>();
        private bool disablePendingWrites;
        /// <summary>
        /// Created on first use and set back to null after a flush; null means nothing of this
        /// shape is pending.
        /// </summary>
        private List<KeyValuePair<string, IEnumerable<string>>> pendingInputDatasListValues;
        private List<KeyValuePair<string, IEnumerable<KeyValuePair<string, string>>>> pendingInputDatasListPairValues;

        #endregion Private fields

        #region Constructor

        /// <summary>
        /// The workingDirectory will be created if it does not already exist.
        /// 
        /// By default, all input data or modifiers are written out to the actual sec file onDispose.
        /// If that is not desired, set the DisablePendingWrites property.
        /// </summary>
        /// <param name="workingDirectory">working directory</param>
        public StandardsEnforcedSecInputWriter(string workingDirectory)
            : this(workingDirectory, null)
        {
        }

        // The ability to specify a different output stream and restrict users from its use
        // is intended for testing purposes only. Actual output will always be secXXX.txt in addins. 
        // This produces a non-public method for the sole purpose of using it in a friend assembly for testing
        internal StandardsEnforcedSecInputWriter(string workingDirectory, Stream customWriteDestination)
            : base(workingDirectory, customWriteDestination)
        {
            // The reserved caches are copied from the static sets per instance, so names reserved
            // later by one writer do not leak into other writers.
            addedModifiers = new List<string>();
            addedInputDatas = new List<string>();
            // Copying into a List also runs the iterator once, instead of walking it again on
            // every Contains call.
            addedReservedInputDatas = new List<string>(GetStaticReservedInputDatas);
            addedReservedModifiers = new List<string>(GetStaticReservedModifiers);
        }

        #endregion Constructor

        #region Internal Properties

        /// <summary>
        /// By default, all writes are cached and are written out on Dispose. Settings DisablePendingWrites to true
        /// causes the writes to be performed immediately.
        /// 
        /// NOTE: This is useful for testing specific scenarios.
        /// </summary>
        internal bool DisablePendingWrites
        {
            get { return disablePendingWrites; }
            set { disablePendingWrites = value; }
        }

        #endregion Internal Properties

        #region Private Properties

        /// <summary>
        /// Reserved from the start: an ordinary write of these names fails even if the reserved
        /// write has not happened yet.
        /// </summary>
        private static IEnumerable<string> GetStaticReservedInputDatas
        {
            get
            {
                yield return InputDataNameApplication;
                yield return InputDataNameArguments;
                yield return InputDataNameCommandLine;
                yield return InputDataNameEnvironment;
                yield return InputDataNameMachineList;
                yield return InputDataNameProductVersion;
                yield return InputDataNameNumberOfProcesses;
            }
        }

        private static IEnumerable<string> GetStaticReservedModifiers
        {
            get
            {
                yield return ModifierNameDistributed;
                yield return ModifierNameBatchQueueType;
                yield return ModifierNameSolverTag;
            }
        }

        #endregion Private Properties

        #region Public Overrides

        public override void WriteEntry(string entryType, string name, string value)
        {
            // Matches the entry type by exact, case-sensitive comparison; any other type,
            // including a differently cased one, bypasses every check here and goes straight to
            // the base writer.
            if (entryType == "InputData")
            {
                WriteInputData(name, value);
            }
            else if (entryType == "Modifier")
            {
                WriteModifier(name, value);
            }
            else
            {
                base.WriteEntry(entryType, name, value);
            }
        }

        /// <summary>
        /// There is no list-valued override for modifiers, so a list-valued "Modifier" entry is
        /// passed to the base writer unchecked.
        /// </summary>
        public override void WriteEntry(string entryType, string name, IEnumerable<string> valueList)
        {
            if (entryType == "InputData")
            {
                WriteInputData(name, valueList);
            }
            else
            {
                base.WriteEntry(entryType, name, valueList);
            }
        }

        public override void WriteEntry(string entryType, string name, IEnumerable<KeyValuePair<string, string>> keyValuePairList)
        {
            if (entryType == "InputData")
            {
                WriteInputData(name, keyValuePairList);
            }
            else
            {
                base.WriteEntry(entryType, name, keyValuePairList);
            }
        }

        public override void WriteInputData(string name, string value)
        {
            // The public path never skips, so a repeated name throws
            // DuplicateInputOrModifierException instead of being ignored.
            WriteInputData(name, value, false);
        }

        public override void WriteInputData(string name, IEnumerable<string> valueList)
        {
            WriteInputData(name, valueList, false);
        }

        /// <summary>
        /// InputDatas cannot have multiple keys with the same name. That is, we should never wind up with entries like this:
        /// $begin 'InputData'
        /// 'SomeName'	'SomeValue'
        /// 'SomeName' 'SomeOtherValue'
        /// $end 'InputData'
        /// </summary>
        public override void WriteInputData(string name, IEnumerable<KeyValuePair<string, string>> keyValuePairList)
        {
            WriteInputData(name, keyValuePairList, false);
        }

        public override void WriteModifier(string name, string value)
        {
            WriteModifier(name, value, false);
        }

        /// <summary>
        /// Writes the solver tag as a reserved modifier.
        /// </summary>
        public void WriteSolverTag(string solverTag)
        {
            // SolverTag is reserved from construction, so this is the only way to write it.
            WriteReservedModifier(ModifierNameSolverTag, solverTag);
        }

        #endregion Public Overrides

        #region Internal Methods

        public void WriteUsingLocalScratch()
        {
            WriteModifier(ModifierNameUsingLocalScratch, ModifierValueTrue);
        }

        public void WriteNotUsingLocalScratch()
        {
            WriteModifier(ModifierNameUsingLocalScratch, ModifierValueFalse);
        }

        public void WriteEnableSolverStdoutRedirection()
        {
            WriteModifier(ModifierNameEnableSolverStdoutRedirection, ModifierValueTrue);
        }

        public void WriteEnableSolverStdinRedirection()
        {
            WriteModifier(ModifierNameEnableSolverStdinRedirection, ModifierValueTrue);
        }

        public void WriteSolverStdoutRedirectFile(string fileName)
        {
            WriteInputData(InputDataNameRedirectStdoutToFile, fileName);
        }

        public void WriteSolverStdinReadFile(string fileName)
        {
            WriteInputData(InputDataNameReadStdinFromFile, fileName);
        }

        /// <summary>
        /// Reserved writes go straight to the base writer and are never deferred, so they land
        /// before every pending entry. They are not duplicate-checked, so calling one twice writes
        /// the name twice.
        /// </summary>
        internal void WriteReservedInputData(string name, string value)
        {
            // Records the name before writing, so that later and still-pending ordinary writes of
            // it are rejected.
            UpdateAddedReservedInputDataCache(name);
            base.WriteInputData(name, value);
        }

        internal void WriteReservedInputData(string name, IEnumerable<string> valueList)
        {
            UpdateAddedReservedInputDataCache(name);
            base.WriteInputData(name, valueList);
        }

        internal void WriteReservedInputData(string name, IEnumerable<KeyValuePair<string, string>> keyValuePairList)
        {
            UpdateAddedReservedInputDataCache(name);
            base.WriteInputData(name, keyValuePairList);
        }

        internal void WriteReservedModifier(string name, string value)
        {
            UpdateAddedReservedModifierCache(name);
            base.WriteModifier(name, value);
        }

        /// <summary>
        /// With skipIfDefined, a name already written through the ordinary path is ignored and the
        /// first value wins; without it, a repeat throws. Reserved names are checked separately
        /// when the entry is queued.
        /// </summary>
        internal void WriteInputData(string name, string value, bool skipIfDefined)
        {
            if (ShouldSkipWrite(name, skipIfDefined, addedInputDatas))
            {
                return;
            }

            PendingWriteInputData(name, value);
        }

        internal void WriteInputData(string name, IEnumerable<string> valueList, bool skipIfDefined)
        {
            if (ShouldSkipWrite(name, skipIfDefined, addedInputDatas))
            {
                return;
            }

            PendingWriteInputData(name, valueList);
        }

        internal void WriteInputData(string name, IEnumerable<KeyValuePair<string, string>> keyValuePairList, bool skipIfDefined)
        {
            if (ShouldSkipWrite(name, skipIfDefined, addedInputDatas))
            {
                return;
            }

            PendingWriteInputData(name, keyValuePairList);
        }

        internal void WriteModifier(string name, string value, bool skipIfDefined)
        {
            if (ShouldSkipWrite(name, skipIfDefined, addedModifiers))
            {
                return;
            }

            PendingWriteModifier(name, value);
        }

        internal void WriteLicenseStatsId(string id)
        {
            WriteInputData(InputDataNameLicenseStats, id);
        }

        internal void WriteCommandLine(string commandLine)
        {
            WriteReservedInputData(InputDataNameCommandLine, commandLine);
        }

        internal void WriteApplication(string application)
        {
            WriteReservedInputData(InputDataNameApplication, application);
        }

        internal void WriteArguments(string arguments)
        {
            WriteReservedInputData(InputDataNameArguments, arguments);
        }

        internal void WriteProductVersion(string version)
        {
            WriteReservedInputData(InputDataNameProductVersion, version);
        }

        internal void WriteProductVersion()
        {
            WriteProductVersion(ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString);
        }
        
        /// <summary>
        /// Writes the machine list.
        /// </summary>
        /// <param name="machineProcessPairList">
        /// The machine process pair. The key corresponds to the machine and the value corresponds
        /// to the number of processes to use for that particular machine.
        /// </param>
        internal void WriteMachineList(IEnumerable<KeyValuePair<string, string>> machineProcessPairList)
        {
            WriteReservedInputData(InputDataNameMachineList, machineProcessPairList);
        }

        /// <summary>
        /// Writes the machine list.
        /// </summary>
        /// <param name="machines">Representation of the machine list.</param>
        /// <param name="uniformProcesses">
        /// The number of processes that are to be assigned to each machine. This assumes that each machine has the same number of
        /// processes.
        /// </param>
        internal void WriteMachineList(IEnumerable<string> machines, int uniformProcesses)
        {
            var machineProcessPairList = new List<KeyValuePair<string, string>>();

            foreach (var machine in machines)
            {
                // Invariant culture keeps the counts as plain digits whatever the locale, e.g. two
                // machines with 4 processes each give ("a","4"), ("b","4").
                machineProcessPairList.Add(new KeyValuePair<string, string>(machine, uniformProcesses.ToString(CultureInfo.InvariantCulture)));
            }

            WriteMachineList(machineProcessPairList);
        }

        internal void WriteMachineList(IEnumerable<string> machines, IEnumerable<int> processes)
        {
            // Both sequences are copied so they are enumerated only once and can be counted and
            // indexed.
            var machineList = new List<string>(machines);
            var processList = new List<int>(processes);

            // Pairing is by position, e.g. machines {a,b} and processes {8,4} give a:8 and b:4.
            // Unequal lengths throw instead of truncating.
            if (machineList.Count != processList.Count)
            {
                throw new System.InvalidOperationException("machines and processes should be parallel arrays.  However, their count was not equal");
            }

            var machineProcessPairList = new List<KeyValuePair<string, string>>();

            for (int i = 0 ; i < machineList.Count ; i++)
            {
                machineProcessPairList.Add(new KeyValuePair<string, string>(machineList[i], processList[i].ToString(CultureInfo.InvariantCulture)));
            }

            WriteMachineList(machineProcessPairList);
        }

        internal void WriteNumberOfProcesses(int numberOfProcesses)
        {
            WriteReservedInputData(InputDataNameNumberOfProcesses, numberOfProcesses.ToString(CultureInfo.InvariantCulture));
        }

        internal void WriteExternalFileMap(Dictionary<string, string> externalFileMap)
        {
            // ToList snapshots the dictionary at call time, so later changes to it are not
            // written.
            WriteReservedInputData(InputDataNameExternalFileMap, externalFileMap.ToList());
        }

        internal void WriteAbortTime(string timeToAbort)
        {
            WriteReservedInputData(InputDataNameAbortTime, timeToAbort);
        }

        internal void WriteCustomApplication(string application)
        {
            // Skip-if-defined, so an expert-property or earlier value of CustomApplication takes
            // precedence over this call.
            WriteInputData(InputDataNameCustomApplication, application, true);
        }

        internal void WriteCustomArguments(string arguments)
        {
            WriteInputData(InputDataNameCustomArguments, arguments, true);
        }

        internal void WriteBackupApplication()
        {
            // Writes an empty value; because it uses the ordinary path, any later write of
            // BackupApplication throws as a duplicate.
            WriteInputData(InputDataNameBackupApplication, string.Empty);
        }

        internal void WriteBackupArguments()
        {
            WriteInputData(InputDataNameBackupArguments, string.Empty);
        }

        internal void WriteClusterSharedDirectory(string clusterSharedDirectory)
        {
            WriteInputData(InputDataNameClusterSharedDirectory, clusterSharedDirectory);
        }

        internal void WriteClusterLocalScratchDirectory(string localScratchDirectory)
        {
            WriteInputData(InputDataNameClusterLocalScratchDirectory, localScratchDirectory);
        }

        internal void WriteSolverInfoDumpFileName()
        {
            WriteInputData(InputDataNameSolverInfoDumpFileName, InputDataValueSolverInfoDumpFileName);
        }

        internal void WriteClusterLocalScratchWindowsPartialUnc(string windowsPartialUncForLocalScratch)
        {
            WriteInputData(InputDataNameClusterLocalScratchWindowsPartialUnc, windowsPartialUncForLocalScratch);
        }

        internal void WriteDebuggingRsmTemporaryDirectory(string rsmTemporaryDirectory)
        {
            WriteInputData(InputDataNameDebuggingRsmTemporaryDirectory, rsmTemporaryDirectory);
        }

        internal void WriteSystemName(string systemName)
        {
            WriteInputData(InputDataNameSystemName, systemName);
        }

        internal void WriteDesignPointNumber(string designPointNumber)
        {
            WriteInputData(InputDataNameDesignPointNumber, designPointNumber);
        }

        internal void WriteMockOutputLocation(string mockOutputLocation)
        {
            WriteInputData(InputDataNameMockOutputLocation, mockOutputLocation);
        }

        internal void WriteSelectivePluginList(IEnumerable<string> pluginList)
        {
            // Not in the static reserved set; calling this makes SelectivePluginList reserved from
            // here on and rejects any pending ordinary entry of that name when it is flushed.
            WriteReservedInputData(InputDataNameSelectivePluginList, pluginList);
        }

        internal void WriteOperationMode(string operationMode)
        {
            WriteReservedModifier(ModifierNameOperationMode, operationMode);
        }

        internal void WriteDistributedOn()
        {
            WriteReservedModifier(ModifierNameDistributed, ModifierValueDistrubtedOn);
        }

        internal void WriteAdHocDistributedOn()
        {
            WriteReservedModifier(ModifierNameAdHocDistributed, ModifierValueDistrubtedOn);
        }

        internal void WriteSharedMemoryParallelOn()
        {
            WriteReservedModifier(ModifierNameSharedMemoryParallel, ModifierValueDistrubtedOn);
        }

        internal void WriteExecutionMode(string executionMode)
        {
            WriteReservedModifier(ModifierNameExecutionMode, executionMode);
        }

        internal void WriteIsRunningUnderFwUpdateViaRsm()
        {
            WriteReservedModifier(ModifierNameIsRunningUnderFwUpdateViaRsm, ModifierValueTrue);
        }

        internal void WriteBatchQueueType(string batchQueueType)
        {
            WriteReservedModifier(ModifierNameBatchQueueType, batchQueueType);
        }

        internal void WriteRunningOnCluster()
        {
            WriteReservedModifier(ModifierNameRunningOnCluster, ModifierValueTrue);
        }

        internal void WriteEnableValidation()
        {
            // Skip-if-defined lets a value set earlier, for example from expert properties, take
            // precedence over this default.
            WriteModifier(ModifierNameEnableValidation, ModifierValueTrue, true);
        }

        internal void WriteEnableErrorReporting()
        {
            WriteModifier(ModifierNameEnableErrorReporting, ModifierValueTrue, true);
        }

        internal void WriteEnableWarningReporting()
        {
            WriteModifier(ModifierNameEnableWarningReporting, ModifierValueTrue, true);
        }

        internal void WriteEnableInfoReporting()
        {
            WriteModifier(ModifierNameEnableInfoReporting, ModifierValueTrue, true);
        }

        internal void WriteEnableFileBasedCommunication()
        {
            this.WriteModifier(ModifierNameEnableFileBasedCommunication, ModifierValueTrue, true);
        }

        internal void WriteEnableSocketCommunication()
        {
            this.WriteModifier(ModifierNameEnableSocketCommunication, ModifierValueTrue, true);
        }

        internal void WriteEnableCommunication()
        {
            this.WriteModifier(ModifierNameEnableCommunication, ModifierValueTrue, true);
        }

        internal void WriteEnableFailureCauseReporting()
        {
            WriteModifier(ModifierNameEnableFailureCauseReporting, ModifierValueTrue, true);
        }

        internal void WriteEnableTesting()
        {
            this.WriteModifier(ModifierNameEnableTesting, ModifierValueTrue, true);
        }

        internal void WriteEnableAbortOnTimeout()
        {
            WriteModifier(ModifierNameEnableAbortOnTimeout, ModifierValueTrue, true);
        }

        internal void WriteOverrideRsmMachineList()
        {
            // Not skip-if-defined, so calling this twice, or after the same name has been set
            // elsewhere, throws.
            WriteModifier(ModifierNameOverrideRsmMachineList, ModifierValueTrue);
        }

        internal void WriteDoNotRunSolver()
        {
            WriteModifier(ModifierNameRunSolver, ModifierValueFalse);
        }

        internal void WriteEnableMockOutput()
        {
            WriteModifier(ModifierNameEnableMockOutput, ModifierValueTrue);
        }

        internal void WriteModifyMockOutputLocation()
        {
            WriteModifier(ModifierNameModifyMockOutputLocation, ModifierValueTrue);
        }

        internal void WriteRunModeManual()
        {
            this.WriteModifier(ModifierNameRunMode, ModifierValueRunModeManual, true);
        }

        internal void WriteEnableAdvanced()
        {
            WriteModifier(ModifierNameEnableAdvanced, ModifierValueTrue, true);
        }

        internal void WriteEnableCustomSolver()
        {
            WriteModifier(ModifierNameEnableCustomSolver, ModifierValueTrue, true);
        }

        /// <summary>
        /// Lets an earlier UsingLocalScratch value stand; the plain WriteUsingLocalScratch would
        /// throw in that case.
        /// </summary>
        internal void WriteUsingLocalScratchWithSkipIfDefined()
        {
            WriteModifier(ModifierNameUsingLocalScratch, ModifierValueTrue, true);
        }

        internal void WriteNotUsingLocalScratchWithSkipIfDefined()
        {
            WriteModifier(ModifierNameUsingLocalScratch, ModifierValueFalse, true);
        }

        internal void WriteUseSshToCreateLocalScratch()
        {
            WriteModifier(ModifierNameUseSshToCreateLocalScratch, ModifierValueTrue, true);
        }

        internal void WriteUseRshToCreateLocalScratch()
        {
            WriteModifier(ModifierNameUseSshToCreateLocalScratch, ModifierValueFalse, true);
        }

        internal void WriteEnableWriteSolverExitCodeFileOnFailure()
        {
            // Reserved, so after this call an ordinary write of the same name is rejected.
            this.WriteReservedModifier(ModifierNameEnableWriteSolverExitCodeFileOnFailure, ModifierValueTrue);
        }

        internal void WriteEnableApplicationBootstrapping()
        {
            WriteReservedModifier(ModifierNameEnableApplicationBootstrapping, ModifierValueTrue);
        }

        internal void WriteEnableArgumentBootstrapping()
        {
            WriteReservedModifier(ModifierNameEnableArgumentBootstrapping, ModifierValueTrue);
        }

        internal void WriteRsmComputeServerMachineName(string computeServerMachineName)
        {
            WriteModifier(ModifierNameRsmComputeServerMachineName, computeServerMachineName);
        }

        internal void WriteRsmQueueName(string queueName)
        {
            WriteModifier(ModifierNameRsmQueueName, queueName);
        }

        /// <summary>
        /// This sec file change instructs Fluent to open the log file for writing, where stdout was redirected to before
        /// 
        /// NOTE: This modifer only works for Fluent solves.  Without it, the addin would not be able to capture the stdout.
        /// </summary>
        internal void WriteEnableCaptureSolverStdout()
        {
            WriteModifier(ModifierNameCaptureSolverStdout, ModifierValueTrue);
        }

        internal void WriteEnableCaptureSolverStderr()
        {
            WriteModifier(ModifierNameCaptureSolverStderr, ModifierValueTrue);
        }

        internal void WriteExpertProperties(ExpertProperties expertProperties)
        {
            // Validation happens before anything is written, so illegal characters leave the
            // writer unchanged.
            expertProperties.CheckForIllegalChars();

            bool anyDefined = false;

            var inputs = expertProperties.ExtractInputs();

            // Expert inputs and modifiers use the ordinary path. A reserved or repeated name
            // throws partway through, leaving the entries already queued in place.
            foreach (var input in inputs)
            {
                anyDefined = true;
                WriteInputData(input.Key, input.Value);
            }

            var modifiers = expertProperties.ExtractModifiers();

            foreach (var modifier in modifiers)
            {
                anyDefined = true;
                WriteModifier(modifier.Key, modifier.Value);
            }

            // The marker modifier is written only when at least one input or modifier was
            // extracted.
            if (anyDefined)
            {
                WriteModifier(ModifierNameExpertPropertiesDefined, ModifierValueTrue);
            }
        }

        /// <summary>
        /// Writes out all pending input data and modifiers at once and clears the pending lists.
        /// This is useful in some situations (like testing), where the pending writes should happen
        /// explicitly. DisablePendingWrites is not changed by this call.
        /// </summary>
        internal void FlushPendingWrites()
        {
            // Reserved names are checked again here because a name may have become reserved after
            // it was queued. A throw leaves every pending list uncleared, and some entries may
            // already be written by then.
            foreach (var mod in this.pendingModifiers)
            {
                VerifyModifierNameIsNotReserved(mod.Key);
                base.WriteModifier(mod.Key, mod.Value);
            }

            foreach (var inp in this.pendingInputDatas)
            {
                VerifyInputDataNameIsNotReserved(inp.Key);
                base.WriteInputData(inp.Key, inp.Value);
            }

            if (this.pendingInputDatasListValues != null)
            {
                foreach (var inp in this.pendingInputDatasListValues)
                {
                    VerifyInputDataNameIsNotReserved(inp.Key);
                    base.WriteInputData(inp.Key, inp.Value);
                }
            }

            if (this.pendingInputDatasListPairValues != null)
            {
                foreach (var inp in this.pendingInputDatasListPairValues)
                {
                    VerifyInputDataNameIsNotReserved(inp.Key);
                    base.WriteInputData(inp.Key, inp.Value);
                }
            }

            // Clearing after the loops lets a later flush write only what was queued after this
            // one; the added-name lists are kept, so flushed names still count as defined.
            pendingModifiers.Clear();
            pendingInputDatas.Clear();
            pendingInputDatasListValues = null;
            pendingInputDatasListPairValues = null;
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Returns true to skip, false to go ahead, and throws when the name exists and skipping
        /// was not asked for.
        /// </summary>
        private static bool ShouldSkipWrite(string name, bool skipIfExists, List<string> alreadDefinedList)
        {
            bool alreadyDefined = alreadDefinedList.Contains(name);

            if (alreadyDefined && skipIfExists)
            {
                return true;
            }

            if (!alreadyDefined)
            {
                return false;
            }

            // if we get here, then alreayd defined and not supposed to skip
            throw new DuplicateInputOrModifierException(name, "The input or modifier is already defined : " + name);
        }

        /// <summary>
        /// Writes an input data to the pending inputs list. These will get written when the input
        /// writer is disposed.
        /// </summary>
        private void PendingWriteInputData(string name, string value)
        {
            // Checked before queuing so a reserved name fails at the call site; the check is
            // repeated at flush.
            this.VerifyInputDataNameIsNotReserved(name);

            if (this.disablePendingWrites)
            {
                base.WriteInputData(name, value);
            }
            else
            {
                pendingInputDatas.Add(new KeyValuePair<string, string>(name, value));
            }

            // The name is recorded only after the reserved check passes, so a rejected name can be
            // retried under another name.
            this.addedInputDatas.Add(name);
        }

        /// <summary>
        /// Writes an input data to the pending inputs list. These will get written when the input
        /// writer is disposed.
        /// </summary>
        private void PendingWriteInputData(string name, IEnumerable<string> valueList)
        {
            this.VerifyInputDataNameIsNotReserved(name);

            if (this.disablePendingWrites)
            {
                base.WriteInputData(name, valueList);
            }
            else
            {
                // The list is created lazily, and FlushPendingWrites treats null as empty.
                if (this.pendingInputDatasListValues == null)
                {
                    this.pendingInputDatasListValues = new List<KeyValuePair<string, IEnumerable<string>>>();
                }

                this.pendingInputDatasListValues.Add(new KeyValuePair<string, IEnumerable<string>>(name, valueList));
            }

            this.addedInputDatas.Add(name);
        }

        /// <summary>
        /// Writes an input data to the pending inputs list. These will get written when the input
        /// writer is disposed.
        /// </summary>
        private void PendingWriteInputData(string name, IEnumerable<KeyValuePair<string, string>> keyValuePairList)
        {
            this.VerifyInputDataNameIsNotReserved(name);

            if (this.disablePendingWrites)
            {
                base.WriteInputData(name, keyValuePairList);
            }
            else
            {
                if (this.pendingInputDatasListPairValues == null)
                {
                    this.pendingInputDatasListPairValues = new List<KeyValuePair<string, IEnumerable<KeyValuePair<string, string>>>>();
                }

                this.pendingInputDatasListPairValues.Add(new KeyValuePair<string, IEnumerable<KeyValuePair<string, string>>>(name, keyValuePairList));
            }

            this.addedInputDatas.Add(name);
        }

        private void PendingWriteModifier(string name, string value)
        {
            this.VerifyModifierNameIsNotReserved(name);

            if (this.disablePendingWrites)
            {
                base.WriteModifier(name, value);
            }
            else
            {
                pendingModifiers.Add(new KeyValuePair<string, string>(name, value));
            }

            this.addedModifiers.Add(name);
        }

        /// <summary>
        /// Contains keeps the cache free of duplicates when a reserved entry is written more than
        /// once.
        /// </summary>
        private void UpdateAddedReservedInputDataCache(string newlyAddedReservedInputData)
        {
            if (!this.addedReservedInputDatas.Contains(newlyAddedReservedInputData))
            {
                this.addedReservedInputDatas.Add(newlyAddedReservedInputData);
            }
        }

        private void UpdateAddedReservedModifierCache(string newlyAddedReservedModifier)
        {
            if (!this.addedReservedModifiers.Contains(newlyAddedReservedModifier))
            {
                this.addedReservedModifiers.Add(newlyAddedReservedModifier);
            }
        }

        /// <summary>
        /// Comparison uses List.Contains with ordinal string equality, so names differing only in
        /// case are not treated as reserved.
        /// </summary>
        private void VerifyInputDataNameIsNotReserved(string name)
        {
            if (this.addedReservedInputDatas.Contains(name))
            {
                throw new ReservedInputOrModifierException(name, "The input " + name + " is reserved for internal use and must be renamed.");
            }
        }

        private void VerifyModifierNameIsNotReserved(string name)
        {
            if (this.addedReservedModifiers.Contains(name))
            {
                throw new ReservedInputOrModifierException(name, "The modifier " + name + " is reserved for internal use and must be renamed.");
            }
        }

        #endregion Private Methods
    }
}
