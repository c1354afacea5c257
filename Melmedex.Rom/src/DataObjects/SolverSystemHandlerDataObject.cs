using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Persistence;
using Melmedex.Rom.Communication;
using Melmedex.Rom.DataContainers;
using Melmedex.Rom.Data;
using Melmedex.Rom.Events;
using Melmedex.Rom.Queries;
using Melmedex.Rom.Utilities;
using Melmedex.Utilities;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Mesh;
using Melmedex.Rom.Interop.Interfaces.Mesh;
using Melmedex.Rom.Interop.Snapshot;

namespace Melmedex.Rom.DataObjects
{
    /// <summary>
    /// General purpose data-wrapper aggregating data associated to the ROM Builder workflow for a given solver setup
    /// </summary>
    [DataEntity("SolverSystemHandler", IsGlobal = true, Exposure = ExposureLevel.Private)]
    internal sealed class SolverSystemHandlerDataObject : DataObject
    {
        #region Constants

        /// <summary>
        /// The name of the entity type
        /// </summary>
        public const string EntityTypeString = "SolverSystemHandler";

        #endregion

        #region Fields

        /// <summary>
        /// Created with no watched container; ConnectEvents assigns the setup's container once
        /// Setup is known, both after construction and after loading.
        /// </summary>
        private readonly ContainerEventSource _solverContainerEventSource = new ContainerEventSource(null);

        #endregion

        #region Constructors and destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">System name</param>
        /// <param name="owningContainer">Owning data container</param>
        public SolverSystemHandlerDataObject(
            string name,
            DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">Protected context</param>
        /// <param name="owningContainer">Owning data container</param>
        /// <param name="setupDataObject">Solver setup Data object</param>
        public SolverSystemHandlerDataObject(
            IProtectedContext context, 
            DataObjectContainer owningContainer,
            DataReference setupDataObject) : base(context.Project.GetUniqueSystemDirectoryName(setupDataObject.Container),
                owningContainer)
        {
            Setup = setupDataObject;

            ActionMode = ActionMode.None;

            // The cache and project handler are keyed to this object's container and name, so both
            // must be set after the base constructor has assigned them.
            SnapshotCache = new SnapshotCacheHandler(Container.ContainerReference, Name);
            ProjectHandler = new ProjectHandler(Container.ContainerReference);

            // Events are connected only after Setup is assigned, because ConnectEvents watches
            // Setup.Container.
            ConnectEvents();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Solver setup reference
        /// </summary>
        [Spec(Label = "ROM setup", Group = "ROM", Access = SpecAccess.Enforceable)]
        public DataReference Setup;

        /// <summary>
        /// Action mode
        /// </summary>
        [Spec(Label = "Action Mode", Group = "ROM")]
        public ActionMode ActionMode;

        /// <summary>
        /// Data concerning snapshots
        /// </summary>
        [Spec(Label = "Snapshots", Group = "ROM", IsOptional = true)]
        public SnapshotCacheHandler SnapshotCache;

        /// <summary>
        /// Data concerning loaded roms
        /// </summary>
        [Spec(Label = "Project", Group = "ROM", IsOptional = true)]
        public ProjectHandler ProjectHandler;

        /// <summary>
        /// The unprocessed ROM mesh file, before building the exterior mesh.
        /// </summary>
        [Spec(Label = "Mesh", Group = "ROM", IsOptional = true)]
        public DataReference MeshFile;

        /// <summary>
        /// The processed ROM mesh file, after building the exterior mesh.
        /// </summary>
        [Spec(Label = "Processed Mesh", Group = "ROM", IsOptional = true)]
        public DataReference ProcessedMeshFile;

        /// <summary>
        /// If the system was non-parametrically modified in a way that invalidates the ROM, this data containing outdated ROM data will remain in the server,
        /// on hold for re-validation, in the form of producing ROM parameters, which will report the non-parametric change, via the OutdatedDueToNonParametricChange flag.
        /// If the non-parametric modification is considered insignificant, and the user approves keeping the data, mark the data as valid again via the ContainedApprovedGeneratedData flag.
        /// </summary>
        [Spec(Label = "Outdated due to non-parametric change")]
        public bool OutdatedDueToNonParametricChange = false;

        /// <summary>
        /// If the user approved manually that this generated data is still valid, despite the usual invalidation triggered by OutdatedDueToNonParametricChange, mark it with this flag.
        /// The user can approve the outdated data of the system, in which case, the modified system will produce valid inputs even if its inputs/outputs were modified slightly.
        /// It is up to them to verify that the design points are not unexpectedly modified by unhandled non-parametric data. 
        /// Validity can be rolled back by loading isMainConsumer back into the session as of the last save, or by ignoring the generated data in the consumer.
        /// </summary>
        [Spec(Label = "Contained user-approved generated data")]
        public bool ContainedApprovedGeneratedData = false;

        #endregion

        #region Public Methods
        /// <summary>
        /// Prepares the data to switch to production mode. Includes checks and state assignment
        /// </summary>
        /// <param name="context">Context from which this method is called</param>
        /// <exception cref="Exception">Thrown if data was not properly filled to switch to production</exception>
        public void SwitchToProduction(IFullContext context)
        {
            // Production and consumption exclude each other: once a system consumes an imported
            // model it can never produce snapshots or a mesh.
            if (ActionMode == ActionMode.Consumption)
            {
                throw new Exception(Message.Format("Cannot switch the system {0} back to production, as it is currently in consumption mode.", Name));
            }

            // Switching again to the current mode is a no-op, so the snapshot cache is not saved
            // twice and the added event is not published twice.
            if (ActionMode == ActionMode.Production)
            {
                return;
            }

            // The setup lives in another container, so its result list is read under that
            // container's read lock.
            using (context.ContainerReadLock(Setup.Container))
            {
                var setup = context.Project.TryBind<SetupDataObject>(Setup);
                if (!setup.Setup.Results.Any())
                {
                    throw new Exception(Message.Format(
                        "Cannot switch the system {0} to production mode as no result has been selected.", Name));
                }
            }

            // The parameter check runs only while the feature flag is off; with the flag on, a
            // system with no inputs or outputs may still enter production.
            if (!Features.Current.GetFeatureState("Rom.RemoveParameterLocks").IsEnabled)
            {
                var inputParameters = ParameterHelper.GetAllParametersForSystem(context, Name);

                bool foundInput = false;
                bool foundOutput = false;
                foreach (var parameter in inputParameters)
                {
                    var usage = (Melmedex.ParameterManager.Data.ParameterUsage)GetEntityPropertyQuery.InvokeAndWait(context, parameter, "Usage");
                    if (usage == Melmedex.ParameterManager.Data.ParameterUsage.Input)
                    {
                        foundInput = true;
                    }

                    if (usage == Melmedex.ParameterManager.Data.ParameterUsage.Output)
                    {
                        foundOutput = true;
                    }

                    // Stop scanning once both kinds are found; the remaining usages cannot change
                    // the outcome.
                    if (foundInput && foundOutput)
                    {
                        break;
                    }
                }

                // The three checks are ordered so that a system with no parameters at all gets the
                // broadest message rather than just one of the narrower ones.
                if (!foundInput && !foundOutput)
                {
                    throw new InvalidOperationException(Message.Format("The system {0} does not contain any parameters. It must be parametrized before being used for creating a ROM.", Name));
                }

                if (!foundInput)
                {
                    throw new InvalidOperationException(Message.Format("The system {0} does not contain any input parameters. It must be parametrized before being used for creating a ROM.", Name));
                }

                if (!foundOutput)
                {
                    throw new InvalidOperationException(Message.Format("The system {0} does not contain any output parameters. It must be parametrized before being used for creating a ROM.", Name));
                }
            }

            // The cache is saved before the mode flips, so a failing save leaves the system out of
            // production and the added event unpublished.
            SnapshotCache.Save(context);

            ActionMode = ActionMode.Production;

            new ProducingSolverSystemAddedEvent(Name).PublishAndWait(context);
        }

        /// <summary>
        /// Prepares the data to switch to consumption mode. Includes checks and state assignment
        /// </summary>
        /// <param name="context">Context from which this method is called</param>
        /// <exception cref="Exception">Thrown if data was not properly filled to switch to consumption</exception>
        public void SwitchToConsumption(IFullContext context)
        {
            if (ActionMode == ActionMode.Production)
            {
                throw new Exception(Message.Format("Cannot switch the system {0} to consumption, as it is currently in production mode.", Name));
            }

            if (ActionMode == ActionMode.Consumption)
            {
                return;
            }
            // Consumption needs an imported evaluation archive; without it the mode stays
            // unchanged.
            if (!ProjectHandler.IsReadyForConsumption)
            {
                throw new Exception(Message.Format("Cannot switch the system {0} to consumption, a ROM evaluation archive must be imported first.", Name));
            }

            var idTable = GetParametersSolverIdsQuery.InvokeAndWait(context, Name);

            // The imported model is mapped onto the solver ids of this system's parameters before
            // the mode flips, so a failing mapping leaves the mode at None.
            ProjectHandler.AfterImport(context, idTable);

            ActionMode = ActionMode.Consumption;
        }

        /// <summary>
        /// If a mesh should be created, build its request. Otherwise, return null.
        /// </summary>
        /// <returns>Mesh generation request</returns>
        public MeshRequest GetMeshProductionRequest(IQueryContext context)
        {
            if (ActionMode != ActionMode.Production)
            {
                return null;
            }

            var setup = context.Project.TryBind<SetupDataObject>(Setup);

            // An outdated system always gets a new mesh request, even if mesh files exist;
            // otherwise any existing mesh, raw or processed, suppresses the request.
            if (!OutdatedDueToNonParametricChange)
            {
                if (MeshFile != null || ProcessedMeshFile != null)
                {
                    return null;
                }
            }

            string configPath;
            string exportedMeshPath;
            // Remote evaluators use a fixed name in the system folder; locally only a relative
            // file name is given and the request resolves it. Either way the config file shares
            // the mesh's base name with a different extension.
            if (SolveSettingsHelper.IsDpsRemoteEvaluator())
            {
                exportedMeshPath = GetRemoteMeshPath(context);
                configPath = Path.ChangeExtension(exportedMeshPath, Constants.ConfigurationFileExtension);
            }
            else
            {
                configPath = Path.ChangeExtension("mesh", Constants.ConfigurationFileExtension);
                exportedMeshPath = Path.ChangeExtension("mesh", Constants.MeshFileExtension);
            }

            MeshRequest request = new MeshRequest(Name, configPath, exportedMeshPath);

            // The configuration file is written now, at the path the request resolves, so it
            // exists before the design point update that exports the mesh.
            setup.Setup.WriteMeshConfiguration(request.GetConfigurationFullPath(context));

            return request;
        }

        /// <summary>
        /// If needed for a design point, return a request to create a snapshot. Otherwise, return null.
        /// </summary>
        /// <param name="context">Execution context</param>
        /// <param name="dp">Design point</param>
        /// <returns>Snapshot request</returns>
        public SnapshotRequest GetSnapshotProductionRequest(IQueryContext context, DataReference dp)
        {
            if (ActionMode != ActionMode.Production)
            {
                return null;
            }

            var setup = context.Project.TryBind<SetupDataObject>(Setup);

            // Without selected results there is nothing to put in a snapshot, so no request is
            // made even in production mode.
            if (!setup.Setup.Results.Any())
            {
                return null;
            }

            var cacheEntry = SnapshotCache.Pull(context, dp);

            // A valid cache entry for this design point is reused unless the system is outdated,
            // in which case every design point gets a new snapshot request.
            if (!OutdatedDueToNonParametricChange)
            {
                if (ParameterHelper.IsSnapshotCacheEntryValid(context, Name, cacheEntry))
                {
                    return null;
                }
            }

            string configPath;
            string exportedSnapshotPath;
            if (SolveSettingsHelper.IsDpsRemoteEvaluator())
            {
                exportedSnapshotPath = GetRemoteSnapshotPath(context);
                configPath = Path.ChangeExtension(exportedSnapshotPath, Constants.ConfigurationFileExtension);
            }
            else
            {
                // A fresh GUID per local request keeps snapshots of different design points from
                // overwriting each other, e.g. "<guid>" with the config and snapshot extensions.
                string fileName = Guid.NewGuid().ToString();
                configPath = Path.ChangeExtension(fileName, Constants.ConfigurationFileExtension);
                exportedSnapshotPath = Path.ChangeExtension(fileName, Constants.SnapshotFileExtension);
            }

            var request = new SnapshotRequest(Name, configPath, exportedSnapshotPath, dp);

            setup.Setup.WriteSnapshotConfiguration(request.GetConfigurationFullPath(context));

            return request;
        }

        /// <summary>
        /// Generates the full exterior mesh
        /// </summary>
        /// <param name="context">Execution context</param>
        /// <param name="force">If true, regenerate the mesh, even if it has been already generated.</param>
        /// <returns>True if the mesh was created. False if it was already there and regeneration was not forced.</returns>
        public bool ProcessSolverMesh(IFullContext context, bool force = false)
        {
            // Without force, an existing processed mesh is kept and false is returned; the raw
            // mesh is checked only when processing will actually run.
            if (ProcessedMeshFile != null && !force)
            {
                return false;
            }

            if (MeshFile == null)
            {
                throw new InvalidOperationException("Impossible to process a mesh that was not created yet.");
            }

            string meshFile = Path.ChangeExtension("full_mesh", Constants.MeshFileExtension);
            string outPath = Files.GetFullPath(context, Name, meshFile);

            try
            {
                using (IRomMesh mesh = MeshFactory.LoadMesh(context.Project.FileManager.GetPhysicalFilePath(context, MeshFile)))
                {
                    mesh.BuildExteriorMesh();

                    // A previous full mesh is moved to backup rather than overwritten.
                    if (File.Exists(outPath))
                    {
                        context.Project.FileManager.MoveFileToBackup(outPath);
                    }

                    mesh.Save(outPath);
                }
            }
            catch (Exception e)
            {
                // Any failure in loading, building or saving becomes a CommandFailedException with
                // the original error kept as the inner exception.
                throw new CommandFailedException(Message.Format("Failed to process a mesh file: {0}", e.Message), e);
            }

            // On a forced rerun the file at outPath is replaced in place and the existing
            // registration is kept; it is registered only the first time.
            if (ProcessedMeshFile == null)
            {
                // AssociateFileWithContainerCommand is purposefully not called here, as it is already handled by RegisterFileCommand.
                ProcessedMeshFile = RegisterFileCommand.InvokeAndWait(
                    context,
                    outPath,
                    null,
                    FileTypes.Mesh.GetReference(context));
                if (ProcessedMeshFile == null)
                {
                    throw new CommandFailedException("Failed to register the processed mesh file.");
                }
            }

            return true;
        }

        /// <summary>
        /// Informs the system that a snapshot was imported from a snapshot file
        /// </summary>
        /// <param name="context">Current context</param>
        /// <param name="scalarValues">Input and monitored outputs</param>
        /// <param name="snapshotName">Name of the snapshot file, as imported to project. Temporary file will be deleted after it gets imported.</param>
        public void ImportSnapshot(IFullContext context, Dictionary<object, double> scalarValues, string snapshotName)
        {
            // Snapshots are accepted only in production mode, so a consuming or unset system never
            // gains cache entries.
            if (ActionMode != ActionMode.Production)
            {
                throw new InvalidOperationException(Message.Format("A snapshot can only be added to a solver system producing data for ROM."));
            }

            SnapshotCache.ImportSnapshot(context, scalarValues, snapshotName);
        }

        /// <summary>
        /// Added imported snapshot to the cache
        /// </summary>
        /// <param name="context">Current context</param>
        /// <param name="snapshotName">Name of the snapshot file, as imported to project. Temporary file will be deleted after it gets imported.</param>
        public void RegisterNewSnapshotFile(IFullContext context, string snapshotName)
        {
            if (ActionMode != ActionMode.Production)
            {
                throw new InvalidOperationException(Message.Format("A snapshot can only be registered to a solver system producing data for ROM."));
            }

            SnapshotCache.RegisterNewSnapshotFile(context, snapshotName);
        }

        /// <summary>
        /// Clears generated ROM mesh file
        /// </summary>
        /// <param name="context"></param>
        public void ClearSolverMesh(IFullContext context)
        {
            if (MeshFile != null)
            {
                // Each file is unregistered before its reference is cleared, so a failing
                // unregister leaves the reference in place for a retry.
                UnregisterFileCommand.InvokeAndWait(context, MeshFile, true, true);
                MeshFile = null;
            }

            if (ProcessedMeshFile != null)
            {
                UnregisterFileCommand.InvokeAndWait(context, ProcessedMeshFile, true, true);
                ProcessedMeshFile = null;
            }
        }

        /// <summary>
        /// Clears all data needed for production of ROM data (exterior mesh and snapshots)
        /// </summary>
        /// <param name="context"></param>
        public void ClearSolverProduction(IFullContext context)
        {
            // Unlike ClearAllFiles, this keeps the consumption files and uses ClearCache rather
            // than ClearCacheAndIndex.
            SnapshotCache.ClearCache(context);
            ClearSolverMesh(context);
        }

        /// <summary>
        /// Clears data needed for consumption of ROM evaluations (system matrices, ...)
        /// </summary>
        /// <param name="context"></param>
        public void ClearConsumptionFiles(IFullContext context)
        {
            ProjectHandler.ClearFiles(context);
        }

        /// <summary>
        /// If this system has outdated data due to a non-parametric change previously recorded, approve the data as still valid.
        /// Clear the OutdatedDueToNonParametricChange flag, and set the ContainedApprovedGeneratedData flag.
        /// </summary>
        /// <param name="context"></param>
        public void ApproveNonParametricChangeAsInsignificant(IFullContext context)
        {
            // Nothing happens if the data is already approved and not outdated, so repeated
            // approvals publish no extra status event.
            if (!ContainedApprovedGeneratedData || OutdatedDueToNonParametricChange)
            {
                ContainedApprovedGeneratedData = true;
                OutdatedDueToNonParametricChange = false;
                new DataStatusChangedEvent(Name, OutdatedDueToNonParametricChange, ContainedApprovedGeneratedData).PublishAndWait(context);
            }
        }

        /// <summary>
        /// This method is called before a non-parametric update or copy-paste takes place. Update the data contained by this system accordingly.
        /// </summary>
        /// <param name="context">Execution context</param>
        /// <param name="affectedParameters">List of all parameters being deleted or changed</param>
        public void OnNonParametricChange(IFullContext context, List<DataReference> affectedParameters)
        {
            // Once outdated, further edits change nothing until the data is cleared or approved;
            // deleted parameters are then also not removed from the cache.
            if (OutdatedDueToNonParametricChange)
            {
                // The state is already OutdatedDueToNonParametricChange, so there is nothing more to do.
                return;
            }

            // A system with no mesh, snapshots or imported model has nothing to invalidate.
            if (MeshFile == null && ProcessedMeshFile == null && SnapshotCache.IsEmpty && ProjectHandler.IsEmpty)
            {
                return;
            }

            if (ActionMode == ActionMode.None)
            {
                return;
            }

            List<DataReference> systemInputParameters = ParameterHelper.GetAllParametersForSystem(context, Name).ToList();

            // Affected parameters that no longer belong to the system count as deleted, those
            // still present as changed. For example, with affected {A, B} and system {B, C}, A is
            // deleted and B changed.
            var deletedInputParameters = affectedParameters.Except(systemInputParameters);
            var changedInputParameters = affectedParameters.Intersect(systemInputParameters);

            // Deleted parameters are unused independently of the change
            SnapshotCache.RemoveParameters(context, deletedInputParameters);

            // Changed parameters may invalidate all the saved data
            if (changedInputParameters.Any())
            {
                // Any change to a parameter of the system withdraws an earlier approval as well as
                // marking the data outdated.
                OutdatedDueToNonParametricChange = true;
                ContainedApprovedGeneratedData = false;

                new DataStatusChangedEvent(Name, OutdatedDueToNonParametricChange, ContainedApprovedGeneratedData).PublishAndWait(context);
            }
        }

        /// <summary>
        /// Method called every time a new design point is updated with this system data
        /// </summary>
        /// <param name="context">Context from which this method is called</param>
        public void OnDesignPointUpdate(IFullContext context, DataReference designPoint)
        {
            if (ActionMode != ActionMode.Production)
            {
                return;
            }

            // Outdated data is cleared before the cache takes the new design point, so stale
            // snapshots are never mixed with new ones.
            ClearProductionIfOutdated(context);

            SnapshotCache.Update(context, designPoint);

            // The local evaluator leaves files under per-design-point names; they are moved to
            // unique names in the system folder before being registered.
            if (SolveSettingsHelper.IsDpsLocalComputer())
            {
                String snapshotPath = GetLocalSnapshotPath(context, designPoint.Name);
                if (File.Exists(snapshotPath))
                {
                    string newSnapshotFileName = Path.ChangeExtension(Guid.NewGuid().ToString(), Constants.SnapshotFileExtension);
                    File.Move(
                        snapshotPath,
                        Files.GetSystemFullPath(context, Name, newSnapshotFileName));
                    OnNewSnapshot(context, designPoint, newSnapshotFileName);
                }

                String meshPath = GetLocalMeshPath(context, designPoint.Name);
                if (File.Exists(meshPath))
                {
                    // Only the first mesh is kept; later local meshes are deleted. The return also
                    // ends the method, which is safe because the mesh is handled last.
                    if (MeshFile != null)
                    {
                        // MoveFileToBackup is not used here intentionally, as the mesh doesn't really need to be saved.
                        File.Delete(meshPath);
                        return;
                    }
                    else
                    {
                        string newMeshFileName = Path.ChangeExtension("mesh", Constants.MeshFileExtension);
                        File.Move(
                            meshPath,
                            Files.GetSystemFullPath(context, Name, newMeshFileName));
                        OnNewMesh(context, newMeshFileName);
                    }
                }
            }
        }

        /// <summary>
        /// Handles search of exported mesh, and and registration of mesh in the data model. Should be called at the end of a design point update, after exporting the mesh.
        /// </summary>
        /// <param name="context">Context from which this method is called</param>
        /// <param name="request">Mesh export request</param>
        public void OnNewMesh(IFullContext context, MeshRequest request)
        {
            string configPath = request.GetConfigurationFullPath(context);
            // The configuration file written with the request is no longer needed once the export
            // has run.
            if (File.Exists(configPath))
            {
                File.Delete(configPath);
            }

            OnNewMesh(context, request.OutputFileName);
        }

        /// <summary>
        /// Handles search of exported mesh, and and registration of mesh in the data model. Should be called at the end of a design point update, after exporting the mesh.
        /// </summary>
        /// <param name="context">Context from which this method is called</param>
        /// <param name="meshFileName">Mesh file name in system folder</param>
        public void OnNewMesh(IFullContext context, string meshFileName)
        {
            string meshPath = Files.GetSystemFullPath(context, Name, meshFileName);
            if (File.Exists(meshPath))
            {
                // Registering with a null container puts the file in a temporary container; the
                // association below moves it to this system's container.
                MeshFile = RegisterFileCommand.InvokeAndWait(
                    context,
                    meshPath,
                    null, // automatically sets a temporary container
                    FileTypes.Mesh.GetReference(context));
                if (MeshFile == null)
                {
                    throw new Exception(string.Format("Failed to register the mesh file {0}.", meshFileName));
                }

                // removed association with temporary container
                AssociateFileWithContainerCommand.InvokeAndWait(context, MeshFile, Container.ContainerReference);
            }
            else
            {
                // A missing mesh only warns, so the design point update continues and MeshFile
                // keeps its earlier value.
                string message = Message.Format("During a design point update, the ROM mesh {0} from the system {1} was missing.", meshFileName, Name);
                Session.PublishMessage(context, MessageType.Warning, "ROMMeshMissing", "ROM", message);
            }
        }

        /// <summary>
        /// Handles registration of snapshot in the cache. Should be called at the end of a design point update, after exporting the snapshot.
        /// </summary>
        /// <param name="context">Context from which this method is called</param>
        /// <param name="request">Snapshot export request</param>
        public void OnNewSnapshot(IFullContext context, SnapshotRequest request)
        {
            string configPath = request.GetConfigurationFullPath(context);
            if (File.Exists(configPath))
            {
                File.Delete(configPath);
            }

            OnNewSnapshot(context, request.DesignPoint, request.OutputFileName);
        }

        /// <summary>
        /// Handles registration of snapshot in the cache. Should be called at the end of a design point update, after exporting the snapshot.
        /// </summary>
        /// <param name="context">Context from which this method is called</param>
        /// <param name="snapshotFileName">Snapshot file name in system folder</param>
        public void OnNewSnapshot(IFullContext context, DataReference designPoint, string snapshotFileName)
        {
            // Clearing runs before the push, so a snapshot produced for outdated data starts a
            // fresh cache instead of joining stale entries.
            ClearProductionIfOutdated(context);

            if (File.Exists(Files.GetSystemFullPath(context, Name, snapshotFileName)))
            {
                SnapshotCache.Push(context, designPoint, snapshotFileName);
            }
            else
            {
                string message = Message.Format("During a design point update, the ROM snapshot {0} from the system {1} was missing.", snapshotFileName, Name);
                Session.PublishMessage(context, MessageType.Warning, "ROMSnapshotMissing", "ROM", message);
            }
        }

        /// <summary>
        /// If the OutdatedDueToNonParametricChange flag is active, clear the snapshot cache and mesh, then clear the flag.
        /// </summary>
        /// <param name="context">Execution context</param>
        private void ClearProductionIfOutdated(IFullContext context)
        {
            // Only production data is cleared here; a consuming system keeps its outdated flag
            // until the user approves it.
            if (OutdatedDueToNonParametricChange && ActionMode == ActionMode.Production)
            {
                // Users are told that ROM evaluation is disabled when an imported model is
                // present, before the production data is cleared.
                if (!ProjectHandler.IsEmpty)
                {
                    Session.PublishMessage(context, MessageType.Info, "ROMConsumptionDisabled", "ROM", Message.Format("Due to a non parametric change affecting the system {0}, the ROM evaluation was disabled for this system.", Name), "");
                }

                ClearSolverProduction(context);

                ContainedApprovedGeneratedData = false;
                OutdatedDueToNonParametricChange = false;

                new DataStatusChangedEvent(Name, OutdatedDueToNonParametricChange, ContainedApprovedGeneratedData).PublishAndWait(context);
            }
        }

        /// <summary>
        /// Clears all files associated with this solver system (cache, mesh and consumption files)
        /// </summary>
        /// <param name="context"></param>
        public void ClearAllFiles(IFullContext context)
        {
            // Unlike ClearSolverProduction, this also clears the cache index and the consumption
            // files; it is used when the setup is deleted.
            SnapshotCache.ClearCacheAndIndex(context);
            ClearSolverMesh(context);
            ClearConsumptionFiles(context);
        }

        /// <summary>
        /// Gets the snapshot to be used on DPS remote evaluators
        /// </summary>
        /// <param name="context">Execution context</param>
        /// <returns>Path for the snapshot in DPS remote evaluator folder</returns>
        public string GetRemoteSnapshotPath(IQueryContext context)
        {
            string snapshotName = Path.ChangeExtension("remote_snapshot", Constants.SnapshotFileExtension);

            return Files.GetSystemFullPath(context, Name, snapshotName);
        }

        /// <summary>
        /// Gets the snapshot to be used on the local DPS evaluator
        /// </summary>
        /// <param name="context">Execution context</param>
        /// <param name="dpName">Name of the design point</param>
        /// <returns>Path for the snapshot in system folder</returns>
        public string GetLocalSnapshotPath(IQueryContext context, string dpName)
        {
            // The design point name keeps local files of different design points apart, e.g.
            // "remote_snapshot_DP1" plus the snapshot extension.
            string snapshotName = Path.ChangeExtension("remote_snapshot" + "_" + dpName, Constants.SnapshotFileExtension);

            return Files.GetSystemFullPath(context, Name, snapshotName);
        }

        /// <summary>
        /// Gets the mesh to be used on DPS remote evaluators
        /// </summary>
        /// <param name="context">Execution context</param>
        /// <returns>Path for the ROM mesh in DPS remote evaluator folder</returns>
        public string GetRemoteMeshPath(IQueryContext context)
        {
            string meshName = Path.ChangeExtension("remote_mesh", Constants.MeshFileExtension);

            return Files.GetSystemFullPath(context, Name, meshName);
        }

        /// <summary>
        /// Gets the mesh to be used on the local DPS evaluator
        /// </summary>
        /// <param name="context">Execution context</param>
        /// <param name="dpName">Name of the design point</param>
        /// <returns>Path for the ROM mesh in system folder</returns>
        public string GetLocalMeshPath(IQueryContext context, string dpName)
        {
            string meshName = Path.ChangeExtension("remote_mesh" + "_" + dpName, Constants.MeshFileExtension);

            return Files.GetSystemFullPath(context, Name, meshName);
        }

        /// <summary>
        /// Register the supplied files to be used by this system in consumption mode. At least one ROM file must be provided.
        /// </summary>
        /// <param name="context">Execution context</param>
        /// <param name="files">Files that should be registered</param>
        public void RegisterFilesForConsumption(IFullContext context, List<string> files)
        {
            // The first file ending in the mesh extension is the model mesh; all other files,
            // including any further mesh files, go to the project handler.
            string meshFile = files.FirstOrDefault(file => file.EndsWith(Constants.MeshFileExtension));

            if (!string.IsNullOrWhiteSpace(meshFile))
            {
                // We pass the temporary container at the moment so that it automatically registers the file AND sets it to the temporary container.
                // We need the temporary container to write the model before this
                ProcessedMeshFile = RegisterFileCommand.InvokeAndWait(context, meshFile, null, FileTypes.Mesh.GetReference(context));
                if (ProcessedMeshFile == null)
                {
                    throw new Exception(string.Format("Failed to register the mesh file {0}.", meshFile));
                }
                // This additionally removes the register to the temporary container
                AssociateFileWithContainerCommand.InvokeAndWait(context, ProcessedMeshFile, Container.ContainerReference);
                // The mesh is taken out of the caller's list so it is not also registered as a ROM
                // file; this changes the list passed in.
                files.Remove(meshFile);
            }

            ProjectHandler.SetRomFiles(context, files);
        }

        /// <summary>
        /// Generates a snapshot based on a given design point with ROM results, that can be imported into a ROM producing project.
        /// </summary>
        /// <param name="context">Execution context</param>
        /// <param name="dp">The design point to be used as reference</param>
        /// <returns>The full path to the snapshot</returns>
        public string CreateSnapshotBasedOnRomEvaluation(IFullContext context, DataReference dp)
        {
            if (ActionMode != ActionMode.Consumption)
            {
                return null;
            }

            // In consumption, outdated data must be approved before the model can produce
            // snapshots.
            if (OutdatedDueToNonParametricChange)
            {
                throw new Exception(Message.Format("The system {0} was modified non-parametrically. Its modifications must be approved manually before using the ROM.", Name));
            }

            string fileName = Path.ChangeExtension(Guid.NewGuid().ToString(), Constants.SnapshotFileExtension);
            // The snapshot goes to the project's temporary directory under a GUID name, so
            // repeated calls never collide.
            string path = Path.Combine(context.Project.FileManager.GetProjectTemporaryDirectoryPath(), fileName);

            ProjectHandler.CreateSnapshotBasedOnRomEvaluation(context, dp, path);

            return path;
        }

        #endregion



        #region Protected Methods

        /// <summary>
        /// Called after construction or after deserialization to resume a partially serialized data object
        /// </summary>
        /// <param name="context">Context</param>
        protected override void OnLoad(PersistenceContext context)
        {
            // Handlers are resumed before events are connected, so no setup-deletion event reaches
            // them before they are ready.
            SnapshotCache.Resume(context.CommandContext);
            ProjectHandler.Resume(context.CommandContext);

            ConnectEvents();

            base.OnLoad(context);
        }

        /// <summary>
        /// Called before project shutdown, for subscription cleanup maybe
        /// </summary>
        public override void ShutdownDataObject()
        {
            // Events are disconnected first, so a deletion event during shutdown cannot touch
            // handlers that are already disposed.
            DisconnectEvents();
            SnapshotCache.Dispose();
            ProjectHandler.Dispose();

            base.ShutdownDataObject();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Subscribes the class to solver events
        /// </summary>
        private void ConnectEvents()
        {
            _solverContainerEventSource.Connect();
            _solverContainerEventSource.WatchedContainer = Setup.Container;
            _solverContainerEventSource.ContainerDeleted += OnSetupContainerDeleted;
            _solverContainerEventSource.EntitiesDeleted += OnSetupContainerEntitiesDeleted;
        }

        /// <summary>
        /// Unsubscribes the class from solver events
        /// </summary>
        private void DisconnectEvents()
        {
            _solverContainerEventSource.Disconnect();
            _solverContainerEventSource.ContainerDeleted -= OnSetupContainerDeleted;
            _solverContainerEventSource.EntitiesDeleted -= OnSetupContainerEntitiesDeleted;
        }

        /// <summary>
        /// Method called after a set of entities is deleted from the solver setup
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="entitiesDeletedEventArgs">Event arguments</param>
        private void OnSetupContainerEntitiesDeleted(object sender, EntitiesEventArgs entitiesDeletedEventArgs)
        {
            // Only the deletion of the referenced setup entity matters; other deletions in the
            // same container are ignored.
            if (entitiesDeletedEventArgs.Entities.Contains(Setup))
            {
                OnSetupDeleted(entitiesDeletedEventArgs.Context);
            }
        }

        /// <summary>
        /// Method called after solver setup is deleted
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="commandEventArgs">Event arguments</param>
        private void OnSetupContainerDeleted(object sender, CommandEventArgs commandEventArgs)
        {
            OnSetupDeleted(commandEventArgs.Context);
        }

        /// <summary>
        /// Method called after the solver setup is deleted. Takes care of cleanup of associated ROM data.
        /// </summary>
        /// <param name="context"></param>
        private void OnSetupDeleted(IFullContext context)
        {
            // Files are cleared while this object is still registered, and the removed event is
            // published after deletion, only for a producing system.
            ClearAllFiles(context);

            // The object is deleted from its own container under that container's write lock.
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                Container.DeleteDataObject(this);
            }

            if (ActionMode == ActionMode.Production)
            {
                new ProducingSolverSystemRemovedEvent(Name).PublishAndWait(context);
            }
        }

        #endregion


        #region Static Methods

        /// <summary>
        /// Provides all existing solver system handlers for current project
        /// </summary>
        /// <param name="context">Context</param>
        /// <returns>All existing solver system handlers</returns>
        public static IEnumerable<SolverSystemHandlerDataObject> GetAllSolverSystemHandlers(IQueryContext context)
        {
            var rc = RegistrationContainer.GetInstance(context);
            // Without a registration container there are no handlers, so an empty sequence is
            // returned rather than null.
            if (rc == null)
            {
                return Enumerable.Empty<SolverSystemHandlerDataObject>();
            }

            return rc.GetDataObjectsByType<SolverSystemHandlerDataObject>();
        }
        /// <summary>
        /// Provides a specific solver system handler, if it exists
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="id">System name</param>
        /// <returns>Specified solver system handler or null</returns>
        public static SolverSystemHandlerDataObject GetSolverSystemHandler(IQueryContext context, string id)
        {
            RegistrationContainer rc = RegistrationContainer.GetInstance(context);
            if (rc == null)
            {
                return null;
            }

            SolverSystemHandlerDataObject ret;
            // Handlers are looked up by entity type and system name, so a name is unique for each
            // system.
            if (rc.TryGetDataObject(new TypeNamePair(EntityTypeString, id), out ret))
            {
                return ret;
            }

            return null;
        }

        #endregion
    }
}
