using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Addins.Infrastructure.Solving.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Sec
{
    /// <summary>
    /// Writes entries into a sec.in file, ensuring that the standards for those entries are followed.
    /// </summary>
    public class AddinSecInputWriter
    {
        /// <summary>
        /// Every public and internal member forwards unchanged to this writer, so the entry formats
        /// and standards checks all live there, not in this class.
        /// </summary>
        private readonly StandardsEnforcedSecInputWriter wrappedWriter;

        #region Public Constructors

        /// <summary>
        /// Opens a file writer for the sec.in file specified in the working directory.
        /// </summary>
        /// <param name="workingDirectory">Directory where the sec.in file exists.</param>
        public AddinSecInputWriter(string workingDirectory)
        {
            // The target sec.in file comes from the working directory passed here.
            wrappedWriter = new StandardsEnforcedSecInputWriter(workingDirectory);
        }

        /// <summary>
        /// Overload that gives the wrapped writer a caller-supplied stream together with the
        /// working directory, instead of only the directory.
        /// </summary>
        public AddinSecInputWriter(string workingDirectory, Stream customWriteDestination)
        {
            wrappedWriter = new StandardsEnforcedSecInputWriter(workingDirectory, customWriteDestination);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Whether pending writes are to be disregarded.
        /// </summary>
        public bool DisablePendingWrites 
        {
            get
            {
                // Holds no state of its own; the flag is read from and written to the wrapped
                // writer, so both always agree.
                return wrappedWriter.DisablePendingWrites;
            }
            set
            {
                wrappedWriter.DisablePendingWrites = value;
            }
        }

        /// <summary>
        /// Returns the wrapped writer's delegate as it is at the moment of reading; a caller that
        /// keeps it will not see a later replacement.
        /// </summary>
        public Action<string> WriteArguments { get { return wrappedWriter.WriteArguments; } }

        #endregion

        #region Public Methods

        #region Input Data

        /// <summary>
        /// Write a line of input data with the specified header and a list of values.
        /// Each value will be its own input line entry, across consecutive lines.
        /// If the value list is null or empty, a non-mandatory input line entry will be written.
        /// Each value in the value list will be trimmed of any extra whitespace and empty strings will be ignored.
        /// </summary>
        /// <param name="name">Name of the input data entry.</param>
        /// <param name="valueList">List of values to be written.</param>
        public virtual void WriteInputData(string name, IEnumerable<string> valueList)
        {
            // The members are virtual so a subclass can replace any single entry while the rest
            // still reach the wrapped writer.
            wrappedWriter.WriteInputData(name, valueList);
        }

        /// <summary>
        /// Write a line of input data with the specified header and a list of 
        /// key-values pairs for the subsequent line entries.
        /// Each value will be its own input line entry, across consecutive lines.
        /// If the value list is null or empty, a non-mandatory input line entry will be written.
        /// Each value in the value list will be trimmed of any extra whitespace and empty strings will be ignored.
        /// </summary>
        /// <param name="name">Name of the input data entry.</param>
        /// <param name="keyValuePairList">List of values to be written.</param>
        public virtual void WriteInputData(string name, IEnumerable<KeyValuePair<string, string>> keyValuePairList)
        {
            wrappedWriter.WriteInputData(name, keyValuePairList);
        }

        /// <summary>
        /// Write a line of input data for a single value.
        /// </summary>
        /// <param name="name">Name of the input data entry.</param>
        /// <param name="value">Value to be set into the input data.</param>
        public virtual void WriteInputData(string name, string value)
        {
            wrappedWriter.WriteInputData(name, value);
        }

        /// <summary>
        /// Write a solver modifier as an input data entry.
        /// </summary>
        /// <param name="name">Modifier name.</param>
        /// <param name="value">Modifier value to be set.</param>
        public virtual void WriteModifier(string name, string value)
        {
            wrappedWriter.WriteModifier(name, value);
        }

        #endregion

        #region Entry

        /// <summary>
        /// Write an entry with the specified entry type and a list of values.
        /// </summary>
        /// <param name="entryType">Type of the entry.</param>
        /// <param name="name">Name of the entry.</param>
        /// <param name="valueList">List of values to be written.</param>
        public virtual void WriteEntry(string entryType, string name, IEnumerable<string> valueList)
        {
            wrappedWriter.WriteEntry(entryType, name, valueList);
        }

        /// <summary>
        /// Write an entry with the specified type for a single value.
        /// </summary>
        /// <param name="entryType">Type of the entry.</param>
        /// <param name="name">Name of the entry.</param>
        /// <param name="value">Value to be set in the entry.</param>
        public virtual void WriteEntry(string entryType, string name, string value)
        {
            wrappedWriter.WriteEntry(entryType, name, value);
        }

        /// <summary>
        /// Write an entry with the specified entry type and a list of key-value pairs for the subsequent line entries.
        /// </summary>
        /// <param name="entryType">Type of the entry.</param>
        /// <param name="name">Name of the entry.</param>
        /// <param name="keyValuePairList">List of values to be written.</param>
        public virtual void WriteEntry(string entryType, string name, IEnumerable<KeyValuePair<string, string>> keyValuePairList)
        {
            wrappedWriter.WriteEntry(entryType, name, keyValuePairList);
        }

        #endregion

        #region Common Entries

        /// <summary>
        /// Write the plugin list as an entry in the format that the SEC expects.
        /// That format is 'PluginList = "func1; func2; func3"'.
        /// </summary>
        /// <param name="plugins">List of plugins to be written.</param>
        public virtual void WriteSelectivePluginList(IEnumerable<string> plugins)
        {
            // The "func1; func2; func3" joining happens in the wrapped writer; callers pass plain
            // names, one per item.
            wrappedWriter.WriteSelectivePluginList(plugins);
        }

        /// <summary>
        /// Write an entry that tells the SEC that no local scratch directory is being used.
        /// Written as 'NOTUSINGLOCALSCRATCH = "YES"'.
        /// </summary>
        public virtual void WriteNotUsingLocalScratch()
        {
            wrappedWriter.WriteNotUsingLocalScratch();
        }

        public virtual void WriteEnableSolverStdinRedirection()
        {
            wrappedWriter.WriteEnableSolverStdinRedirection();
        }

        public virtual void WriteEnableSolverStdoutRedirection()
        {
            wrappedWriter.WriteEnableSolverStdoutRedirection();
        }

        public virtual void WriteSolverStdoutRedirectFile(string fileName)
        {
            wrappedWriter.WriteSolverStdoutRedirectFile(fileName);
        }

        public virtual void WriteSolverStdinReadFile(string fileName)
        {
            wrappedWriter.WriteSolverStdinReadFile(fileName);
        }

        /// <summary>
        /// Write the machine list as an entry in the format that the SEC expects
        /// The name of the key-value pair is the machine, the values are the core counts.
        /// </summary>
        /// <param name="keyValuePairList">The list of machines and their corresponding core counts to be written.</param>
        public virtual void WriteMachineList(IEnumerable<KeyValuePair<string, string>> keyValuePairList)
        {
            // Each pair is machine name to core count, and both are strings, so a count such as
            // "8" is not checked as a number here.
            wrappedWriter.WriteMachineList(keyValuePairList);
        }

        /// <summary>
        /// Write the @@ER_SOLVERTAG.
        /// </summary>
        /// <param name="solverTag">The solver tag to be written.</param>
        public virtual void WriteSolverTag(string solverTag)
        {
            wrappedWriter.WriteSolverTag(solverTag);
        }

        /// <summary>
        /// Write mock output file for specific product
        /// </summary>
        /// <param name="outputLocation"></param>
        public virtual void WriteMockOutputLocation(string outputLocation)
        {
            wrappedWriter.WriteMockOutputLocation(outputLocation);
        }

        /// <summary>
        /// Set mock output file which makes update A feature active
        /// </summary>
        public virtual void WriteEnableMockOutput()
        {
            wrappedWriter.WriteEnableMockOutput();
        }

        /// <summary>
        /// Write modiry mock file tag to false (simulate a failed update B iteration)
        /// </summary>
        public virtual void WriteModifyMockOutputLocation()
        {
            wrappedWriter.WriteModifyMockOutputLocation();
        }

        /// <summary>
        /// Write the design point number.
        /// </summary>
        /// <param name="dpNumber">The design point number to be written.</param>
        public virtual void WriteDesignPointNumber(string dpNumber)
        {
            wrappedWriter.WriteDesignPointNumber(dpNumber);
        }

        /// <summary>
        /// Write true into the IsRunningUnderFwUpdateViaRsm tag.
        /// </summary>
        public virtual void WriteIsRunningUnderFwUpdateViaRsm()
        {
            wrappedWriter.WriteIsRunningUnderFwUpdateViaRsm();
        }
        
        /// <summary>
        /// Write the DISTRIBUTED_ON tag to true.
        /// </summary>
        public virtual void WriteDistributedOn()
        {
            wrappedWriter.WriteDistributedOn();
        }

        /// <summary>
        /// Write the type of distributed computing configuration to use.
        /// </summary>
        /// <param name="type">The type to be written.</param>
        public virtual void WriteBatchQueueType(string type)
        {
            wrappedWriter.WriteBatchQueueType(type);
        }

        /// <summary>
        /// Write the license statistics identifier to be used.
        /// </summary>
        /// <param name="id">The license statistics identifier to be used.</param>
        public virtual void WriteLicenseStatsId(string id)
        {
            wrappedWriter.WriteLicenseStatsId(id);
        }

        /// <summary>
        /// Write the queued operation mode to be used.
        /// </summary>
        /// <param name="executionMode">The operation mode to be used</param>
        public virtual void WriteExecutionMode(string executionMode)
        {
            wrappedWriter.WriteExecutionMode(executionMode);
        }

        /// <summary>
        /// Write the number of processes to be used.
        /// </summary>
        /// <param name="number">The number of processes to be used.</param>
        public virtual void WriteNumberOfProcesses(int number)
        {
            // This is the only common entry that takes an int; any conversion to text happens in
            // the wrapped writer.
            wrappedWriter.WriteNumberOfProcesses(number);
        }

        /// <summary>
        /// Write the system name of the client machine.
        /// </summary>
        /// <param name="name">The system name of the client machine.</param>
        public virtual void WriteSystemName(string name)
        {
            wrappedWriter.WriteSystemName(name);
        }

        /// <summary>
        /// Write the DoNotRunSolver tag to true.
        /// </summary>
        public virtual void WriteDoNotRunSolver()
        {
            wrappedWriter.WriteDoNotRunSolver();
        }

        /// <summary>
        /// Write the EnableTesting tag to true.
        /// </summary>
        public virtual void WriteEnableTesting()
        {
            wrappedWriter.WriteEnableTesting();
        }

        /// <summary>
        /// Write the SHARED_MEMORY_PARALLEL_ON tag to true.
        /// </summary>
        public virtual void WriteSharedMemoryParallelOn()
        {
            wrappedWriter.WriteSharedMemoryParallelOn();
        }

        /// <summary>
        /// Write the USE_SSH_TO_CREATE_LOCAL_SCRATCH tag to yes.
        /// </summary>
        public virtual void WriteUseSshToCreateLocalScratch()
        {
            wrappedWriter.WriteUseSshToCreateLocalScratch();
        }

        /// <summary>
        /// Write the USE_RSH_TO_CREATE_LOCAL_SCRATCH tag to yes.
        /// </summary>
        public virtual void WriteUseRshToCreateLocalScratch()
        {
            wrappedWriter.WriteUseRshToCreateLocalScratch();
        }

        /// <summary>
        /// Write the name of the RSM machine to be used as a remote server.
        /// </summary>
        /// <param name="machineName">The RSM machine name.</param>
        public virtual void WriteRsmComputeServerMachineName(string machineName)
        {
            wrappedWriter.WriteRsmComputeServerMachineName(machineName);
        }

        /// <summary>
        /// Write the name of the RSM queue to be used.
        /// </summary>
        /// <param name="rsmQueueName">The RSM queue name.</param>
        public virtual void WriteRsmQueueName(string rsmQueueName)
        {
            wrappedWriter.WriteRsmQueueName(rsmQueueName);
        }

        #endregion

        #region File Writer Wrappers

        /// <summary>
        /// Flush anything that is pending to be written to the file, and write it to the file synchronously.
        /// </summary>
        public virtual void FlushPendingWrites()
        {
            // Until this is called, entries may still sit pending in the wrapped writer rather
            // than in the file.
            wrappedWriter.FlushPendingWrites();
        }

        #endregion

        #region Expert Info

        /// <summary>
        /// Writes the solver arguments and expert options defined in the expert properties object.
        /// This method ignores arguments and expert options that are already included as individual entries of the sec.
        /// For example, Plugin List arguments will be ignored, since they are alredy included in the WritePluginList method.
        /// </summary>
        /// <param name="ep">Expert properties object to be used.</param>
        public virtual void WriteExpertProperties(ExpertProperties ep)
        {
            // Entries already written by the dedicated methods, such as the plugin list, are left
            // out of what this writes.
            wrappedWriter.WriteExpertProperties(ep);
        }
        #endregion 

        #endregion

        #region Internal Methods

        #region Common Entries

        /// <summary>
        /// Output the ClusterOn tag into the SEC file.
        /// </summary>
        internal void WriteRunningOnCluster()
        {
            wrappedWriter.WriteRunningOnCluster();
        }

        /// <summary>
        /// Output the clusterSharedDirectory tag into the SEC file.
        /// </summary>
        /// <param name="clusterSharedDirectory">The location of the cluster shared directory</param>
        internal void WriteClusterSharedDirectory(string clusterSharedDirectory)
        {
            wrappedWriter.WriteClusterSharedDirectory(clusterSharedDirectory);
        }

        /// <summary>
        /// Output the rsmTemporaryDirectory tag into the SEC file. This is only done when debugging.
        /// </summary>
        internal void WriteDebuggingRsmTemporaryDirectory(string rsmTemporaryDirectory)
        {
            wrappedWriter.WriteDebuggingRsmTemporaryDirectory(rsmTemporaryDirectory);
        }

        /// <summary>
        /// Write the SkipIfDefined argument to the NOTUSINGLOCALSCRATCH entry.
        /// </summary>
        /// <remarks>Used when a user hasn't selected yes/no for using the local scratch feature.</remarks>
        internal void WriteUsingLocalScratchWithSkipIfDefined()
        {
            // Paired with WriteNotUsingLocalScratchWithSkipIfDefined; both write the same
            // NOTUSINGLOCALSCRATCH entry but are used in different situations.
            wrappedWriter.WriteUsingLocalScratchWithSkipIfDefined();
        }

        /// <summary>
        /// An entry that specifies the location of the local scratch on the cluster. 
        /// If specified, this will be used instead of the default location. This is only
        /// done in internal testing.
        /// </summary>
        /// <param name="localScratchDirectory">The location of the local scratch directory on the cluster</param>
        internal void WriteClusterLocalScratchDirectory(string localScratchDirectory)
        {
            wrappedWriter.WriteClusterLocalScratchDirectory(localScratchDirectory);
        }

        /// <summary>
        /// Output into the sec.in file the partial UNC to be used when creating local scratch
        /// on a node when the submit host is a windows machine.
        /// </summary>
        /// <param name="windowsPartialUncForLocalScratch">The partial UNC for making local scratch when the submit
        /// host is a windows machine</param>
        internal void WriteClusterLocalScratchWindowsPartialUnc(string windowsPartialUncForLocalScratch)
        {
            wrappedWriter.WriteClusterLocalScratchWindowsPartialUnc(windowsPartialUncForLocalScratch);
        }

        /// <summary>
        /// Write the SkipIfDefined argument to the NOTUSINGLOCALSCRATCH entry.
        /// </summary>
        /// <remarks>Used when a local scratch directory is provided, and we need to use that.</remarks>
        internal void WriteNotUsingLocalScratchWithSkipIfDefined()
        {
            wrappedWriter.WriteNotUsingLocalScratchWithSkipIfDefined();
        }

        /// <summary>
        /// Write the ADHOC_DISTRIBUTED_ON tag into the SEC file.
        /// </summary>
        internal void WriteAdHocDistributedOn()
        {
            wrappedWriter.WriteAdHocDistributedOn();
        }

        /// <summary>
        /// Write a reserved modifier line, this is for development and testing purposes, not a stable standard.
        /// </summary>
        /// <param name="name">Modifier name.</param>
        /// <param name="value">Modifier value to be set.</param>
        internal void WriteReservedModifier(string name, string value)
        {
            // Unlike WriteModifier, this is internal, so only code in this assembly can write
            // reserved modifiers.
            wrappedWriter.WriteReservedModifier(name, value);
        }

        /// <summary>
        /// Output the OverrideRSMMachineList tag into the SEC file. This is only done when development testing is done.
        /// </summary>
        internal void WriteOverrideRsmMachineList()
        {
            wrappedWriter.WriteOverrideRsmMachineList();
        }

        /// <summary>
        /// Write the operation mode to the working SEC, the options for this are QUEUED_DISTRIB or MANUAL_DISTRIB.
        /// </summary>
        /// <param name="operationMode">Operation mode option to be used.</param>
        internal void WriteOperationMode(string operationMode)
        {
            // The accepted values are QUEUED_DISTRIB and MANUAL_DISTRIB.
            wrappedWriter.WriteOperationMode(operationMode);
        }

        /// <summary>
        /// Write the product version of the addin.
        /// </summary>
        internal void WriteProductVersion()
        {
            // Takes no argument; the version value is supplied by the wrapped writer.
            wrappedWriter.WriteProductVersion();
        }

        /// <summary>
        /// Write the EnableCommunication tag to true.
        /// </summary>
        internal void WriteEnableCommunication()
        {
            wrappedWriter.WriteEnableCommunication();
        }
        
        /// <summary>
        /// Write the RunModeManual tag to true.
        /// </summary>
        internal void WriteRunModeManual()
        {
            wrappedWriter.WriteRunModeManual();
        }

        #endregion

        #region Advanced Settings 

        internal void WriteCustomApplication(string customApp)
        {
            wrappedWriter.WriteCustomApplication(customApp);            
        }

        internal void WriteCustomArguments(string customArgs)
        {
            wrappedWriter.WriteCustomArguments(customArgs);                        
        }

        internal void WriteBackupApplication()
        {
            wrappedWriter.WriteBackupApplication();
        }

        internal void WriteBackupArguments()
        {
            wrappedWriter.WriteBackupArguments();
        }        

        internal void WriteSolverInfoDumpFileName()
        {
            wrappedWriter.WriteSolverInfoDumpFileName();
        }

        internal void WriteEnableAdvanced()
        {
            wrappedWriter.WriteEnableAdvanced();
        }

        internal void WriteEnableCustomSolver()
        {
            wrappedWriter.WriteEnableCustomSolver();
        }

        internal void WriteEnableWriteSolverExitCodeFileOnFailure()
        {
            wrappedWriter.WriteEnableWriteSolverExitCodeFileOnFailure();
        }

        internal void WriteEnableApplicationBootstrapping()
        {
            wrappedWriter.WriteEnableApplicationBootstrapping();
        }

        internal void WriteEnableArgumentBootstrapping()
        {
            wrappedWriter.WriteEnableArgumentBootstrapping();
        }

        /// <summary>
        /// Write the EnableCaptureSolverStdout tag.
        /// </summary>
        internal void WriteEnableCaptureSolverStdout()
        {
            wrappedWriter.WriteEnableCaptureSolverStdout();
        }

        /// <summary>
        /// Write the EnableCaptureSolverStderr tag.
        /// </summary>
        internal void WriteEnableCaptureSolverStderr()
        {
            wrappedWriter.WriteEnableCaptureSolverStderr();
        }

        #endregion

        /// <summary>
        /// Each dictionary pair becomes part of one entry; the order follows the dictionary's
        /// enumeration.
        /// </summary>
        internal void WriteExternalFileMap(Dictionary<string, string> externalFileMap)
        {
            wrappedWriter.WriteExternalFileMap(externalFileMap);
        }

        internal void WriteApplication(string application)
        {
            wrappedWriter.WriteApplication(application);
        }
        #endregion
    }
}
