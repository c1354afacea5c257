/*
 * Keeps track of the mesh a Polyflow setup container uses, which comes either from a registered
 * file held in File or from an upstream system reached through Entity and ConnectionKey.
 * UpdateFromUpstreamContainers drives a refresh in three steps. UpdateUpstreamConnections picks
 * one upstream source and acquires a connection key. UpstreamChanged retrieves the upstream data
 * and either rebuilds the MeshFiles options from an upstream PolyflowPost or hashes and converts a
 * mesher's transfer file. CompareHashCodes then checks the result against OldMshHashCode. The
 * object also serves downstream requestors through AcquireMeshConnection and RetrieveData, which
 * share the DataConnections table.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.IO;
using System.Reflection;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;


namespace Melmedex.Polyflow
{
    /// <summary>
    /// Registers the class as a data entity under the Type name, with member applicability decided
    /// by PolyflowMeshMemberApplicabilityHandler.
    /// </summary>
    [DataEntity(PolyflowMesh.Type, MemberApplicabilityHandler = typeof(
        PolyflowMeshMemberApplicabilityHandler),
        Exposure = ExposureLevel.Basic)]
    public class PolyflowMesh : PFLDataObject
    {
        public const string Type = "PolyflowMesh";

        #region enums

        /// <summary>
        /// The option labels pair with the enum values by position: the first label shows for
        /// NoUpstreamMeshFile and the second for SingleMeshFile.
        /// </summary>
        [Spec(OptionLabels = new string[] { "No mesh import from upstream system",
                             "Select a Polyflow mesh file" })]
        public enum MeshRestartModeEnum
        {
            NoUpstreamMeshFile = 0,
            SingleMeshFile,
        }

        /// <summary>
        /// Labels pair with the values by position. In UpstreamChanged, a .poly transfer file is
        /// run through ConvertPolycemFile in Convert mode, while Direct mode backs up existing
        /// files and sets the file as the mesh as it is.
        /// </summary>
        [Spec(OptionLabels = new string[] { "Direct Reading",
                                            "Preliminary Conversion" })]
        public enum eMeshReading
        {
            Direct = 0,
            Convert
        }
        #endregion

        #region Member declarations



        /// <summary>
        /// Reference to the registered mesh file. getMshFileName falls back to its Location when no
        /// upstream mesh is selected, and SetFile, ResetMesh, DuplicateFiles and
        /// RemapFileReferences replace or clear it.
        /// </summary>
        [Spec(Label = "File", Access = SpecAccess.ReadOnly)]
        public DataReference File;

        /// <summary>
        /// Upstream data reference the mesh connection was acquired on. It is set by
        /// UpdateUpstreamConnections and cleared together with ConnectionKey by
        /// ReleaseUpstreamDataConnection.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference Entity;

        /// <summary>
        /// Result key of the upstream mesh chosen from the PolyflowPost results. getMshFileName and
        /// doesMeshExist resolve it through PolyflowPost.GetResults, and UpdateMeshList defaults it
        /// to the last option when it is empty.
        /// </summary>
        [Spec(Label = "OldMeshFile", Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Internal)]
        public string OldMeshFileKey;


        private MeshRestartModeEnum _meshRestartMode;
        /// <summary>
        /// Baseline that Mesh_PropertiesModified restores when a restart mode change is refused; it
        /// is captured in the named constructor.
        /// </summary>
        private MeshRestartModeEnum _oldMeshRestartMode;
        private string _OldMshHashCode;
        private string _OldPolyHashCode;

        private Dictionary<string, List<Guid>> _dataConnections;

        /// <summary>
        /// Access the data object containing information about data reference connections. Key is the design information
        /// type. Value is a list of GUIDs that have been issued that are associated with that type.
        /// </summary>
        [Spec(Usage = Melmedex.Core.DataSpecs.SpecUsage.MergeInput, Exposure = ExposureLevel.Internal)]
        public Dictionary<string, List<Guid>> DataConnections
        {
            get { return _dataConnections; }
            set { _dataConnections = value; }
        }

        /// <summary>
        /// Exposes the SHA1 of the resolved mesh file written by UpdateHashCode and checked by
        /// CompareHashCodes; ResetMesh clears it through this property.
        /// </summary>
        [Spec(Label = "OldMshHashCode", Exposure = ExposureLevel.Internal)]
        public string OldMshHashCode
        {
            get { return _OldMshHashCode; }
            set { _OldMshHashCode = value; }
        }

        /// <summary>
        /// Exposes the hash of the last mesher transfer file that UpstreamChanged sent to
        /// conversion; new transfer files are compared against it to decide whether to convert
        /// again.
        /// </summary>
        [Spec(Label = "OldPolyHashCode", Exposure = ExposureLevel.Internal)]
        public string OldPolyHashCode
        {
            get { return _OldPolyHashCode; }
            set { _OldPolyHashCode = value; }
        }

        /// <summary>
        /// Key issued by the upstream Entity's AcquireDataConnection. Guid.Empty means no
        /// connection is held: UpstreamChanged then falls back to SetMeshToProjectDefault and
        /// ReleaseUpstreamDataConnection does nothing.
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec(Exposure = ExposureLevel.Internal)]
        public Guid ConnectionKey = Guid.Empty;

        /// <summary>
        /// UpdateMeshList sets this to SingleMeshFile when upstream meshes exist. It goes back to
        /// NoUpstreamMeshFile when none exist or when SetMeshToProjectDefault runs.
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec(Label = "Import Option", Usage = SpecUsage.MergeInput,
        Exposure = ExposureLevel.Internal, Default = MeshRestartModeEnum.NoUpstreamMeshFile)]
        public MeshRestartModeEnum MeshRestartMode
        {
            get { return _meshRestartMode; }
            set { _meshRestartMode = value; }
        }

        /// <summary>
        /// Backing field for the selected mesh option. Mesh_PropertiesModified compares its first
        /// element with OldMeshFileKey, and SetMeshToProjectDefault writes a single undefined entry
        /// into it.
        /// </summary>
        string[] meshFiles;
        [Melmedex.Core.DataSpecs.Spec(Label = "Select Mesh", IsMultiSelect = false,
            Usage = SpecUsage.MergeInput, Exposure = ExposureLevel.Internal)]
        public string[] MeshFiles
        {
            get { return meshFiles; }
            set { meshFiles = value; }
        }

        /// <summary>
        /// UpdateMeshList sets this true when the upstream post has mesh results and false
        /// otherwise. Together with OldMeshFileKey and Entity, it decides whether getMshFileName
        /// and doesMeshExist use the upstream result.
        /// </summary>
        public bool _upstream_mesh_available;
        [Melmedex.Core.DataSpecs.Spec(Exposure = ExposureLevel.Internal)]
        public bool upstream_mesh_available
        {
            get { return _upstream_mesh_available; }
            set { _upstream_mesh_available = value; }
        }

        eMeshReading _mshReading;
        eMeshReading _oldMshReading;

        /// <summary>
        /// Chooses how a .poly transfer file is loaded in UpstreamChanged, and which current file
        /// extension still forces reconversion when hashes match.
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec(Label = "Mesh loading", Usage = SpecUsage.MergeInput,
            Exposure = ExposureLevel.Basic, Default = eMeshReading.Direct,
            Access = SpecAccess.ReadOnly, Group = "Mesh Transfer")]
        public eMeshReading MeshReadingMode
        {
            get { return _mshReading; }
            set 
            { 
                // The value is stored before CheckAndModifyState runs, because that check compares
                // the new field value with the stored old mode.
                _mshReading = value;
                CheckAndModifyState();
            }
        }

        /// <summary>
        /// Stored previous reading mode; CheckAndModifyState flags a refresh when MeshReadingMode
        /// differs from it.
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec(Label = "Mesh loading", Usage = SpecUsage.MergeInput,
            Exposure = ExposureLevel.Internal, Default = eMeshReading.Direct,
            Access = SpecAccess.ReadOnly, Group = "Mesh Transfer")]
        public eMeshReading OldMeshReadingMode
        {
            get { return _oldMshReading; }
            set { _oldMshReading = value; }
        }

        /// <summary>
        /// Check whether the mesh transfer mode (option distinguishing msh to poly
        /// automatic convert (GUI) from msh2poly (TGrid JOB))
        /// </summary>
        public void CheckAndModifyState()
        {
            // Only an Entity living in a container named Mesh is considered, and only when the
            // reading mode differs from the old one. Setting RefreshRequired and signalling the
            // container marks the mesh for refresh.
            if (Entity != null && Entity.Container.Name == "Mesh" && _mshReading !=
                _oldMshReading)
            {
                State = ProjectSchematic.State.RefreshRequired;
                Container.SignalModified();
            }
        }

        #endregion

        /// <summary>
        /// Returns the location of the current mesh file: the selected upstream result file when an
        /// upstream mesh is available, otherwise the location of the registered mesh file.
        /// </summary>
        /// <param name="context">The query/command context.</param>
        /// <returns>name of the mesh file, or null if none is found</returns>
        public string getMshFileName(IQueryContext context)
        {
            // The upstream path needs an available upstream mesh, a chosen result key and a
            // connected Entity. If the PolyflowPost lookup returns null, the method falls through
            // to the registered file instead of failing.
            if (upstream_mesh_available && !String.IsNullOrEmpty(OldMeshFileKey) &&
                Entity != null)
            {
                PolyflowPost polyflowPost = (PolyflowPost)(Utilities.GetPolyflowPostObject(Entity.Container, context));
                if (polyflowPost != null)
                    return polyflowPost.GetResults(context, OldMeshFileKey);
            }

            if (File != null)
            {
                try
                {
                    // The File container is read-locked while its Location property is read. Any
                    // exception is logged and turned into a null result, so callers see the same
                    // value as for a missing file.
                    using (context.ContainerReadLock(this.File.Container))
                    {
                        return (string)(context.Project.GetProperty(this.File, "Location"));
                    }
                }
                catch (Exception ex2)
                {
                    System.Console.WriteLine(" Exception catched: " + ex2.Message);
                    return null;
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Instantiate the class
        /// </summary>
        /// <param name="container">The data object container that contains this object</param>
        public PolyflowMesh(DataObjectContainer container) : base(container)
        {
            System.Console.WriteLine(" PolyflowMesh creator I ");
            System.Console.WriteLine(" _OldPolyHashCode = " + _OldPolyHashCode);

            // A new object starts with the undefined mesh option list, no upstream mesh and
            // NoUpstreamMeshFile mode.
            SetMeshToProjectDefault();
        }

        public PolyflowMesh(string name, DataObjectContainer container)
            : base(container)
        {
            System.Console.WriteLine(" PolyflowMesh creator II ");
            // This constructor skips SetMeshToProjectDefault. It only records the current restart
            // mode as the baseline that Mesh_PropertiesModified restores on a refused change.
            _oldMeshRestartMode = this.MeshRestartMode;
        }

        /// <summary>
        /// Set up the events that will recognise property modifications performed by
        /// users and perform actions when they occur.
        /// </summary>
        public void ConnectPropertiesModifiedEvent()
        {
            // Mesh_PropertiesModified is subscribed only here, so its busy checks on MeshFiles and
            // MeshRestartMode apply only after this has been called.
            PropertiesModified += new PropertiesModifiedHandler(Mesh_PropertiesModified);
        }

        /// <summary>
        /// Recalculate the hash code when the data is imported from a file.
        /// </summary>
        public void UpdateHashCode(Melmedex.Core.Commands.IFullContext context)
        {
            // The hash is computed outside the lock, from whichever file getMshFileName resolves
            // (upstream result or registered file). Only the stored value is written under the
            // container's write lock.
            string mshFileName = getMshFileName(context);
            string hashCode = Utilities.getSHA1Hash(mshFileName);

            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                System.Console.WriteLine(" updating msh hash code = " + hashCode);
                System.Console.WriteLine(" mesh file = " + mshFileName);

                _OldMshHashCode = hashCode;
            }
        }

        /// <summary>
        /// Hashes the currently resolved mesh file and compares it with the value recorded by
        /// UpdateHashCode. UpdateFromUpstreamContainers inverts this result to report a modified
        /// mesh.
        /// </summary>
        public bool CompareHashCodes(IQueryContext context)
        {
            return Utilities.compareFileAgainstSHA1HashCode(getMshFileName(context),
                _OldMshHashCode);
        }

        #region Mesh Reference Handling

        /// <summary>
        /// Decouples this PolyflowMesh from a file it may be associated with, making it referenceless.
        /// </summary>
        /// <param name="context">The query/command context.</param>
        public void Unlink(IFullContext context)
        {
            DataReference meshRef = null;
            // The File property is fetched under a read lock, and the unregister command then runs
            // without that lock held. Nothing happens when no file is registered.
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                meshRef = (DataReference)this.GetProperty("File");
            }
            if (meshRef != null)
            {
                UnregisterFileCommand.InvokeAndWait(context, meshRef, true, true);
            }
        }

        /// <summary>
        /// The comparison is exact string equality with the resolved name, so an identical name
        /// returns at once without relinking. An upstream result name counts as the current name
        /// just as a registered file does.
        /// </summary>
        public void SetFile(string fileName, IFullContext context)
        {
            string currentFileName = getMshFileName(context);
            if (fileName == currentFileName)
                return;

            // An empty current name means nothing is resolved, so there is nothing to unregister
            // before linking the new file.
            if (!string.IsNullOrEmpty(currentFileName))
                Unlink(context);

            // The existing registration is looked up first, so a file the project already knows is
            // reused instead of registered again with the PolyflowMsh type.
            DataReference meshFileType = GetFileTypeQuery.InvokeAndWait(context, "PolyflowMsh");
            DataReference meshDataRef = GetRegisteredFileQuery.InvokeAndWait(context, fileName);
            if (meshDataRef == null)
            {
                meshDataRef = RegisterFileCommand.InvokeAndWait(context,
                    fileName, null, meshFileType);
            }

            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                this.SetProperty("File", meshDataRef);
            }

            // this will cause the file to be cached...and result in the file being availble
            // within a design point.
            AssociateFileWithContainerCommand.InvokeAndWait(context, meshDataRef,
                this.Container.ContainerReference);
            // The project is signalled under the container's write lock, and only after the file
            // has been associated with the container.
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                context.Project.SignalModified(this.Container.ContainerReference);
            }
        }

        /// <summary>
        /// Clears the registered mesh. It detaches the file from this container, unregisters it,
        /// nulls File and deletes the file from disk. OldMshHashCode and OldMeshFileKey are cleared
        /// even when no file was registered.
        /// </summary>
        public void ResetMesh(IFullContext context)
        {
            // The name is resolved before File is cleared, since afterwards the registered
            // Location can no longer be reached through File.
            string meshFileName = getMshFileName(context);
            DataReference meshDataRef = null;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                meshDataRef = (DataReference)this.GetProperty("File");
            }
            if (meshDataRef != null)
            {
                DisassociateFileWithContainerCommand.InvokeAndWait(context,
                    meshDataRef, this.Container.ContainerReference);
                UnregisterFileCommand.InvokeAndWait(context, meshDataRef, true,
                    true);

                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    File = null;
                }
                System.Console.WriteLine("deleting file : " + meshFileName);
                // File.Delete does nothing for a path that does not exist, but throws for a null
                // or empty path.
                System.IO.File.Delete(meshFileName);
            }
            OldMshHashCode = null;
            OldMeshFileKey = null;
        }

        #endregion

        #region upstream mesh checking

        /// <summary>
        /// Runs the full refresh. It reacquires or releases the upstream connection from the
        /// current source containers, lets UpstreamChanged pull or convert the mesh, then compares
        /// the resolved file with OldMshHashCode.
        /// </summary>
        public bool UpdateFromUpstreamContainers(IFullContext context, string workDir)
        {
            System.Console.WriteLine("in PolyflowMesh.UpdateFromUpstreamContainers");
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(
                context, this.Container.ContainerReference);

            System.Console.WriteLine(" Calling mesh.UpdateUpstreamConnections ... ");
            // this method acquires or releases data connections
            this.UpdateUpstreamConnections(context, sources);
            // this method retrieve mesh (if any) from upstream system
            System.Console.WriteLine(" Calling mesh.UpstreamChanged ... ");
            this.UpstreamChanged(context);

            // This holds the raw CompareHashCodes result, and the method returns its negation, so
            // true is returned exactly when CompareHashCodes returns false.
            bool bMeshModified = this.CompareHashCodes(context);

            System.Console.WriteLine("out of PolyflowMesh.UpdateFromUpstreamContainers");
            if (!bMeshModified)
                System.Console.WriteLine("Mesh modified!");

            // return True if modified, false if not
            return !bMeshModified;
        }

        /// <summary>
        /// With an upstream mesh selected and its post found, the result file must exist on disk.
        /// Otherwise a non-null File is enough, and its file on disk is not checked.
        /// </summary>
        public bool doesMeshExist(IQueryContext context)
        {
            if (upstream_mesh_available == true && !String.IsNullOrEmpty(OldMeshFileKey) &&
                Entity != null)
            {
                PolyflowPost polyflowPost = (PolyflowPost)(Utilities.GetPolyflowPostObject(Entity.Container,
                    context));
                if (polyflowPost != null)
                {
                    string meshFileName = polyflowPost.GetResults(context, OldMeshFileKey);
                    if (System.IO.File.Exists(meshFileName))
                        return true;
                    else
                        return false;
                }
            }

            if (File != null)
                return true;
            else
                return false;
        }

        // this method returns false when no mesh provider exists
        public bool doesMeshProviderExist(IQueryContext context)
        {
            // Uses the same source selection as UpdateUpstreamConnections but changes no
            // connection. It returns true only when one of the four recognised source keys is
            // present with at least one container.
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait
                (context, this.Container.ContainerReference);

            if (sources.Count == 0)
            {
                System.Console.WriteLine(" No Mesher or Polyflow Solution found in upstream" +
                    " sources of Polyflow setup [msg1]");
                return false;
            }

            string dataSourceName = null;

            foreach (string key in sources.Keys)
            {
                System.Console.WriteLine(" found source [" + key + "]");
            }

            // The loop stops at the first key, in dictionary enumeration order, that matches any
            // of the four names, so the order of the if branches sets no priority among them.
            foreach (string key in sources.Keys)
            {
                System.Console.WriteLine(" in UpdateUpstreamConnections, found dataSources.Key = " +
                    key);
                {
                    if (key == "SimulationGeneratedMesh")
                    {
                        dataSourceName = key;
                        break;
                    }
                    else if (key == "PolyflowSolution")
                    {
                        dataSourceName = key;
                        break;
                    }
                    else if (key == "PolyflowTransferMesh")
                    {
                        dataSourceName = key;
                        break;
                    }
                    else if (key == "FluentTGridMesh")
                    {
                        dataSourceName = key;
                        break;
                    }
                }
            }

            if (String.IsNullOrEmpty(dataSourceName))
            {
                System.Console.WriteLine(" No Mesher or Polyflow Solution found in upstream" +
                    " sources of Polyflow setup [msg2]");
                return false;
            }

            //here, the assomption is ... only one upstream cell is connected!
            DataContainerReference dataContainerReference = null;
            // Only the first container listed under the chosen key is considered.
            if (sources[dataSourceName].Count > 0)
            {
                dataContainerReference = sources[dataSourceName][0];
            }

            if (dataContainerReference == null)
            {
                System.Console.WriteLine(" No Mesher or Polyflow Solution found in upstream" +
                    " sources of Polyflow setup [msg3]");
                return false;
            }

            return true;
        }


        /// <summary>
        /// Chooses one upstream source container, finds its mesh entity and moves the held
        /// connection to it. Each early exit (no sources, no recognised key, empty container list)
        /// releases the existing connection first.
        /// </summary>
        public void UpdateUpstreamConnections(IFullContext context, SourceContainerDictionary
            dataSources)
        {
            if (dataSources.Count == 0)
            {
                System.Console.WriteLine(" No Mesher cell or Polyflow Solution cell found in" +
                    " upstream sources of Polyflow setup cell [msg1]");
                this.ReleaseUpstreamDataConnection(context);
                return;
            }

            // for each of container source ids, check for the correct information type

            //here, 2 cases are allowed :
            // case a : mesher container is allowed to directly provide the mesh
            // case b : a Polyflow solution container is also allowed to provide a mesh

            string cellType = null;
            // the new case' flag is: hasPolyflowMesher
            int hasPolyflowMesher = 0;

            foreach (string key in dataSources.Keys)
            {
                System.Console.WriteLine(" found source [" + key + "]");
            }

            hasPolyflowMesher = 0;
            // hasPolyflowMesher marks the Polyflow-to-Polyflow case (PolyflowSolution or
            // PolyflowTransferMesh keys). As in doesMeshProviderExist, the first recognised key in
            // enumeration order wins.
            foreach (string key in dataSources.Keys)
            {
                System.Console.WriteLine(" in UpdateUpstreamConnections, found dataSources.Key = "
                    + key);
                {
                    if (key == "SimulationGeneratedMesh")
                    {
                        cellType = key;
                        break;
                    }
                    else if (key == "FluentTGridMesh")
                    {
                        cellType = key;
                        break;
                    }
                    // new case for polyflow to polyflow transfer ...
                    else if (key == "PolyflowSolution")
                    {
                        hasPolyflowMesher = 1;
                        cellType = key;
                        break;
                    }
                    else if (key == "PolyflowTransferMesh")
                    {
                        hasPolyflowMesher = 1;
                        cellType = key;
                        break;
                    }

                }
            }
            if (String.IsNullOrEmpty(cellType))
            {
                System.Console.WriteLine(" No Mesher cell or Polyflow Solution cell found in"
                    + " upstream sources of Polyflow setup cell [msg2]");
                this.ReleaseUpstreamDataConnection(context);
                return;
            }

            //here, the assomption is ... only one upstream cell is connected!
            DataContainerReference dataContainerReference = null;
            {
                if (dataSources[cellType].Count > 0)
                {
                    dataContainerReference = dataSources[cellType][0];
                }
            }

            if (dataContainerReference == null)
            {
                System.Console.WriteLine(" No Mesher cell or Polyflow Solution cell found in"
                    + " upstream sources of Polyflow setup cell [msg3]");
                this.ReleaseUpstreamDataConnection(context);
                return;
            }

            DataReference inputEntity = null;
            bool releaseMeshConnection = false;
            using (context.ContainerReadLock(dataContainerReference))
            {
                System.Console.WriteLine("loop over all data references in source");
                // Loop over all Data References within the source container
                foreach (DataReference dataRef in context.Project.GetAllDataReferences(dataContainerReference))
                {
                    System.Console.WriteLine(" ==> found object of type " + dataRef.Type +
                        " of name " + dataRef.Name);
                }
                // A mesher source's entity type equals its source key, while a Polyflow source is
                // searched as PolyflowSolutionType. Example: key PolyflowTransferMesh searches
                // PolyflowSolutionType, and key FluentTGridMesh searches FluentTGridMesh.
                string cellType_ = cellType;
                if (hasPolyflowMesher == 1)
                    cellType_ = "PolyflowSolutionType";
                System.Console.WriteLine("loop over data references of type " + cellType_ + 
                    " in source");
                // Only the first matching data reference is taken. The comparison with the current
                // Entity runs under this container's read lock, nested inside the source
                // container's read lock.
                foreach (DataReference dataRef in context.Project.GetDataReferencesByType(
                    dataContainerReference, cellType_))
                {
                    inputEntity = dataRef;
                    System.Console.WriteLine(" ==> found object of type " + dataRef.Type +
                        " of name " + dataRef.Name);
                    System.Console.WriteLine(" ==> stored into inputEntity");
                    using (context.ContainerReadLock(this.Container.ContainerReference))
                    {
                        if (Entity != null && inputEntity != Entity)
                            releaseMeshConnection = true;
                    }
                    break;
                }
            }

            // if Entity exists and is different for source data entity, releae associated data connection

            if (releaseMeshConnection == true)
            {
                System.Console.WriteLine(" Found an old meshSource different from current one!");
                System.Console.WriteLine(" ==> Releasing old connection!");
                // Releasing before Entity is overwritten matters: ReleaseUpstreamDataConnection
                // reads Entity to know which object to call ReleaseDataConnection on.
                this.ReleaseUpstreamDataConnection(context);
            }

            // update meshSource to config of connected mesher cell

            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                // Entity is overwritten even when no matching data reference was found, in which
                // case it becomes null and no new connection is acquired.
                this.Entity = inputEntity;
            }

            // new mesh connection thanks to new Entity

            if (inputEntity != null)
            {
                System.Console.WriteLine("before AcquireDataConnection, inputEntity.name = " +
                    inputEntity.Name + " .type = " + inputEntity.Type);
                // The key comes back through an Output<Guid> argument filled by the upstream
                // AcquireDataConnection. Polyflow sources are asked for PolyflowPub data and
                // mesher sources for POLYFLOWMesh.
                Output<Guid> ConnectionKeyOut = new Output<Guid>();
                ArgumentDictionary arguments = new ArgumentDictionary();
                arguments.Add("ConnectionKey", ConnectionKeyOut);
                if (hasPolyflowMesher == 1)
                    arguments.Add("DataType", "PolyflowPub");
                else
                    arguments.Add("DataType", "POLYFLOWMesh");

                context.InvokeMethodAndWait(inputEntity, "AcquireDataConnection", arguments);
                
                System.Console.WriteLine("after AcquireDataConnection, inputEntity.name = " +
                    inputEntity.Name + " .type = " + inputEntity.Type);
                System.Console.WriteLine(
                    "after AcquireDataConnection, get ConnectionKey = "
                    + ConnectionKey);

                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    // The returned key is stored under the write lock. An empty key aborts the
                    // update with an exception, after Entity has already been set.
                    this.ConnectionKey = ConnectionKeyOut.Get();
                }
                if (ConnectionKey == Guid.Empty)
                {
                    throw new ApplicationException(Message.Format("Data connection to upstream mesh failed: no key returned"));
                }
            }
        }

        /// <summary>
        /// Drops the held connection; nothing happens when ConnectionKey is empty. The upstream
        /// ReleaseDataConnection is called only when Addin.existsSystemIncludingObject reports the
        /// entity present, but ConnectionKey and Entity are cleared either way.
        /// </summary>
        public void ReleaseUpstreamDataConnection(IFullContext context)
        {
            Guid attachKey;
            DataReference meshRef;
            // The key and entity are copied under a read lock, so the upstream call runs without
            // holding this container's lock.
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                attachKey = this.ConnectionKey;
                meshRef = this.Entity;
            }

            if (attachKey != Guid.Empty)
            {
                System.Console.WriteLine("Releasing DataConnection to " + meshRef.Name);
                ArgumentDictionary releaseArguments = new ArgumentDictionary();
                releaseArguments.Add("ConnectionKey", attachKey);
                if (Addin.existsSystemIncludingObject(context, meshRef))
                {
                    context.InvokeMethodAndWait(meshRef, "ReleaseDataConnection", releaseArguments);
                }
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    this.ConnectionKey = Guid.Empty;
                    this.Entity = null;
                }
            }
        }
        #endregion

        #region Data maintenance
        /// <summary>
        /// Creates a new data requestor that this PolyflowMesh can pass to the upstream source container.
        /// </summary>
        /// <param name="context">An object associated with the command being executed or query that is being retrieved.</param>
        /// <param name="dataType">The type of data that is being requested.</param>
        /// <returns>A globally unique identifier identifying the specific requestor of data from the upstream container.</returns>
        public Guid AcquireMeshConnection(IFullContext context, string dataType)
        {
            // Each call issues a fresh Guid and appends it under the given data type, creating
            // that list on first use, so several requestors of one type each hold their own key.
            Guid newDataKey = Guid.NewGuid();

            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                if (!DataConnections.ContainsKey(dataType))
                {
                    DataConnections[dataType] = new List<Guid>();
                }
                DataConnections[dataType].Add(newDataKey);
            }

            return newDataKey;
        }

        /// <summary>
        /// Retrieve a data reference to the upstream mesh based on the connection information provided and the data
        /// type. This method validates that the connection is indeed valid.
        /// </summary>
        /// <param name="context">An object associated with the command being executed or query that is being retrieved.</param>
        /// <param name="connectionKey">Key for the data request. This key identifies which request is being made from the
        /// upstream data entity. This key is only valid for a specific data type in a specific class.</param>
        /// <param name="dataType">The type of data that the requestor is to return.</param>
        /// <returns>A data reference to this object.</returns>
        public DataReference RetrieveData(IFullContext context, Guid connectionKey, string dataType)
        {
            Dictionary<string, List<Guid>> dataConnections = null;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                dataConnections = this.DataConnections;
            }

            // Both checks must pass: the type needs at least one key issued through
            // AcquireMeshConnection, and the given key must be among those keys. Either failure
            // throws ApplicationException; on success the object's own reference is returned, not
            // a file.
            if (dataConnections.ContainsKey(dataType) == false)
            {
                throw new ApplicationException(
                    Message.Format(
                       "Data Transfer: Attempt to retrieve data failed, data type {0} not supported.",
                       dataType));
            }

            if (dataConnections[dataType].Contains(connectionKey) == false)
            {
                throw new ApplicationException(
                    Message.Format(
                       "Data Transfer: Attempt to retrieve data failed, key {0} not found.", connectionKey.ToString()));
            }

            return this.GetDataReference();
        }

        #endregion
       
        #region Data change notification
        /// <summary>
        /// This method is called when data upstream has changed. It obtains the new data and transfers the mesh file.  
        /// </summary>
        /// <param name="context">An object associated with the command being executed or query that is being retrieved.</param>
        public void UpstreamChanged(IFullContext context)
        {
            // Retrieve the data
            System.Console.WriteLine("entering PolyflowMesh.UpstreamChanged ..");
            // Get reference to the PolydataPreferences object in PolyflowSetup Container
            PolydataRc polyRc = (PolydataRc)(Utilities.GetPolydataRcObject(
                this.Container.ContainerReference, context));
            // PolydataRc later supplies the working directory for conversion. If it is missing,
            // the method returns before any connection or mesh state changes.
            if (polyRc == null)
            {
                System.Console.WriteLine("PolydataPreference object not found .. ");
                return;
            }

            DataReference meshSource = null;

            // check empty id from RetrieveData points out a state where regular mesh is chosen
            // but the entity referenced was deleted ...

            if (this.ConnectionKey == Guid.Empty)
            {
                System.Console.WriteLine("ConnectionKey is empty .. ");
                // Without a connection, the mesh options fall back to the undefined list and
                // NoUpstreamMeshFile mode.
                this.SetMeshToProjectDefault();
                return;
            }

            // Get the data from the upstream source.
            for (int trials = 0; ; trials++)
            {
                // Retrieval runs at most twice. Example: a FluentTGridMesh source returns null,
                // the connection is rebuilt, the retrieval is retried, it returns null again, and
                // the loop ends with meshSource still null.
                System.Console.WriteLine("running command  RetrieveData ..");
                Output<DataReference> dataRefCommandResult = new Output<DataReference>();
                ArgumentDictionary argumentsCommand = new ArgumentDictionary();
                argumentsCommand.Add("ConnectionKey", this.ConnectionKey);
                argumentsCommand.Add("Data", dataRefCommandResult);
                // A DataType argument is passed only for Polyflow solution sources; mesher
                // entities get just the key and the output slot.
                if (this.Entity.Type == "PolyflowSolutionType")
                    argumentsCommand.Add("DataType", "PolyflowPub");

                context.InvokeMethodAndWait(this.Entity, "RetrieveData", argumentsCommand);

                meshSource = dataRefCommandResult.Get();

                if (meshSource != null)
                    break;

                System.Console.WriteLine("Mesh Entity = " + this.Entity.Name);
                System.Console.WriteLine("ConnectionKey = " + this.ConnectionKey.ToString());
                System.Console.WriteLine("but meshSource is empty .. ");

                // Reconnecting replaces Entity and ConnectionKey, so the next attempt uses the
                // refreshed pair from the current sources.
                this.ReleaseUpstreamDataConnection(context);
                SourceContainerDictionary dataSources =
                    GetSourcesForContainerQuery.InvokeAndWait(context,
                    this.Container.ContainerReference);
                this.UpdateUpstreamConnections(context, dataSources);

                // LoopForInput is false for SimulationGeneratedMesh, so that source gets a single
                // attempt. Otherwise, the increment here plus the loop's own makes trials 2, which
                // ends the loop on the next failure.
                if (trials == 0 && LoopForInput(this.Entity.Type))
                {
                    trials++;
                }
                else
                    break;
            }

            if (meshSource != null)
            {
                System.Console.WriteLine("Simulation returned mesh entity: " + meshSource.Name);

                // check whether Entity is Polyflow Cell or regular mesher cell
                if (meshSource.Type == "PolyflowSolutionType")
                {
                    PolyflowPost upstreamPost = (PolyflowPost)(Utilities.GetPolyflowPostObject(
                        meshSource.Container, context));
                    if (upstreamPost == null)
                    {
                        System.Console.WriteLine("The data reference to [PolyflowPost] upstream object" +
                            " is null!");
                        System.Console.WriteLine("No mesh files can be provided by the upstream" +
                            " object!");
                        System.Console.WriteLine("==> Mesh transfer aborted!");
                    }
                    else
                    {
                        // Rebuilding the option list can itself call ResetMesh when the post has
                        // no meshes. Afterwards, the registered mesh is reset again when the
                        // resolved name is empty or the file is missing on disk.
                        this.UpdateMeshList(context, upstreamPost);

                        String meshFileName = this.getMshFileName(context);

                        if (String.IsNullOrEmpty(meshFileName))
                        {
                            ResetMesh(context);
                        }

                        else if (!System.IO.File.Exists(meshFileName))
                        {
                            ResetMesh(context);
                        }
                    }
                }
                else
                {
                    // get the transfer file of the upstream mesher
                    DataReference meshFile = (DataReference)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery
                        .InvokeAndWait(context, meshSource, "TransferFile");

                    // TransferFile is the mesher's file reference; its Location and FileType are
                    // read through the generic entity property query.
                    if (meshFile != null)
                    {
                        string meshFileName = (string)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery
                            .InvokeAndWait(context, meshFile, "Location");
                        DataReference meshType = (DataReference)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery
                            .InvokeAndWait(context, meshFile, "FileType");

                        System.Console.WriteLine(" Mesh file name from MesherAddin = " + meshFileName);
                        System.Console.WriteLine(" Mesh type name from MesherAddin = " + meshType.Name);

                        // A missing transfer file is only logged, and the current mesh is left
                        // untouched.
                        if (!System.IO.File.Exists(meshFileName))
                        {
                            System.Console.WriteLine("The file [" + meshFileName + "] created by " +
                                "[MesherAddin] command does not exist!");
                            System.Console.WriteLine("==> Mesh conversion aborted!");
                        }
                        else
                        {
                            // Compute hash code from current files
                            // if different hash codes,
                            // use mesh source as a new mesh to convert from neutral to polyflow format

                            // compute hash code on new mesh file
                            string new_hashCode = Utilities.getSHA1Hash(meshFileName);

                            // get old hash codes from stored variables
                            bool hashCodeEqual = Utilities.compareHashCodes(_OldPolyHashCode,
                                new_hashCode);

                            System.Console.WriteLine("fileName          = " + meshFileName);
                            System.Console.WriteLine("hashCode          = " + new_hashCode);
                            System.Console.WriteLine("_OldPolyHashCode  = " + _OldPolyHashCode);

                            bool skipConversion = false;
                            // Equal hashes skip the converter unless the current mesh extension
                            // pairs with the mode (.msh with Direct, .poly with Convert). Example:
                            // out.poly in Direct mode skips, but out.poly in Convert mode
                            // reconverts. A null name gives a null extension, which skips.
                            if (hashCodeEqual)
                            {
                                string fileExt = Path.GetExtension(this.getMshFileName(context));
                                if (!((fileExt == ".msh" && this.MeshReadingMode == eMeshReading.Direct)
                                   || (fileExt == ".poly" && this.MeshReadingMode == eMeshReading.Convert)))
                                {
                                    skipConversion = true;
                                }
                            }

                            if (!skipConversion)
                            {
                                System.Console.WriteLine("the old and new poly files have different hash codes =>" +
                                    " running mesh converter!");
                                System.Console.WriteLine("Trying to convert [" + meshFileName + "] ..");

                                try
                                {
                                    // Setup preferences are initialised before converting. If that
                                    // throws, the exception is logged and conversion is skipped
                                    // instead of propagated.
                                    InitSetupPreferences.InvokeAndWait(context, Container.ContainerReference);
                                }
                                catch (System.Exception ex1)
                                {
                                    System.Console.WriteLine(ex1.ToString());
                                    skipConversion = true;
                                }
                            }

                            if (!skipConversion)
                            {
                                // The working directory comes from PolydataRc and must already
                                // exist; otherwise the whole update fails with an exception.
                                string workingDirectory = polyRc.GetWorkingDirectory(context);

                                // check if working directory exists; otherwise fail.
                                if (!Directory.Exists(workingDirectory))
                                {
                                    throw new Exception(
                                        "Cannot transfer mesh: no working directory found.");
                                }

                                // Leftover convert.cons and convert.log files are deleted, so
                                // output from an earlier run does not remain in them.
                                string listConvertFile = Path.Combine(workingDirectory, "convert.cons");
                                if (System.IO.File.Exists(listConvertFile))
                                    System.IO.File.Delete(listConvertFile);

                                string convert_log = Path.Combine(workingDirectory, "convert.log");
                                if (System.IO.File.Exists(convert_log))
                                    System.IO.File.Delete(convert_log);

                                // Run the Polyflow neutral to native mesh format file translator.
                                try
                                {
                                    // The new hash is recorded before the converter runs. A
                                    // failing conversion therefore still counts this file as seen,
                                    // and the next call with the same file follows the equal-hash
                                    // rule.
                                    this._OldPolyHashCode = new_hashCode;

                                    string fileExt_ = Path.GetExtension(meshFileName);
                                    string fileName_ = Path.GetFileName(meshFileName);

                                    // The converter is chosen by extension, or by a file name that
                                    // is exactly neu, poly or msh with no extension. .neu goes to
                                    // ConvertGambitFile, .msh and .h5 are set as the mesh
                                    // directly, and any other extension throws.
                                    if (fileExt_ == ".neu" || fileName_ == "neu")
                                    {
                                        ConvertGambitFile.InvokeAndWait(context, Container.ContainerReference,
                                            meshFileName);
                                    }
                                    else if (fileExt_ == ".poly" || fileName_ == "poly")
                                    {
                                        // In Direct mode, preferences are initialised again, and
                                        // the container's existing .msh and .poly files are backed
                                        // up before the .poly file is set as the mesh.
                                        switch (this.MeshReadingMode)
                                        {
                                            case eMeshReading.Convert:
                                                {
                                                    ConvertPolycemFile.InvokeAndWait(context,
                                                        Container.ContainerReference,
                                                        meshFileName);
                                                }
                                                break;
                                            default:
                                                {
                                                    InitSetupPreferences.InvokeAndWait(context,
                                                        Container.ContainerReference);
                                                    string ext_ = ".msh";
                                                    Addin.BackupFiles(context,
                                                        Container.ContainerReference, ext_);
                                                    ext_ = ".poly";
                                                    Addin.BackupFiles(context,
                                                        Container.ContainerReference, ext_);
                                                    SetMeshFile.InvokeAndWait(context,
                                                        Container.ContainerReference,
                                                        meshFileName);
                                                }
                                                break;
                                        }
                                    }
                                    else if (fileExt_ == ".msh" || fileName_ == "msh" || fileExt_ == ".h5")
                                    {
                                        SetMeshFile.InvokeAndWait(context, Container.ContainerReference,
                                            meshFileName);
                                    }
                                    else
                                    {
                                        throw new ApplicationException(Message.Format(
                                        " Unable to transfer the file : {0}" +
                                        " (found unknown extension).", meshFileName));
                                    }
                                }
                                catch (System.Exception ex3)
                                {
                                    // Any converter failure is logged and rethrown unchanged, so
                                    // it reaches the callers of UpstreamChanged.
                                    System.Console.WriteLine(ex3.ToString());
                                    throw;
                                }

                                System.Console.WriteLine("Mesh conversion done.");
                            }
                        }
                    }
                }
            }

            System.Console.WriteLine(" end of mesh.UpstreamChanged ");
        }
                
        #endregion

        #region File Management
        /// <summary>
        /// This is called when a Polyflow cell is duplicated.
        /// </summary>
        public void DuplicateFiles(IFullContext context,
                                   string oldSystemName, string newSystemName, 
                                   string destDir)
        {
            // Copies the registered mesh file into destDir through Utilities.CopyFile and
            // associates the copy with this container. Nothing is done when no file is registered.
            if (this.File != null)
            {
                this.File = Utilities.CopyFile(context, this.File, oldSystemName, newSystemName, destDir);
                AssociateFileWithContainerCommand.InvokeAndWait(context, File, this.Container.ContainerReference);
            }
        }

        public void RemapFileReferences(IFullContext context,
            ReadOnlyCollection<DataReference> filesToRemap,
            string targetDesignPointDirectoryName)
        {
            // A null filesToRemap means the file is always remapped; otherwise File is replaced
            // only when it appears in the list. The replacement comes from the design point
            // directory named by targetDesignPointDirectoryName.
            DataReference sourceFile = this.File;
            if (this.File != null)
            {
                if (filesToRemap == null || filesToRemap.Contains(this.File))
                {
                    this.File = GetDesignPointFileQuery.InvokeAndWait(context, sourceFile, targetDesignPointDirectoryName);
                }
            }
        }
        #endregion

        #region internal methods

        /// <summary>
        /// Vetoes changes to the mesh choice or the restart mode while the setup reports it is
        /// running: the property is put back to its old value and ApplicationBusyException is
        /// thrown. Other property names pass through.
        /// </summary>
        private void Mesh_PropertiesModified
        (   Melmedex.Core.DataModel.DataObjects.DataObject obj,
            string[] propNames,
            string[] memberPaths,
            System.Collections.Generic.Dictionary<string,
            Melmedex.Core.DataSpecs.SpecUsage> propChangeUsages,
            System.Collections.Generic.Dictionary<string, Melmedex.Core.DataSpecs.
            SpecUsage> memberPathChangeUsages,
            bool isUnderlyingDataModified
        )
        {
            foreach (string propName in propNames)
            {

                // deal with MeshFiles selection if upstream system is Meshing
                if (propName == "MeshFiles" && this.MeshFiles.Length != 0)
                {
                    // A MeshFiles change counts only when its first element differs from
                    // OldMeshFileKey; an empty array is ignored. The running state is read from
                    // the setup object found through Addin.Context.
                    if (this.MeshFiles[0] != this.OldMeshFileKey)
                    {
                        if (((PolyflowSetup)(
                            Utilities.GetPolyflowDatObject(this.Container.ContainerReference,
                            Addin.Context))).isRunning())
                        {
                            // The old key is written back before throwing, so the rejected
                            // selection does not stay in MeshFiles.
                            this.MeshFiles[0] = this.OldMeshFileKey;
                            throw new ApplicationBusyException(Message.Format(
                                "Modifying properties is not possible while {0} is running.",
                                    "Polydata"));
                        }
                    }
                }
                else if (propName == "MeshRestartMode")
                {
                    if (this.MeshRestartMode != this._oldMeshRestartMode)
                    {
                        if (((PolyflowSetup)(
                            Utilities.GetPolyflowDatObject(this.Container.ContainerReference,
                            Addin.Context))).isRunning())
                        {
                            // Restoring from _oldMeshRestartMode undoes the rejected edit before
                            // the exception leaves the handler.
                            this.MeshRestartMode = this._oldMeshRestartMode;
                            throw new ApplicationBusyException(Message.Format(
                                "Modifying properties is not possible while {0} is running.",
                                    "Polydata"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Rebuilds the MeshFiles options from the upstream post's PolyflowMsh results. With no
        /// results, the list becomes one undefined entry, the upstream mesh is marked unavailable
        /// and ResetMesh runs. Otherwise each result key becomes an option, and SingleMeshFile mode
        /// is selected.
        /// </summary>
        internal void UpdateMeshList(IFullContext context, PolyflowPost upstreamPost)
        {
            System.Console.WriteLine(" calling UpdateMeshList .;");
            List<string> outFilenames;
            List<string> outResultKeys;
            upstreamPost.GetResultsFiles(context, "PolyflowMsh", out outResultKeys,
                out outFilenames);

            int len = outFilenames.Count;
            OptionSpec optionSpec;
            // Options, labels and default are written on the OptionSpec of the MeshFiles member
            // taken from TypeSpec.
            optionSpec = (OptionSpec)(this.TypeSpec.GetMember("MeshFiles"));

            if (len == 0)
            {
                string[] m_options = new string[1];
                string[] m_optionsLabels = new string[1];

                m_options[0] = "<undefined>";
                m_optionsLabels[0] = "<undefined>";

                optionSpec.Options = m_options;
                optionSpec.OptionLabels = m_optionsLabels;
                optionSpec.Default = "<undefined>";
                this.OldMeshFileKey = null;
                this.MeshRestartMode = MeshRestartModeEnum.NoUpstreamMeshFile;
                this.upstream_mesh_available = false;

                this.ResetMesh(context);
            }
            else
            {
                int postMeshFile = -1;

                for (int i = 0; i < len; i++)
                {
                    // postMeshFile ends as the index of the last key containing "ast mesh", or -1
                    // when none does.
                    if (outResultKeys[i].Contains("ast mesh"))
                        postMeshFile = i;

                    System.Console.WriteLine("found last mesh in pub file : tag = {0}, filename = {1}",
                        outResultKeys[i],
                        outFilenames[i]);
                }

                string[] m_options = new string[len];
                string[] m_optionsLabels = new string[len];

                int cnt = 0;
                // Other keys keep their order at the front. Example: keys A, Last mesh, B give
                // postMeshFile 1, A and B fill slots 0 and 1, and slot 2 receives Last mesh. With
                // no match, all keys are copied in order.
                for (int i = 0; i < len; i++)
                {
                    if (i != postMeshFile)
                    {
                        m_options[cnt] = outResultKeys[i];
                        m_optionsLabels[cnt] = outResultKeys[i];
                        cnt++;
                    }
                }

                if (postMeshFile != -1)
                {
                    // len >= 1 always holds in this branch, since len == 0 is handled above.
                    if (len >= 1)
                    {
                        m_options[len - 1] = outResultKeys[postMeshFile];
                        m_optionsLabels[len - 1] = outResultKeys[postMeshFile];
                    }
                }

                optionSpec.Options = m_options;
                optionSpec.OptionLabels = m_optionsLabels;

                // A previously chosen key is kept. Only an empty one defaults to the last option,
                // which is the "ast mesh" result when one exists.
                if (String.IsNullOrEmpty(this.OldMeshFileKey))
                    this.OldMeshFileKey = m_optionsLabels[len - 1];

                this.MeshRestartMode = MeshRestartModeEnum.SingleMeshFile;
                optionSpec.Default = this.OldMeshFileKey;
                this.upstream_mesh_available = true;
            }

            System.Console.WriteLine("endof Update Mesh List ");
            System.Console.WriteLine("upstream_mesh_available ?" + this.
                upstream_mesh_available.ToString());
            System.Console.WriteLine("OldMeshFileKey :" + this.OldMeshFileKey);
            System.Console.WriteLine("MeshFiles[] default = " + optionSpec.Default);
        }
        
        /// <summary>
        /// Resets the mesh choice to a single undefined placeholder in option spec, default and
        /// meshFiles. It also marks the upstream mesh unavailable, clears the chosen key and sets
        /// NoUpstreamMeshFile. File, Entity and ConnectionKey are not touched.
        /// </summary>
        internal void SetMeshToProjectDefault()
        {
            System.Console.WriteLine(" calling SetMeshToProjectDefault .;");

            string undefString = "<undefined>";

            OptionSpec optionSpec;
            optionSpec = (OptionSpec)((this.TypeSpec).GetMember("MeshFiles"));

            optionSpec.Options = new string[] { undefString };
            optionSpec.OptionLabels = new string[] { undefString };
            optionSpec.Default = undefString;
            this.upstream_mesh_available = false;
            this.OldMeshFileKey = null;
            this.MeshRestartMode = MeshRestartModeEnum.NoUpstreamMeshFile;
            this.meshFiles = new string[] { undefString };

            System.Console.WriteLine(" end of SetMeshToProjectDefault .;");
        }
        
        /// <summary>
        /// Returns the option keys as rebuilt by UpdateMeshList. With no Entity, it first
        /// reconnects and reruns UpstreamChanged, throwing if still disconnected. With no upstream
        /// PolyflowPost, it returns an empty list.
        /// </summary>
        public void GetUpstreamMeshList(IFullContext context, out List<string> meshList)
        {
            meshList = new List<string>();

            if (this.Entity == null)
            {
                System.Console.WriteLine("The data reference to [Entity] upstream object is null!");
                System.Console.WriteLine("No mesh files can be provided by the upstream object!");
                System.Console.WriteLine("==> trying to reconnect ..");
                SourceContainerDictionary dataSources =
                    GetSourcesForContainerQuery.InvokeAndWait(context,
                    this.Container.ContainerReference);
                this.UpdateUpstreamConnections(context, dataSources);
                this.UpstreamChanged(context);
                if (this.Entity == null)
                {
                    throw new ApplicationException("Unable to get reference to upstream object!");
                }
            }

            PolyflowPost polyflowPost = (PolyflowPost)(Utilities.GetPolyflowPostObject(this.Entity.Container,
                    context));
            if (polyflowPost == null)
            {
                System.Console.WriteLine("The data reference to [PolyflowPost] upstream object" +
                    " is null!");
                System.Console.WriteLine("No mesh files can be provided by the upstream" +
                    " object!");
                System.Console.WriteLine("==> Mesh transfer aborted!");
                return;
            }

            this.UpdateMeshList(context, polyflowPost);

            OptionSpec optionSpec;
            optionSpec = (OptionSpec)((this.TypeSpec).GetMember("MeshFiles"));

            // The list is copied from the option spec that UpdateMeshList has just written, so an
            // upstream with no meshes yields the single undefined entry.
            int nOptions = optionSpec.Options.Length;
            for (int i = 0; i < nOptions; i++)
            {
                meshList.Add(optionSpec.Options[i]);
            }
        }
        
        /// <summary>
        /// True for every data type except SimulationGeneratedMesh; UpstreamChanged uses it to
        /// allow a second retrieval attempt after reconnecting.
        /// </summary>
        private static bool LoopForInput(string dataType)
        {
            return (dataType != "SimulationGeneratedMesh");
        }
        #endregion
    }
}
