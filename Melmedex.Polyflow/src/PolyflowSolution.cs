/*
 * Runs the polyflow solver for a Solution cell and keeps the cell's link to an upstream Polyflow
 * solution. Update reads the working directory from the rc object, checks the setup's data file,
 * loads solver options, clears the old listing and starts a SolverTaskUpdateStarter. The
 * solver-task framework then calls back into the ICanStartSolverBackgroundTask,
 * ICanStartSolverRsmTask and ISolvableDataObject members to build the local process or remote job,
 * and to record success, abort or failure in RunStatus. Separately, UpdateUpstreamConnections
 * stores the upstream post object and its connection key in Entity and ConnectionKey.
 * UpstreamChanged then uses that pair to refresh the results, restart and CSV option lists and the
 * selected keys. Most member writes happen under the container's write lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;

using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
using Melmedex.Addins.Infrastructure.Solving.TaskDefinitions;
using Melmedex.Addins.Infrastructure.Solving.Updating;
using Melmedex.Addins.Infrastructure.Solving.Xml;
using Melmedex.Addins.Infrastructure.Threading;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.JobManager.Data;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.Update;
using Melmedex.Rsm.Client.CommandsXml;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Data object of the Solution cell: runs the polyflow solver on the setup's data file through
    /// the solver-task machinery, keeps the choice of upstream result, restart and CSV files used to
    /// start from, and starts the solution tools (listing viewer, Polystat, Polycurve, Polydiag).
    /// </summary>
    [DataEntity(PolyflowSolution.Type, MemberApplicabilityHandler = typeof(
        PolyflowSolutionMemberApplicabilityHandler),
        Exposure = ExposureLevel.Basic)]
    public class PolyflowSolution : RunablePFLDataObject, ISolvableDataObject, ISandboxHookDataObject, ICanStartSolverBackgroundTask, ICanStartSolverRsmTask
    {
        /// <summary>
        /// Name under which the DataEntity attribute on this class registers the entity type.
        /// </summary>
        public const string Type = "PolyflowSolution";

        /// <summary>
        /// Index of the upstream file used when a single results file is read.
        /// </summary>
        public const int singleResultIndex = 0;

        /// <summary>
        /// Placeholder option used when the upstream solution publishes no file of a kind;
        /// SetFileOptions makes it the only option and the default, and getFileNameFromKey treats
        /// it like no key.
        /// </summary>
        const string undefined = "<undefined>";

        #region enums

        /// <summary>
        /// The ten labels follow the ten enum members in order, so SingleResultFile, the fourth
        /// member, shows "Restart with a single Polyflow results file".
        /// </summary>
        [Spec(OptionLabels = new string[] { "None",
                                            "Start New (no restart file)",
                                            "No initialization",
                                            "Restart with a single Polyflow results file",
                                            "Restart with many Polyflow results files",
                                            "Restart with a single CSV file",
                                            "Restart with many CSV files",
                                            "Restart with results and restart files",
                                            "Restart with CSV and restart files",
                                            "Initialization from CSV files" })]
        public enum SolverRestartModeEnum
        {
            // Only NONE has an explicit value; the rest count up from it, so NoRestartFile is 1
            // and InitializationFromCsvFiles is 9, while the property default is NoRestartFile
            // rather than NONE.
            NONE = 0,
            NoRestartFile,
            NoInitialization,
            SingleResultFile,
            ManyResultFiles,
            SingleCsvFile,
            ManyCsvFiles,
            CombineResultRestartFiles,
            CombineCsvRestartFiles,
            InitializationFromCsvFiles
        }

        /// <summary>
        /// Run state kept in RunStatus: Update sets Running, stop, abort and interrupt paths set
        /// Interrupted, failures set Error, and RegisterOutputs returns it to OutOfDate after a
        /// successful run.
        /// </summary>
        public enum RunStatusEnum
        {
            OutOfDate = 0,
            Running,
            Interrupted,
            Error
        }

        #endregion

        #region Member declarations

        /// <summary>
        /// Data reference that DuplicateFiles copies to a new system and RemapFileReferences
        /// redirects to a design-point copy; both do nothing while it is null.
        /// </summary>
        [Spec(Label = "File", Access = SpecAccess.ReadOnly)]
        public DataReference File;

        /// <summary>
        /// Reference to the upstream solution's PolyflowPost object, null while disconnected; it is
        /// set and cleared together with ConnectionKey.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference Entity;

        /// <summary>
        /// Key returned by AcquireSolutionConnectionInvoker; Guid.Empty means no connection is
        /// held, and RetrieveSolutionData and the release call both need the non-empty key.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public Guid ConnectionKey = Guid.Empty;

        /// <summary>
        /// Option list whose OptionSpec options and default are replaced at run time by
        /// SetFileOptions; the first constructor starts it with only the placeholder entry.
        /// </summary>
        [Spec(Label = "Restart files", IsMultiSelect = false, Usage = SpecUsage.MergeInput, Exposure = ExposureLevel.Internal)]
        public string[] RestartFiles;

        [Spec(Label = "Results files", IsMultiSelect = false, Usage = SpecUsage.MergeInput, Exposure = ExposureLevel.Internal)]
        public string[] ResultFiles;

        [Spec(Label = "CSV files", IsMultiSelect = false, Usage = SpecUsage.MergeInput, Exposure = ExposureLevel.Internal)]
        public string[] CsvFiles;

        /// <summary>
        /// Backing field, starting at NoRestartFile to match the Spec default.
        /// </summary>
        SolverRestartModeEnum _solverRestartMode = SolverRestartModeEnum.NoRestartFile;
        [Spec(Label = "Results import option", Usage = SpecUsage.MergeInput, Exposure = ExposureLevel.Internal,
            Default = SolverRestartModeEnum.NoRestartFile)]
        public SolverRestartModeEnum SolverRestartMode
        {
            get { return _solverRestartMode; }
            set { _solverRestartMode = value; }
        }

        /// <summary>
        /// Last accepted restart mode; Solution_PropertiesModified compares against it to roll back
        /// a change made while the solver runs.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public SolverRestartModeEnum OldSolverRestartMode = SolverRestartModeEnum.NoRestartFile;

        /// <summary>
        /// Selected upstream results key: null means nothing selected, and "-1" means none chosen,
        /// which SetFileOptions keeps even when it is not offered; getResultFileName resolves it to
        /// a path.
        /// </summary>
        [Spec(Label = "OldResultFileKey", Exposure = ExposureLevel.Internal)]
        public string OldResultFileKey;
        [Spec(Label = "OldRestartFileKey", Exposure = ExposureLevel.Internal)]
        public string OldRestartFileKey;
        [Spec(Label = "OldCsvFileKey", Exposure = ExposureLevel.Internal)]
        public string OldCsvFileKey;

        /// <summary>
        /// Cleared together with the matching key by ResetResultFile, ResetRestartFile and
        /// ResetCsvFile.
        /// </summary>
        [Spec(Label = "OldResultHashCode", Exposure = ExposureLevel.Internal)]
        public string OldResultHashCode;
        [Spec(Label = "OldRestartHashCode", Exposure = ExposureLevel.Internal)]
        public string OldRestartHashCode;
        [Spec(Label = "OldCsvHashCode", Exposure = ExposureLevel.Internal)]
        public string OldCsvHashCode;

        /// <summary>
        /// Recomputed by GetUpstreamResultList as "the upstream post published at least one file of
        /// this kind"; the same applies to the restart and CSV flags.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public bool upstream_result_available;
        [Spec(Exposure = ExposureLevel.Internal)]
        public bool upstream_restart_available;
        [Spec(Exposure = ExposureLevel.Internal)]
        public bool upstream_csv_available;

        /// <summary>
        /// Cache usage, written from Update, the stop path and the task callbacks.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal, Usage = SpecUsage.Cache)]
        public RunStatusEnum RunStatus = RunStatusEnum.OutOfDate;

        // one communicator per tool, so each tool is tracked on its own
        PolyflowCommunicator _statCommunicator;
        PolyflowCommunicator _curveCommunicator;
        PolyflowCommunicator _diagCommunicator;
        PolyflowCommunicator _lstCommunicator;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for a new cell: the state starts as Pending and the three file lists hold
        /// only the placeholder until upstream files are read.
        /// </summary>
        public PolyflowSolution(DataObjectContainer container) : base(container)
        {
            State = Melmedex.ProjectSchematic.State.Pending;
            CreateCommunicators(container);
            SetFileListsToProjectDefault();
        }

        /// <summary>
        /// Unlike the constructor above, this one sets neither State nor the file lists; it only
        /// creates the communicators.
        /// </summary>
        public PolyflowSolution(string name, DataObjectContainer container) : base(container)
        {
            CreateCommunicators(container);
        }

        /// <summary>
        /// Each communicator shares this container but tracks its own process, so starting one tool
        /// does not block the others.
        /// </summary>
        void CreateCommunicators(DataObjectContainer container)
        {
            _statCommunicator = new PolyflowCommunicator(container);
            _curveCommunicator = new PolyflowCommunicator(container);
            _diagCommunicator = new PolyflowCommunicator(container);
            _lstCommunicator = new PolyflowCommunicator(container);
        }

        #endregion

        #region Property change handling

        /// <summary>
        /// Must be called for the rollback rule to take effect, since neither constructor attaches
        /// the handler; calling it twice subscribes the handler twice.
        /// </summary>
        public void ConnectPropertiesModifiedEvent()
        {
            PropertiesModified += new PropertiesModifiedHandler(Solution_PropertiesModified);
        }

        // The restart choice cannot change under a running solver: it is rolled back and refused.
        private void Solution_PropertiesModified(DataObject obj, string[] propNames, string[] memberPaths,
            Dictionary<string, SpecUsage> propChangeUsages, Dictionary<string, SpecUsage> memberPathChangeUsages,
            bool isUnderlyingDataModified)
        {
            // Only SolverRestartMode matters here. Example: Old is SingleResultFile and the mode
            // is set to ManyCsvFiles while a task runs, so it is put back to SingleResultFile
            // before the throw. When no task runs, ManyCsvFiles becomes the new baseline.
            foreach (string propName in propNames)
            {
                if (propName == "SolverRestartMode" && SolverRestartMode != OldSolverRestartMode && isRunning())
                {
                    SolverRestartMode = OldSolverRestartMode;
                    throw new ApplicationBusyException(Message.Format(
                        "Modifying properties is not possible while {0} is running.", "Polyflow"));
                }
                if (propName == "SolverRestartMode")
                    OldSolverRestartMode = SolverRestartMode;
            }
        }

        #endregion

        #region Running state

        /// <summary>
        /// Can return null when the container has no solver task object, so callers check for null
        /// first.
        /// </summary>
        SolverTask GetSolverTask()
        {
            return SolverTask.GetSolverTaskDataObject(Container, false);
        }

        /// <summary>
        /// Counts only the solver task; a tool started through a communicator does not make the
        /// cell "running".
        /// </summary>
        public override bool isRunning()
        {
            SolverTask task = GetSolverTask();
            return task != null && task.IsRunning();
        }

        public bool isPolystatRunning() { return _statCommunicator.isRunning(); }
        public bool isPolycurveRunning() { return _curveCommunicator.isRunning(); }
        public bool isPolydiagRunning() { return _diagCommunicator.isRunning(); }
        public bool isListingViewerRunning() { return _lstCommunicator.isRunning(); }

        public override void CheckIfInApplicationBusyState(PFLApplicationBusyOperationEnums operationName)
        {
            this.CheckIfRunableDataObjectIsInApplicationBusyState(operationName, "Polyflow");
        }

        /// <summary>
        /// Does nothing when no task exists or none is running; otherwise the task is stopped as
        /// Aborted and RunStatus becomes Interrupted under the write lock.
        /// </summary>
        public void StopSolverTask(IFullContext context)
        {
            SolverTask task = GetSolverTask();
            if (task == null || !task.IsRunning())
                return;
            task.Stop(context, CommandCancellationStatus.Aborted);
            using (context.ContainerWriteLock(Container.ContainerReference))
                RunStatus = RunStatusEnum.Interrupted;
        }

        #endregion

        #region Files

        /// <summary>
        /// Null when the rc object cannot be found; otherwise whatever the rc object reports, which
        /// may also be empty.
        /// </summary>
        string GetWorkingDirectory(IQueryContext context)
        {
            PolyflowRc rc = (PolyflowRc)Utilities.GetPolyflowRcObject(Container.ContainerReference, context);
            return rc == null ? null : rc.GetWorkingDirectory(context);
        }

        /// <summary>
        /// The listing always has the fixed name polyflow.lst inside the working directory, joined
        /// with Path.Combine; without a working directory the result is null.
        /// </summary>
        public string getLstFileName(IQueryContext context)
        {
            string workingDirectory = GetWorkingDirectory(context);
            if (String.IsNullOrEmpty(workingDirectory))
                return null;
            return Path.Combine(workingDirectory, "polyflow.lst");
        }

        /// <summary>
        /// Each getter resolves the stored key of its kind through getFileNameFromKey, so it
        /// returns null until a key has been chosen.
        /// </summary>
        public string getResultFileName(IQueryContext context) { return getFileNameFromKey(context, OldResultFileKey); }
        public string getRestartFileName(IQueryContext context) { return getFileNameFromKey(context, OldRestartFileKey); }
        public string getCsvFileName(IQueryContext context) { return getFileNameFromKey(context, OldCsvFileKey); }

        /// <summary>
        /// Location of the upstream file published under key; null for no key, "-1" (none
        /// chosen), "&lt;undefined&gt;" or no upstream solution.
        /// </summary>
        public string getFileNameFromKey(IQueryContext context, string key)
        {
            // The Entity check keeps lookups off when disconnected; the upstream post is reached
            // through Entity.Container, without ConnectionKey, and a missing post object also
            // yields null.
            if (String.IsNullOrEmpty(key) || key == "-1" || key == undefined || Entity == null)
                return null;
            PolyflowPost upstreamPost = (PolyflowPost)Utilities.GetPolyflowPostObject(Entity.Container, context);
            return upstreamPost == null ? null : upstreamPost.GetResults(context, key);
        }

        /// <summary>
        /// True for a formatted file, false for an unformatted one, as the upstream solution
        /// published it.
        /// </summary>
        public bool getFileFormat(IFullContext context, string fileName)
        {
            // Reports formatted (true) when there is no upstream, no file name, or no upstream
            // post object, because the || short-circuits on a null post.
            if (Entity == null || String.IsNullOrEmpty(fileName))
                return true;
            PolyflowPost upstreamPost = (PolyflowPost)Utilities.GetPolyflowPostObject(Entity.Container, context);
            return upstreamPost == null || upstreamPost.getFileFormat(context, fileName);
        }

        /// <summary>
        /// Key and hash are cleared together under one lock so the pair never disagrees; the
        /// restart and CSV resets follow the same pattern.
        /// </summary>
        public void ResetResultFile(IFullContext context)
        {
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                OldResultFileKey = null;
                OldResultHashCode = null;
            }
        }

        public void ResetRestartFile(IFullContext context)
        {
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                OldRestartFileKey = null;
                OldRestartHashCode = null;
            }
        }

        public void ResetCsvFile(IFullContext context)
        {
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                OldCsvFileKey = null;
                OldCsvHashCode = null;
            }
        }

        /// <summary>
        /// Unregisters the listing file of the last run and deletes it from disk.
        /// </summary>
        public void ResetListingFile(IFullContext context)
        {
            // Does nothing without a working directory. A registered listing is first
            // disassociated from this container and then unregistered. The file on disk is deleted
            // even when it was never registered.
            string lstFileName = getLstFileName(context);
            if (String.IsNullOrEmpty(lstFileName))
                return;
            DataReference lst = GetRegisteredFileQuery.InvokeAndWait(context, lstFileName);
            if (lst != null)
            {
                DisassociateFileWithContainerCommand.InvokeAndWait(context, lst, Container.ContainerReference);
                UnregisterFileCommand.InvokeAndWait(context, lst, true, true);
            }
            if (System.IO.File.Exists(lstFileName))
                System.IO.File.Delete(lstFileName);
        }

        /// <summary>
        /// Registers only a listing that exists on disk, reusing an existing registration or
        /// registering it with the "PolyflowLst" file type; either way it is associated with this
        /// container.
        /// </summary>
        void RegisterListingFile(IFullContext context)
        {
            string lstFileName = getLstFileName(context);
            if (String.IsNullOrEmpty(lstFileName) || !System.IO.File.Exists(lstFileName))
                return;
            DataReference lst = GetRegisteredFileQuery.InvokeAndWait(context, lstFileName);
            if (lst == null)
                lst = RegisterFileCommand.InvokeAndWait(context, lstFileName, null, GetFileTypeQuery.InvokeAndWait(context, "PolyflowLst"));
            AssociateFileWithContainerCommand.InvokeAndWait(context, lst, Container.ContainerReference);
        }

        /// <summary>
        /// Returns when no pub file is found; otherwise the file is passed to BackupFile before its
        /// backslashes are rewritten in place.
        /// </summary>
        public void ConvertBackSlashes(IFullContext context, string workingDirectory)
        {
            string pubFileName = Utilities.findPubFileName(workingDirectory, context);
            if (String.IsNullOrEmpty(pubFileName))
                return;
            Addin.BackupFile(context, pubFileName);
            Utilities.ConvertBackSlashesInFile(context, workingDirectory, pubFileName);
        }

        /// <summary>
        /// Replaces File with the copy made for the new system in destDir and associates that copy
        /// with this container.
        /// </summary>
        public void DuplicateFiles(IFullContext context, string oldSystemName, string newSystemName, string destDir)
        {
            if (File != null)
            {
                File = Utilities.CopyFile(context, File, oldSystemName, newSystemName, destDir);
                AssociateFileWithContainerCommand.InvokeAndWait(context, File, Container.ContainerReference);
            }
        }

        /// <summary>
        /// A null filesToRemap means File is remapped unconditionally; otherwise only when the list
        /// contains it.
        /// </summary>
        public void RemapFileReferences(IFullContext context, ReadOnlyCollection<DataReference> filesToRemap,
                                        string targetDesignPointDirectoryName)
        {
            if (File != null && (filesToRemap == null || filesToRemap.Contains(File)))
                File = GetDesignPointFileQuery.InvokeAndWait(context, File, targetDesignPointDirectoryName);
        }

        #endregion

        #region Upstream solution

        /// <summary>
        /// True when at least one container is listed under the "PolyflowSolution" source key,
        /// meaning another solution cell feeds this one.
        /// </summary>
        public bool isUpstreamSolutionCell(IQueryContext context)
        {
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(context, Container.ContainerReference);
            return sources != null && sources.ContainsKey("PolyflowSolution") && sources["PolyflowSolution"].Count > 0;
        }

        /// <summary>
        /// Links the setup feeding this solution back to it, with the setup inputs pointing at
        /// this cell's post object.
        /// </summary>
        public void SetSetupConnection(IFullContext context)
        {
            // Without a setup nothing is linked. The setup's container is locked rather than this
            // one because the setup and its inputs are written. Without a post object the inputs
            // get a null reference.
            PolyflowSetup setup = (PolyflowSetup)Utilities.findPolyflowSetup(Container.ContainerReference, context);
            if (setup == null)
                return;
            PolyflowInputs inputs = (PolyflowInputs)Utilities.GetPolyflowInputsObject(setup.Container.ContainerReference, context);
            PolyflowPost post = (PolyflowPost)Utilities.GetPolyflowPostObject(Container.ContainerReference, context);
            using (context.ContainerWriteLock(setup.Container.ContainerReference))
            {
                setup.SetSolutionReference(context, GetDataReference());
                if (inputs != null)
                    inputs.SetPostReference(context, post == null ? null : post.GetDataReference());
            }
        }

        /// <summary>
        /// Connects to the post object of the first upstream Polyflow solution, releasing any
        /// connection to another one; with no upstream solution the connection is released.
        /// </summary>
        public void UpdateUpstreamConnections(IFullContext context, SourceContainerDictionary dataSources)
        {
            // The three guards cover a missing dictionary, no "PolyflowSolution" entry and an
            // empty list; in each case any held connection is released. Otherwise only the first
            // upstream container is used.
            List<DataContainerReference> upstream;
            if (dataSources == null || !dataSources.TryGetValue("PolyflowSolution", out upstream) || upstream.Count == 0)
            {
                ReleaseUpstreamDataConnection(context);
                return;
            }

            DataReference inputEntity = null;
            // Takes the first PolyflowPost reference found in that container under a read lock;
            // inputEntity stays null when there is none.
            using (context.ContainerReadLock(upstream[0]))
            {
                foreach (DataReference dataRef in context.Project.GetDataReferencesByType(upstream[0], PolyflowPost.Type))
                {
                    inputEntity = dataRef;
                    break;
                }
            }

            // Example: connected to post A with key K while the upstream now offers post B. K is
            // released and Entity becomes null, then a key is acquired for B and stored.
            // Reconnecting to A with a key already held changes nothing, but A with an empty key
            // acquires again.
            if (Entity != null && inputEntity != Entity)
                ReleaseUpstreamDataConnection(context);
            if (inputEntity == null || (inputEntity == Entity && ConnectionKey != Guid.Empty))
                return;

            // An empty key is treated as failure and throws before anything is stored, so Entity
            // and ConnectionKey keep their values from after any release above.
            Guid key = AcquireSolutionConnectionInvoker.InvokeAndWait(context, inputEntity, "PolyflowPub");
            if (key == Guid.Empty)
                throw new ApplicationException(Message.Format("Data connection to upstream solution failed: no key returned"));
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                Entity = inputEntity;
                ConnectionKey = key;
            }
        }

        /// <summary>
        /// The remote release happens only when a key is held and the entity still exists in a
        /// system. The local fields are cleared in every case, so even a deleted upstream leaves
        /// the cell disconnected.
        /// </summary>
        public void ReleaseUpstreamDataConnection(IFullContext context)
        {
            if (ConnectionKey != Guid.Empty && Entity != null && Addin.existsSystemIncludingObject(context, Entity))
                ReleaseSolutionConnectionInvoker.InvokeAndWait(context, Entity, ConnectionKey);
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                ConnectionKey = Guid.Empty;
                Entity = null;
            }
        }

        /// <summary>
        /// Reads the files the upstream solution publishes and offers them as results, restart and
        /// CSV choices; a choice no longer offered is dropped.
        /// </summary>
        public void UpstreamChanged(IFullContext context)
        {
            // GetUpstreamResultList takes and releases its own write lock for the availability
            // flags before this lock is taken.
            List<string> results, restarts, csvs;
            GetUpstreamResultList(context, out results, out restarts, out csvs);
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                OldResultFileKey = SetFileOptions("ResultFiles", results, OldResultFileKey);
                OldRestartFileKey = SetFileOptions("RestartFiles", restarts, OldRestartFileKey);
                OldCsvFileKey = SetFileOptions("CsvFiles", csvs, OldCsvFileKey);
                // Once disconnected, a mode such as SingleResultFile falls back to NoRestartFile;
                // NoInitialization and InitializationFromCsvFiles are kept as they are.
                if (Entity == null && SolverRestartMode != SolverRestartModeEnum.NoInitialization
                    && SolverRestartMode != SolverRestartModeEnum.InitializationFromCsvFiles)
                    SolverRestartMode = SolverRestartModeEnum.NoRestartFile;
            }
        }

        /// <summary>
        /// Keys of the results, restart and CSV files published by the upstream solution, each
        /// list empty when there is none.
        /// </summary>
        public void GetUpstreamResultList(IFullContext context, out List<string> resultKeys,
                                          out List<string> restartKeys, out List<string> csvKeys)
        {
            // These empty lists are what the caller gets when no upstream post is reached; the
            // fileNames output of each call below is discarded.
            resultKeys = new List<string>();
            restartKeys = new List<string>();
            csvKeys = new List<string>();
            List<string> fileNames;

            PolyflowPost upstreamPost = null;
            // Fetches the post through the connection, so both Entity and a non-empty
            // ConnectionKey are required.
            if (Entity != null && ConnectionKey != Guid.Empty)
            {
                DataReference post = RetrieveSolutionData.InvokeAndWait(context, Entity, ConnectionKey, "PolyflowPub");
                if (post != null)
                    upstreamPost = (PolyflowPost)Utilities.GetPolyflowPostObject(post.Container, context);
            }
            if (upstreamPost != null)
            {
                upstreamPost.GetResultsFiles(context, "PolyflowRes", out resultKeys, out fileNames);
                upstreamPost.GetResultsFiles(context, "PolyflowRst", out restartKeys, out fileNames);
                upstreamPost.GetResultsFiles(context, "PolyflowCsv", out csvKeys, out fileNames);
            }

            // Flags are set from the list counts; for example, no published CSV file sets
            // upstream_csv_available to false.
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                upstream_result_available = resultKeys.Count > 0;
                upstream_restart_available = restartKeys.Count > 0;
                upstream_csv_available = csvKeys.Count > 0;
            }
        }

        /// <summary>
        /// Sets the member's options and labels to the keys, or to the single placeholder when
        /// there are none. It then returns the kept or replaced key and makes it the default. With
        /// keys [a, b], the current key a stays and x becomes b. With no keys, a becomes null and
        /// the default is the placeholder. "-1" is always kept.
        /// </summary>
        string SetFileOptions(string member, List<string> keys, string currentKey)
        {
            string[] options = keys.Count > 0 ? keys.ToArray() : new string[] { undefined };
            OptionSpec optionSpec = (OptionSpec)TypeSpec.GetMember(member);
            optionSpec.Options = options;
            optionSpec.OptionLabels = options;
            if (!keys.Contains(currentKey) && currentKey != "-1")
                currentKey = keys.Count > 0 ? keys[keys.Count - 1] : null;
            optionSpec.Default = currentKey ?? undefined;
            return currentKey;
        }

        /// <summary>
        /// Starting state before any upstream read: each list shows only the placeholder and no
        /// kind counts as available.
        /// </summary>
        void SetFileListsToProjectDefault()
        {
            RestartFiles = new string[] { undefined };
            ResultFiles = new string[] { undefined };
            CsvFiles = new string[] { undefined };
            upstream_result_available = upstream_restart_available = upstream_csv_available = false;
        }

        #endregion

        #region Tools

        /// <summary>
        /// Falls back to InitWorkingDirectory when the rc object reports none. It throws when the
        /// directory is still empty or missing on disk; tool is used only in that message.
        /// </summary>
        string GetToolDirectory(IFullContext context, string tool)
        {
            string workingDirectory = GetWorkingDirectory(context);
            PolyflowRc rc = (PolyflowRc)Utilities.GetPolyflowRcObject(Container.ContainerReference, context);
            if (String.IsNullOrEmpty(workingDirectory) && rc != null)
                workingDirectory = rc.InitWorkingDirectory(context);
            if (String.IsNullOrEmpty(workingDirectory) || !Directory.Exists(workingDirectory))
                throw new ApplicationException(Message.Format("The working directory '{0}' does not exist.\nUnable to start {1}",
                                                              workingDirectory, tool));
            return workingDirectory;
        }

        /// <summary>
        /// A tool whose communicator reports running is not started again. communicator.Join runs
        /// on a new ThreadWrapper thread instead of the caller's.
        /// </summary>
        void StartTool(IFullContext context, PolyflowCommunicator communicator, string executable, string tool, List<string> args)
        {
            if (communicator.isRunning())
                return;
            communicator.Start(executable, GetToolDirectory(context, tool), args, context);
            new ThreadWrapper(communicator.Join).Start();
        }

        /// <summary>
        /// Each tool is started with the single argument "-MGR" in the working directory, through
        /// its own communicator.
        /// </summary>
        public void StartPolystat(IFullContext context)
        {
            StartTool(context, _statCommunicator, "polystat", PFLApplicationsConstants.polystat, new List<string> { "-MGR" });
        }

        public void StartPolycurve(IFullContext context)
        {
            StartTool(context, _curveCommunicator, "polycurve", PFLApplicationsConstants.polycurve, new List<string> { "-MGR" });
        }

        public void StartPolydiag(IFullContext context)
        {
            StartTool(context, _diagCommunicator, "polydiag", PFLApplicationsConstants.polydiag, new List<string> { "-MGR" });
        }

        /// <summary>
        /// Opens filePath in the listing viewer; without a path, the listing of the last run.
        /// </summary>
        public void StartListingViewer(IFullContext context, string filePath)
        {
            // The file is checked before the running check, so a missing file throws even while a
            // viewer is open. A viewer that is already running is not given the new file.
            if (String.IsNullOrEmpty(filePath))
                filePath = getLstFileName(context);
            if (String.IsNullOrEmpty(filePath) || !System.IO.File.Exists(filePath))
                throw new ApplicationException(Message.Format("Unable to start {0}! \nThe file '{1}' does not exist.",
                                                              PFLApplicationsConstants.polylst, filePath));
            if (_lstCommunicator.isRunning())
                return;
            _lstCommunicator.Start("polylst", GetToolDirectory(context, PFLApplicationsConstants.polylst),
                                   new List<string> { filePath }, context);
            new ThreadWrapper(_lstCommunicator.JoinListingViewer).Start();
        }

        /// <summary>
        /// Kills the viewer process and then resets the communicator's running flag, so
        /// isListingViewerRunning and StartListingViewer no longer see it as running.
        /// </summary>
        public void KillListingViewerProcesses(IFullContext context)
        {
            _lstCommunicator.KillProcess();
            _lstCommunicator.ResetRunningFlag(false);
        }

        #endregion

        #region Update

        /// <summary>
        /// Runs the solver on the setup's data file in the solution's working directory. The
        /// outputs are registered when the task reports success (OnSuccessfulUpdate).
        /// </summary>
        public UpdateState Update(IFullContext context, UpdateOptions updateOptions)
        {
            // The rc object is required, and InitFile is called on it before the working directory
            // is read from it.
            PolyflowRc rc = (PolyflowRc)Utilities.GetPolyflowRcObject(Container.ContainerReference, context);
            if (rc == null)
                throw new ApplicationException(Message.Format("Cannot update Solution: {0} object not found.", "PolyflowPreference"));
            rc.InitFile(context);
            string workingDirectory = rc.GetWorkingDirectory(context);

            // A missing setup, missing data file name or missing file on disk all end in a failure
            // exception tied to this container.
            PolyflowSetup setup = (PolyflowSetup)Utilities.findPolyflowSetup(Container.ContainerReference, context);
            string datFileName = setup == null ? null : setup.getDatFileName(context);
            if (String.IsNullOrEmpty(datFileName) || !System.IO.File.Exists(datFileName))
            {
                var ex = new UserReadableFailureException(Message.Format("Cannot update Solution: no data file found. Please, edit the setup."));
                ex.SetDataContainerReference(Container.ContainerReference);
                throw ex;
            }

            // solver options come from the preferences; the local p3rc is written beside the data
            List<string> args = new List<string>();
            string udfFile;
            int numThreads;
            // Fills numThreads and udfFile and appends the option arguments to args, so the -ID
            // and -OUT arguments added below come after them.
            Utilities.LoadPolyflowOptions(context, rc.getP3RCFileName(context),
                Path.Combine(workingDirectory, "polyflow.p3rc"), out udfFile, out numThreads, args);

            // File.Exists returns false for a null name, so without a working directory no backup
            // is made. The old listing is then unregistered and deleted, so a listing found after
            // the run comes from this run.
            string lstFileName = getLstFileName(context);
            if (System.IO.File.Exists(lstFileName))
                Addin.BackupFile(context, lstFileName);
            ResetListingFile(context);

            // The data file goes in relative to the working directory; for the listing only the
            // file name is passed, so -OUT gets "polyflow.lst".
            args.Add("-ID");
            args.Add(Utilities.Absolute2RelativePath(workingDirectory, datFileName));
            args.Add("-OUT");
            args.Add(Path.GetFileName(lstFileName));

            // Running is set before the start so that the catch below can turn a failed start into
            // Error.
            using (context.ContainerWriteLock(Container.ContainerReference))
                RunStatus = RunStatusEnum.Running;

            // The "as" cast leaves settings null when the entity is missing or of another type.
            var settings = Utilities.GetComponentSolveSettingsEntity(Container.ContainerReference, context) as ComponentSolveSettingsEntity;
            // The task callbacks read the arguments and thread count from the
            // PolySolverTaskStartTag they cast their start tag to.
            var creator = new PolyflowSolverTaskCreator(this, workingDirectory, args, numThreads, datFileName, lstFileName);
            try
            {
                // a journal's update passes no options: a plain local update
                return new SolverTaskUpdateStarter(creator).StartUpdate(this, settings, updateOptions ?? new UpdateOptions());
            }
            catch (Exception)
            {
                // A failed start marks Error under the lock, and the bare throw rethrows the
                // original exception with its stack.
                using (context.ContainerWriteLock(Container.ContainerReference))
                    RunStatus = RunStatusEnum.Error;
                throw;
            }
        }

        /// <summary>
        /// Registers what the run produced: listing, last_result.pub entries, cfx.res.
        /// </summary>
        void RegisterOutputs(IFullContext context)
        {
            // The listing is registered first and the post object is then updated from the working
            // directory. Without a post or working directory that step is skipped, but the status
            // still returns to OutOfDate, the state becomes UpToDate and outputs are signalled.
            RegisterListingFile(context);
            PolyflowPost post = (PolyflowPost)Utilities.GetPolyflowPostObject(Container.ContainerReference, context);
            string workingDirectory = GetWorkingDirectory(context);
            if (post != null && !String.IsNullOrEmpty(workingDirectory))
            {
                post.SetGeneratedFiles(workingDirectory, context);
                post.Update(context);
            }
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                RunStatus = RunStatusEnum.OutOfDate;
                State = Melmedex.ProjectSchematic.State.UpToDate;
                Container.SignalOutputsGenerated();
            }
        }

        #endregion

        #region ICanStartSolverBackgroundTask

        public void BeforeStartSolverTask(SolverTask task, SolverTaskStartTag startTag)
        {
        }

        public TaskDefinitionBase CreateTaskDefinition(SolverTask task, SolverTaskStartTag startTag, SandboxMode sandboxModeToBeUsed)
        {
            // The same simple definition is returned for every sandbox mode.
            return new SimpleTaskDefinition(task);
        }

        /// <summary>
        /// Watches the run for licence-release requests and progress messages of the solver.
        /// </summary>
        public void AfterStartSolverTask(SolverTask task, SolverTaskStartTag startTag, IOwnWorkingDirectory activeWorkingDirectory)
        {
            // The manager watches the active task's directory, which may differ from the rc
            // working directory, for the "polyflow.lok" file. Its loop runs on its own thread and
            // receives the task and directory as one KeyValuePair.
            PolyflowACLEManager manager = new PolyflowACLEManager(null, activeWorkingDirectory.WorkingDirectory, "polyflow", "polyflow.lok", null);
            new ThreadWrapper(manager.EnterLoopForSolverTask).Start(
                new KeyValuePair<SolverTask, IOwnWorkingDirectory>(task, activeWorkingDirectory));
        }

        /// <summary>
        /// The polyflow solver's arguments and thread count for the task's working directory; the
        /// execution controller finds the solver itself.
        /// </summary>
        public ProcessStartInfo CreateProcessStartInfo(SolverTask task, SolverTaskStartTag startTag, ISolutionSettingsEntityProvider solutionSettings)
        {
            // The cast throws InvalidCastException for any other start-tag type.
            PolySolverTaskStartTag tag = (PolySolverTaskStartTag)startTag;
            // the execution controller bootstraps the application (PolyflowSolverTaskCreator), so no file name
            ProcessStartInfo info = new ProcessStartInfo();
            // Arguments containing a space are wrapped in double quotes; ["-ID", "my case.dat"]
            // becomes -ID "my case.dat".
            info.Arguments = String.Join(" ", tag.Arguments.Select(a => a.Contains(" ") ? "\"" + a + "\"" : a));
            // Uses the task's directory, not the rc working directory that the -ID path was made
            // relative to.
            info.WorkingDirectory = task.WorkingDirectory;
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            // OMP_NUM_THREADS is the OpenMP thread-count variable; a NumThreads of 4 gives the
            // string "4".
            info.EnvironmentVariables["OMP_NUM_THREADS"] = tag.NumThreads.ToString();
            return info;
        }

        #region ICanStartSolverRsmTask

        /// <summary>
        /// The remote job runs the solve scripts written into the task's working directory
        /// (PolyScriptFile): the Windows wrapper, or the Unix script through the shell.
        /// </summary>
        public CommandsXmlFileWrapper CreateCommandsXmlFile(SolverTask task, SolverTaskStartTag startTag, ISolutionSettingsEntityProvider solutionSettings)
        {
            // The scripts are written into the task directory before the command file is built. On
            // Windows the batch file runs directly; on Linux /bin/sh runs the Unix script given as
            // its argument.
            PolySolverTaskStartTag tag = (PolySolverTaskStartTag)startTag;
            PolyScriptFile.WriteRsmScriptFiles(task.WorkingDirectory, tag.NumThreads, tag.Arguments);
            return new CommandsXmlFileWrapper("Polyflow", solutionSettings,
                new[] { new Application(RSMUtilities.WindowsBatchFileName, Platforms.AllWindows), new Application("/bin/sh", Platforms.AllLinux) },
                new[] { new Argument(RSMUtilities.UnixBatchFileName, Platforms.AllLinux) });
        }

        #endregion

        public ComponentSolveSettingsEntity GetComponentSolveSettingsEntity(SolverTask task, SolverTaskStartTag startTag)
        {
            // Looks the entity up through CurrentContext for this container; the task and start
            // tag are not used.
            return Utilities.GetComponentSolveSettingsEntity(Container.ContainerReference, CurrentContext.AsQueryContext) as ComponentSolveSettingsEntity;
        }

        public bool AutoGetComponentSolveSettingsFromTaskContainer(SolverTask task, SolverTaskStartTag startTag)
        {
            return false;
        }

        #endregion

        #region ISolvableDataObject

        public ReconnectResults OnTaskReconnect(SolverTask task, CommandCancellationStatus interruptStatus)
        {
            // the task registers the outputs (OnSuccessfulUpdate) unless the run was aborted
            return new ReconnectResults(true);
        }

        public void OnTaskAbandoned(IFullContext context, SolverTask task)
        {
            // Unlike the aborted and interrupted callbacks below, which set RunStatus directly,
            // this one takes the container write lock.
            using (context.ContainerWriteLock(Container.ContainerReference))
                RunStatus = RunStatusEnum.Interrupted;
        }

        public void OnTaskAborted(IProtectedContext context, SolverTask task, IOwnWorkingDirectory activeWorkingDirectory)
        {
            RunStatus = RunStatusEnum.Interrupted;
        }

        public void OnTaskInterrupted(IProtectedContext context, SolverTask task, IOwnWorkingDirectory activeWorkingDirectory)
        {
            RunStatus = RunStatusEnum.Interrupted;
        }

        public void OnTaskProgress(EventArgs eventArgs, SolverTask task)
        {
        }

        public void OnSuccessfulUpdate(SolverTask task, CommandCancellationStatus interruptStatus)
        {
            // Outputs are registered with the write context taken from CurrentContext, since the
            // callback receives no context.
            RegisterOutputs(CurrentContext.AsWriteContext);
        }

        public void ThrowCannotReconnectException()
        {
            throw new InvalidOperationException(Message.Format("Unable to reconnect to the {0} run.", "Polyflow"));
        }

        public void ThrowApplicationBusyException()
        {
            throw new ApplicationBusyException(Message.Format("{0} is running.", "Polyflow"));
        }

        public bool ShouldIgnoreNonzeroExitCode(SolverErrorProviderShouldIgnoreData data)
        {
            return false;
        }

        public void ThrowDescriptiveErrorForExitCode(int exitCode)
        {
            // Error is stored before the throw so it remains after the exception; the message
            // points to the listing file for details.
            RunStatus = RunStatusEnum.Error;
            throw new ApplicationException(Message.Format("{0} stopped with exit code {1}. See the listing file for details.",
                                                          "Polyflow", exitCode));
        }

        #endregion

        #region ISandboxHookDataObject

        public void AfterCreateSandbox(SolverTask task, SolverTaskStartTag startTag, IOwnWorkingDirectory sandboxDirectory)
        {
        }

        public void BeforeReconnectSandbox(SolverTask task, IOwnWorkingDirectory sandboxDirectory)
        {
        }

        #endregion
    }
}
