/*
 * Holds the blade-design setup of a turbo system cell: the registered BGD case file, the INF and
 * NDF files derived from it, and the import and export options shown to the user. Editing goes
 * through a BGProxy that owns the external editor, and a non-null proxy is the only sign that the
 * editor is open. Most save paths check for that proxy before writing. Geometry leaves the cell by
 * three routes: CreateBladeInfoFile and CreateNDFFile write files and register them, while
 * UpdateTFGeometryTransferData runs command-line tools on the case and stores the result on the
 * TFGeometryProvider. The _ignoreAppStatusChanges flag is set around loads, saves and proxy
 * release so that SignalState does not react to status events those steps cause.
 */
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.CFX.Foundation.App;
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation.Events;
using static Melmedex.CFX.Foundation.FoundationAddin;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.CFX.Foundation.Utils.AppData.VistaTF;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Preference.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.TurboSystem.TSBase.App;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.VistaTF.DataModel.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using DataState = Melmedex.ProjectSchematic.State;

namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// Data object stored in the cell's container. Members marked with SpecAttribute are exposed as
    /// properties, and the class also receives editor-release and project-saved events through its
    /// two handler interfaces.
    /// </summary>
    [DataEntityAttribute("TurboGeometryProperties", MemberApplicabilityHandler = typeof(SetupMemberApplicabilityHandler), Exposure = ExposureLevel.User, JournalVariableName = "turboGeometryProperties", ContainerTypes = "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Geometry")]
    public class TurboGeometry : SourceDataObject, IAcquirable, IEventForEditorHandler, IProjectSavedEventHandler
    {
        /// <summary>
        /// Labels are listed in member order. GetImportOptions sends the member name, such as
        /// "Spanwise", rather than the label text.
        /// </summary>
        [SpecAttribute(OptionLabels = new string[] { "Streamwise", "Spanwise" })]
        public enum BladeLoftType
        {
            Streamwise,
            Spanwise
        }

        /// <summary>
        /// None adds no clearance keys to the import options and writes a tip profile of 0 to the
        /// INF file. The two layer kinds also send LayerNumber, which the INF line writes negated
        /// for RelativeLayer.
        /// </summary>
        [SpecAttribute(OptionLabels = new string[] { "None", "Relative Layer", "Absolute Layer" })]
        public enum ClearanceType
        {
            None,
            RelativeLayer,
            AbsoluteLayer
        }

        /// <summary>
        /// InitPropertiesFromPreferences parses the preference text with Enum.Parse against these
        /// member names, so the stored value must read "BGD" or "NDF". The labels are display text
        /// only.
        /// </summary>
        [SpecAttribute(OptionLabels = new string[] { "Import BGD", "Load NDF" })]
        public enum DataTransferType
        {
            BGD,
            NDF
        }

        /// <summary>
        /// Sent as "OnePiece" or "ThreePieces", and only when CreateFluidZone is true.
        /// </summary>
        [SpecAttribute(OptionLabels = new string[] { "One Piece", "Three Pieces" })]
        public enum PeriodicSurfType
        {
            OnePiece,
            ThreePieces
        }

        /// <summary>
        /// Reference to the registered BGD case. It stays null until BGDFileSaved registers a file.
        /// SaveFile, CreateNDFFile and CreateBladeInfoFile resolve its "Location" property under a
        /// read lock on the file's container before using it.
        /// </summary>
        [Melmedex.Addins.Infrastructure.DesignPoints.DesignPointFile(DesignPointMap = true)]
        [SpecAttribute(Label = "BGD File", IsOptional = true, Exposure = ExposureLevel.InternalUserAdvanced)]
        public DataReference BGCaseFile
        {
            get
            {
                return _bgdFile;
            }
            set
            {
                _bgdFile = value;
            }
        }

        /// <summary>
        /// Reference to the INF file written by CreateBladeInfoFile. RemoveOutputs and
        /// CopyInternals clear it, so the next export registers a new file.
        /// </summary>
        [Melmedex.Addins.Infrastructure.DesignPoints.DesignPointFile(DesignPointMap = true)]
        [SpecAttribute(Label = "Geometry File Name", IsOptional = true, Exposure = ExposureLevel.InternalUserAdvanced)]
        public DataReference FileName
        {
            get
            {
                return _infFile;
            }
            set
            {
                _infFile = value;
            }
        }

        /// <summary>
        /// Reference to the NDF file written by CreateNDFFile. It is set only on the first
        /// successful export and is cleared by CopyInternals on duplication.
        /// </summary>
        [Melmedex.Addins.Infrastructure.DesignPoints.DesignPointFile(DesignPointMap = true)]
        [SpecAttribute(Label = "NDF File", IsOptional = true, Exposure = ExposureLevel.InternalUserAdvanced)]
        public DataReference NDFFile
        {
            get
            {
                return _ndfFile;
            }
            set
            {
                _ndfFile = value;
            }
        }

        /// <summary>
        /// Exposed as text but stored as a DateTime in _lastModified.
        /// </summary>
        [SpecAttribute(Label = "Last Modified Date", IsOptional = true, Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.InternalUserAdvanced)]
        public string LastModified
        {
            get
            {

                // The en-US culture is fixed so the text reads the same on every machine. The "G"
                // format gives the short date followed by the long time.
                CultureInfo enus = new CultureInfo("en-US");
                return _lastModified.ToString("G", enus);
            }
            set
            {

                // Parsing tries en-US first, matching the getter. If that fails,
                // Convert.ToDateTime parses with the current culture and throws FormatException
                // when that also fails. Rebuilding the value from Ticks yields a DateTime whose
                // Kind is Unspecified.
                CultureInfo enus = new CultureInfo("en-US");
                DateTime convertedDateTime;
                if (DateTime.TryParse(value, enus, DateTimeStyles.None, out convertedDateTime))
                    _lastModified = convertedDateTime;
                else
                    _lastModified = new DateTime(Convert.ToDateTime(value).Ticks);
            }
        }

        /// <summary>
        /// The transfer type cannot be switched while a downstream provider holds a connection.
        /// </summary>
        [SpecAttribute(Label = "Geometry Transfer Type", Group = "Data Transfer", Exposure = ExposureLevel.User)]
        public DataTransferType GeometryTransferOption
        {
            get
            {
                return _geometryTransferOption;
            }
            set
            {
                // The setter shows an error and returns, leaving the old value in place. It does
                // not throw, so callers see no failure.
                if (this.HasDownstreamGeometryConnection())
                {
                    ErrorMessage.showMessage(Melmedex.Core.Messaging.MessageType.Error, "BladeGen", Message.Format("Please delete the downstream connection before switching the geometry transfer type"), null);
                    return;
                }
                _geometryTransferOption = value;
            }
        }


        /// <summary>
        /// A user setting. UpdateTFGeometryTransferData does not read this value; it derives the
        /// transferred machine type from the case file header through MachineTypeFromBG.
        /// </summary>
        [SpecAttribute(Label = "Machine Type", Group = "Vista TF Export", Default = MachineType.Turbine, Exposure = ExposureLevel.User)]
        public MachineType MachineType
        {
            get
            {
                return _machineType;
            }
            set
            {
                _machineType = value;
            }
        }


        [SpecAttribute(Label = "Model Units", Group = "Vista TF Export", Default = VistaCommonTypes.BMunitsType.m, Exposure = ExposureLevel.User)]
        public VistaCommonTypes.BMunitsType ModelUnits
        {
            get
            {
                return _modelUnits;
            }
            set
            {
                _modelUnits = value;
            }
        }


        /// <summary>
        /// Written together with SpanwiseCount as the two lines of tfgIn.txt, which
        /// UpdateTFGeometryTransferData redirects into the geometry tool's standard input.
        /// </summary>
        [SpecAttribute(Label = "Streamwise mesh count", Group = "Vista TF Export", Default = 20, Exposure = ExposureLevel.User)]
        public int StreamwiseCount
        {
            get
            {
                return _streamwiseCount;
            }
            set
            {
                _streamwiseCount = value;
            }
        }

        [SpecAttribute(Label = "Spanwise mesh count", Group = "Vista TF Export", Default = 4, Exposure = ExposureLevel.User)]
        public int SpanwiseCount
        {
            get
            {
                return _spanwiseCount;
            }
            set
            {
                _spanwiseCount = value;
            }
        }

        /// <summary>
        /// These public fields hold the import options. GetImportOptions turns them into a string
        /// map and sends each flag as "Yes" or "No".
        /// </summary>
        [SpecAttribute(Label = "Create Hub", Group = "Import Options", Default = false, Exposure = ExposureLevel.User)]
        public bool CreateHub;

        [SpecAttribute(Label = "Create All Blades", Group = "Import Options", Default = false, Exposure = ExposureLevel.User)]
        public bool CreateAllBlades;

        [SpecAttribute(Label = "Merge Blade Topology", Group = "Import Options", Default = true, Exposure = ExposureLevel.User)]
        public bool MergeBladeTopology;

        [SpecAttribute(Label = "Blade Loft Direction", Group = "Import Options", Default = BladeLoftType.Streamwise, Exposure = ExposureLevel.User)]
        public BladeLoftType BladeLoftOption;

        [SpecAttribute(Label = "Shroud Clearance", Group = "Import Options", Default = ClearanceType.None, Exposure = ExposureLevel.User)]
        public ClearanceType ShroudClearance;

        /// <summary>
        /// Used only when ShroudClearance is not None: it is sent with the import options and
        /// written to the INF tip profile line. Min 1.0 is the lower limit offered to the user.
        /// </summary>
        [SpecAttribute(Label = "Layer Number", Group = "Import Options", Min = 1.0, Default = 1, Exposure = ExposureLevel.User)]
        public int LayerNumber;

        [SpecAttribute(Label = "Create Fluid Zone", Group = "Import Options", Default = true, Exposure = ExposureLevel.User)]
        public bool CreateFluidZone;

        [SpecAttribute(Label = "Create Named Selections", Group = "Import Options", Default = true, Exposure = ExposureLevel.User)]
        public bool CreateNamedSelections;

        /// <summary>
        /// Percent values. ToString in GetImportOptions uses the current culture, so the decimal
        /// separator follows the machine's settings.
        /// </summary>
        [SpecAttribute(Label = "Blade Extension (%)", Group = "Import Options", Default = 2.0, Exposure = ExposureLevel.User)]
        public double BladeExt;

        [SpecAttribute(Label = "Periodic Surface Extension (%)", Group = "Import Options", Default = 5.0, Exposure = ExposureLevel.User)]
        public double PeriodicSurfExt;

        [SpecAttribute(Label = "Periodic Surface Style", Group = "Import Options", Default = PeriodicSurfType.ThreePieces, Exposure = ExposureLevel.User)]
        public PeriodicSurfType PeriodicSurfOption;
        /// <summary>
        /// _bgdFile, _infFile and _ndfFile back BGCaseFile, FileName and NDFFile. Code inside the
        /// class reads them directly in places, bypassing the properties.
        /// </summary>
        private DataReference _bgdFile;
        /// <summary>
        /// Path that Edit chooses for a new case before that case is registered. SaveFile and
        /// SignalState fall back to it while BGCaseFile is null.
        /// </summary>
        private string _filenameToUse;
        private DataReference _infFile;
        private DataReference _ndfFile;
        private DateTime _lastModified;
        /// <summary>
        /// Non-null exactly while an editor is attached. EditorOpen tests it, and ForceProxyRelease
        /// returns it to the application manager and clears it.
        /// </summary>
        private ApplicationProxy _proxy;
        /// <summary>
        /// While true, SignalState does nothing. It is set around steps whose own status events
        /// must not regenerate outputs.
        /// </summary>
        private bool _ignoreAppStatusChanges;
        /// <summary>
        /// Subscribed in init and unsubscribed in ShutdownSourceDataObject.
        /// </summary>
        private ProjectSavedObserver _projectSavedObserver;
        private DataTransferType _geometryTransferOption;
        private MachineType _machineType;
        private VistaCommonTypes.BMunitsType _modelUnits;
        private int _streamwiseCount;

        private int _spanwiseCount;

        /// <summary>
        /// Reports only whether a proxy is held. A proxy whose case is closed still counts as open
        /// here, which is why SaveFile also checks CaseOpen.
        /// </summary>
        public override bool EditorOpen()
        {
            return this._proxy != null;
        }
        /// <summary>
        /// Brings the attached editor window forward; with no proxy it does nothing.
        /// </summary>
        private void RaiseEditor()
        {
            if (this._proxy != null)
                ((BGProxy)this._proxy).BringEditorToFront();
        }

        /// <summary>
        /// Holds the pending coordinates and system name. UpdateEditorTitle pushes them to the
        /// proxy and then resets the modified state.
        /// </summary>
        private EditorTitleInfo _editorTitle = new EditorTitleInfo();
        /// <summary>
        /// The converter's standard output marks a warning by wrapping a whole line in these two
        /// tags. IsWarningLine and GetWarningLine match and strip them.
        /// </summary>
        private string strWarningBegTag = "<bgUserIO_warning>";
        private string strWarningEndTag = "</bgUserIO_warning>";
        /// <summary>
        /// Indexed by the converter's exit code minus 10, so each entry's position matters: exit
        /// code 13 gives index 3, "NDF element name error." The two identical "File write error."
        /// entries hold separate positions and must both stay. Entry 0 is never shown, because
        /// CreateNDFFile only looks up indexes above zero.
        /// </summary>
        private string[] NDFErrorMsg = new string[]
        {  Melmedex.Core.Locale.Message.Format("Success"),
            Melmedex.Core.Locale.Message.Format("Null pointer error.  The input data file may contain errors."),
            Melmedex.Core.Locale.Message.Format("NDF index number error.  Number of objects defined by NDF may not be correct."),
            Melmedex.Core.Locale.Message.Format("NDF element name error."),
            Melmedex.Core.Locale.Message.Format("NDF curve data error."),
            Melmedex.Core.Locale.Message.Format("NDF flow path definition error."),
            Melmedex.Core.Locale.Message.Format("NDF layer definition causes internal error."),
            Melmedex.Core.Locale.Message.Format("NDF user defined layer may have error."),
            Melmedex.Core.Locale.Message.Format("NDF data causes internal error."),
            Melmedex.Core.Locale.Message.Format("NDF layer number for camberline definition causes internal error."),
            Melmedex.Core.Locale.Message.Format("File write error."),
            Melmedex.Core.Locale.Message.Format("File write error."),
            Melmedex.Core.Locale.Message.Format("File type is not as required."),
            Melmedex.Core.Locale.Message.Format("BGD file read error."),
            Melmedex.Core.Locale.Message.Format("BGI file read error."),
            Melmedex.Core.Locale.Message.Format("Not Angle/Thickness mode as required."),
            Melmedex.Core.Locale.Message.Format("Intersection of leading/trailing edge with layer curve failed."),
            Melmedex.Core.Locale.Message.Format("Side1 and Side2 for Angle View Data Location are not supported."),
            Melmedex.Core.Locale.Message.Format("User-Defined for Angle Spanwise Distribution Type is not supported."),
            Melmedex.Core.Locale.Message.Format("Spanwise Calculation by Area Span is not supported."),
            Melmedex.Core.Locale.Message.Format("Thickness defined as %Cam vs. %Cam is not supported."),
            Melmedex.Core.Locale.Message.Format("Ellipse Location with Tangent is not supported."),
            Melmedex.Core.Locale.Message.Format("Over/Under-Filing on blades is not supported."),
            Melmedex.Core.Locale.Message.Format("LE/TE Cut-Off on main blade is not supported."),
            Melmedex.Core.Locale.Message.Format("LE/TE Extension is not supported."),
            Melmedex.Core.Locale.Message.Format("Use Hyperbolic Shape: only 'Never' and 'Ruled Element Only' options are supported."),
            Melmedex.Core.Locale.Message.Format("Angle/Thickness definition has an unsupported segment."),
            Melmedex.Core.Locale.Message.Format("Blade/Splitter has no Angle/Thickness definition for any layer."),
            Melmedex.Core.Locale.Message.Format("Flank Milled definition not found for blade geometry."),
            Melmedex.Core.Locale.Message.Format("Inconsistent indices. Flank milling index does not match the blade index."),
            Melmedex.Core.Locale.Message.Format("Loading BGD/BGI file failed."),
            Melmedex.Core.Locale.Message.Format("Loading NDF file failed."),
            Melmedex.Core.Locale.Message.Format("Saving NDF file failed."),
            Melmedex.Core.Locale.Message.Format("Saving BGD/BGI file failed."),
            Melmedex.Core.Locale.Message.Format("NDF curve data error. The NDF file may contain trimmed NURBS curves, which are not supported."),
             Melmedex.Core.Locale.Message.Format("Saving Blade Row names file failed.")
        };

        /// <summary>
        /// The context and upstream container list are accepted but not used. Both constructors go
        /// through init.
        /// </summary>
        public TurboGeometry(string p_name, DataObjectContainer p_container, IFullContext p_context, List<DataContainerReference> upstreamContainers)
       :
        base(p_name, p_container)
        {
            init();
        }

        public TurboGeometry(string p_name, DataObjectContainer p_container) : base(p_name, p_container)
        {
            init();
        }


        /// <summary>
        /// Subscribes the project-saved observer so that each project save backs up the open
        /// editor's files. It also defaults the transfer type to BGD before any preference is
        /// applied.
        /// </summary>
        private void init()
        {
            _projectSavedObserver = new ProjectSavedObserver(this);
            EventManager.FrameworkInstance.Subscribe(_projectSavedObserver, new ProjectSavedFilter());

            _geometryTransferOption = DataTransferType.BGD;

        }

        /// <summary>
        /// Only the first element of the preference array is used. Enum.Parse matches member names
        /// case-sensitively and throws ArgumentException for any other text. The container write
        /// lock covers the field assignment.
        /// </summary>
        public void InitPropertiesFromPreferences(Melmedex.Core.Commands.IFullContext context)
        {
            string[] s = GetPreferenceValueQuery.InvokeAndWait(context, "BladeGenDataTransferTypeOption") as string[];

            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                _geometryTransferOption = (DataTransferType)(Enum.Parse(typeof(DataTransferType), s[0]));
            }

        }

        /// <summary>
        /// Stored as ApplicationProxy but cast to BGProxy wherever editor operations are needed.
        /// Edit assigns it and ForceProxyRelease clears it.
        /// </summary>
        protected ApplicationProxy Proxy
        {
            get { return _proxy; }
            set { _proxy = value; }
        }

        /// <summary>
        /// Internal method, not for use by clients.  Saves the open case before
        /// the persistent data of the object is written to the project archive.
        /// </summary>
        /// <param name="dataPairs"></param>
        /// <param name="context"></param>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, Melmedex.Core.Commands.IProtectedContext context)
        {
            // Writing the open case first makes the archived BGD match what the editor shows.
            // Without a proxy, no save is attempted and only the base data is written.
            if (Proxy != null)
                SaveFile(context);
            base.AugmentPersistedData(dataPairs, context);
        }

        /// <summary>
        /// Returns true as soon as any TurboGeometryProvider or NDFGeometryProvider in the
        /// container has at least one data connection. TFGeometryProvider connections are not
        /// checked, so they never block a transfer-type change.
        /// </summary>
        internal bool HasDownstreamGeometryConnection()
        {
            foreach (TurboGeometryProvider dataObject in Container.GetDataObjectsByType<TurboGeometryProvider>())
            {
                if (dataObject.DataConnections.Count > 0)
                    return true;
            }
            foreach (NDFGeometryProvider dataObject in Container.GetDataObjectsByType<NDFGeometryProvider>())
            {
                if (dataObject.DataConnections.Count > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Keys are added only for settings that apply. With ShroudClearance None there is no
        /// "ShroudClearance" or "LayerNumber" key. With CreateFluidZone false, only
        /// "CreateFluidZone" = "No" is sent. For example, RelativeLayer with LayerNumber 2 adds
        /// "RelativeLayer" and "2".
        /// </summary>
        internal Dictionary<string, string> GetImportOptions()
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            options["CreateHub"] = CreateHub ? "Yes" : "No";
            options["CreateAllBlades"] = CreateAllBlades ? "Yes" : "No";
            options["MergeBladeTopology"] = MergeBladeTopology ? "Yes" : "No";
            switch (BladeLoftOption)
            {
                case BladeLoftType.Streamwise:
                    options["BladeLoftOption"] = "Streamwise";
                    break;
                case BladeLoftType.Spanwise:
                    options["BladeLoftOption"] = "Spanwise";
                    break;
            }
            switch (ShroudClearance)
            {
                case ClearanceType.RelativeLayer:
                    options["ShroudClearance"] = "RelativeLayer";
                    options["LayerNumber"] = LayerNumber.ToString();
                    break;
                case ClearanceType.AbsoluteLayer:
                    options["ShroudClearance"] = "AbsoluteLayer";
                    options["LayerNumber"] = LayerNumber.ToString();
                    break;
            }
            // BladeExt is sent whatever the fluid-zone setting. The periodic-surface keys below
            // are added only when a fluid zone is created.
            options["BladeExt"] = BladeExt.ToString();
            if (CreateFluidZone)
            {
                options["CreateFluidZone"] = "Yes";
                options["CreateNamedSelections"] = CreateNamedSelections ? "Yes" : "No";
                options["PeriodicSurfExt"] = PeriodicSurfExt.ToString();
                switch (PeriodicSurfOption)
                {
                    case PeriodicSurfType.OnePiece:
                        options["PeriodicSurfOption"] = "OnePiece";
                        break;
                    case PeriodicSurfType.ThreePieces:
                        options["PeriodicSurfOption"] = "ThreePieces";
                        break;
                }
            }
            else
            {
                options["CreateFluidZone"] = "No";
            }
            return options;
        }

        /// <summary>
        /// Builds a path for this system inside the active addin directory named by
        /// GetAddinDirectory. p_extension includes the dot, and p_unique is passed straight to
        /// FileNameUtils.
        /// </summary>
        internal string calculateFileName(Melmedex.Core.Commands.IProtectedContext p_context, string p_extension, bool p_unique)
        {
            string systemID = this.GetSystemID(p_context);
            string addinDirectory = p_context.Project.FileManager.GetActiveAddinDirectoryPath(systemID, GetAddinDirectory());
            return FileNameUtils.UserFileNameFromItem(addinDirectory, systemID, p_extension, p_unique);
        }

        /// <summary>
        /// Makes sure the container holds a TurboGeometryProvider, an NDFGeometryProvider and a
        /// TFGeometryProvider. It takes the first existing instance of each type and constructs any
        /// that are absent.
        /// </summary>
        public override void PopulateProviders(Melmedex.Core.Commands.IProtectedContext context)
        {
            TurboGeometryProvider turboProvider = null;
            foreach (TurboGeometryProvider dataObject in Container.GetDataObjectsByType<TurboGeometryProvider>())
            {
                turboProvider = dataObject;
                break;
            }
            NDFGeometryProvider ndfProvider = null;
            foreach (NDFGeometryProvider dataObject in Container.GetDataObjectsByType<NDFGeometryProvider>())
            {
                ndfProvider = dataObject;
                break;
            }
            TFGeometryProvider tfProvider = null;
            foreach (TFGeometryProvider dataObject in Container.GetDataObjectsByType<TFGeometryProvider>())
            {
                tfProvider = dataObject;
                break;
            }

            Melmedex.Core.Commands.IFullContext fullContext = null;
            // A context without write permission throws before anything is created. A writable
            // context that is not an IFullContext leaves fullContext null; no provider is then
            // created and no error is raised.
            if (context.AllowDataWrite)
                fullContext = context as Melmedex.Core.Commands.IFullContext;
            else
                throw new Exception("PopulateProviders passed a context without write permissions.");

            // The new provider is not stored here. It is built from this object's data reference
            // and container under a write lock on the container.
            if (turboProvider == null && fullContext != null)
            {
                using (fullContext.ContainerWriteLock(this.Container.ContainerReference))
                {
                    turboProvider = new TurboGeometryProvider(GetDataReference(), this.Container);
                }
            }
            if (ndfProvider == null && fullContext != null)
            {
                using (fullContext.ContainerWriteLock(this.Container.ContainerReference))
                {
                    ndfProvider = new NDFGeometryProvider(GetDataReference(), this.Container);
                }
            }
            if (tfProvider == null && fullContext != null)
            {
                using (fullContext.ContainerWriteLock(this.Container.ContainerReference))
                {
                    tfProvider = new TFGeometryProvider(GetDataReference(), this.Container);
                }
            }
        }

        /// <summary>
        /// Lets other code save without first checking whether the editor is attached.
        /// UpdateTFGeometryTransferData calls it before the tools read the case from disk.
        /// </summary>
        internal void SaveIfOpen(Melmedex.Core.Commands.IProtectedContext context)
        {
            if (EditorOpen())
                SaveFile(context);
        }

        /// <summary>
        /// Chooses the target path in this order: the registered BGCaseFile location, then
        /// _filenameToUse, then a freshly calculated unique .bgd name. Callers must hold a proxy,
        /// since it is cast and used without a null check.
        /// </summary>
        protected void SaveFile(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Computed up front so a fallback name exists even when neither later branch supplies
            // one.
            string fileName = calculateFileName(context, ".bgd", true);
            if (this.BGCaseFile != null)
            {
                using (context.ContainerReadLock(this.BGCaseFile.Container))
                {
                    fileName = (string)(context.Project.GetProperty(this.BGCaseFile, "Location"));
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(_filenameToUse))
                    fileName = _filenameToUse;
            }
            // Saving happens only while the proxy reports an open case; DataSaved then marks the
            // object as saved.
            if (((BGProxy)this.Proxy).CaseOpen)
            {
                ((BGProxy)this.Proxy).SaveFile(fileName);
                base.DataSaved();
            }
        }

        public override void ProcessAugmentedPersistedData(Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> dataPairs,
                                                           Melmedex.Core.Commands.IProtectedContext context)

        {
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }


        #region command interfaces

        /// <summary>
        /// Internal method, not for use by clients.  Launches the BladeGen
        /// application and loads the case file for this instance if it exists,
        /// otherwise creates a new case.
        /// </summary>
        internal void Edit(Melmedex.Core.Commands.IFullContext context)
        {

            // A second Edit while the editor is attached only brings its window forward; nothing
            // is reloaded.
            if (EditorOpen())
            {
                RaiseEditor();
                return;
            }
            // The title observer and the file backup run before the proxy is obtained.
            EditorTitleObserver.Attach(context, this);

            BackupFiles(context);

            // Status events fired while the application loads and the case opens are ignored in
            // two cases: when this object's own state is already OutputsPending, or when the
            // cell's state is anything but OutputsPending. The flag is cleared at the end of the
            // method.
            _ignoreAppStatusChanges = (this.State == DataState.OutputsPending) ||
                                     (this.GetCellState(context).State != DataState.OutputsPending);

            if (!EditorOpen())
            {
                // The proxy is requested with this object as its owner and a callback context made
                // from the caller's context.
                Proxy = (BGProxy)AppManager.GetProxy("ANSYSbg", "", this, context.CreateCallbackContext());

                // Before calling LoadApplication, we need to pass along the journal context 
                // so that our application proxy can call "IProtectedContext.JournalContext.RecordMessage()" 
                // throughout the application's life, including CLEs.
                Proxy.JournalContext = context.RootContext;
            }
            ((BGProxy)Proxy).LoadApplication();
            // Forced, so the title is pushed even if the coordinates and system name have not
            // changed since the last reset.
            UpdateEditorTitle(true);

            // Registers for ACLE release requests on the UI queue; they arrive at
            // IEventForEditorHandler.HandleEvent below.
            AttachLifetimeObserver(new EventsForEditorObserver(this, new RequestAcleReleaseFilter(), EventsForEditorObserver.EventQueue.UI));
            // A registered case is opened if its file exists, or started fresh at the registered
            // path if the file is missing. Without a registered case, a new unique .bgd path is
            // chosen and kept in _filenameToUse for later saves and registration.
            if (this._bgdFile != null)
            {
                String filename;
                bool exists = false;
                using (context.ContainerReadLock(this._bgdFile.Container))
                {
                    filename = (String)context.Project.GetProperty(this._bgdFile, "Location");
                    exists = (bool)context.Project.GetProperty(this._bgdFile, "Exists");
                }

                if (exists)
                {
                    ((BGProxy)Proxy).LoadFile(filename);
                }
                else
                {
                    ((BGProxy)Proxy).NewCase(filename);
                }
            }
            else
            {
                _filenameToUse = calculateFileName(context, ".bgd", true);
                ((BGProxy)Proxy).NewCase(_filenameToUse);
            }
            // If the geometry had to be created, the status changed but we want to ignore
            // it.

            _ignoreAppStatusChanges = false;
        }

        /// <summary>
        /// Returns an empty array when a case was imported. When an NDF source yields no case but
        /// the converter writes a blade-row names file, those names are returned instead and
        /// nothing is registered.
        /// </summary>
        internal string[] ImportCase(Melmedex.Core.Commands.IFullContext context, string filename)
        {
            bool exists = false;
            if (this.BGCaseFile != null)
            {
                using (context.ContainerReadLock(_bgdFile.Container))
                {
                    exists = (bool)(context.Project.GetProperty(_bgdFile, "Exists"));
                }
            }
            // Import is refused while the editor is attached or while a registered case file
            // exists on disk, so existing data is never overwritten.
            if (EditorOpen() || exists)
            {
                UserReadableFailureException ex = new UserReadableFailureException(Message.Format("Cannot import: data already exists."));
                ex.SetDataContainerReference(this.Container.ContainerReference);
                throw ex;
            }

            FileInfo fileInfo = new FileInfo(filename);
            if (!fileInfo.Exists)
            {
                UserReadableFailureException ex = new UserReadableFailureException(Message.Format("Cannot import, file doesn't exist: {0}", filename));
                ex.SetDataContainerReference(this.Container.ContainerReference);
                throw ex;
            }

            BackupFiles(context);

            // The output goes to the "TS" addin directory under the source's base name. For
            // example, "rotor.ndf" or "rotor.bgd" becomes "rotor.bgd" there, and the names file
            // would be "rotor_BladerowNames.txt".
            string id = this.GetSystemID(context);
            string fileDir = context.Project.FileManager.GetActiveAddinDirectoryPath(id, "TS");
            string fileName = Path.GetFileNameWithoutExtension(filename);
            string OutputFileName = fileDir + Path.DirectorySeparatorChar + fileName + ".bgd";
            string extension = Path.GetExtension(filename);
            // Extension matching is exact and case-sensitive, so ".NDF" falls through to the
            // unrecognized branch.
            if (extension == ".ndf")
            {
                string outputBRnameFile = fileDir + Path.DirectorySeparatorChar + fileName + "_BladerowNames.txt";
                // A stale case is deleted first, so a case file found afterwards shows that this
                // conversion produced it.
                if (File.Exists(OutputFileName))
                    File.Delete(OutputFileName);
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath + @"\aisol\bin\winx64\NDFUserIO.exe";
                startInfo.Arguments = "-i " + "\"" + OutputFileName + "\" " + "\"" + filename + "\"";
                startInfo.ErrorDialog = false;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.UseShellExecute = true;
                startInfo.WorkingDirectory = fileInfo.DirectoryName;
                startInfo.RedirectStandardInput = false;
                startInfo.RedirectStandardOutput = false;
                startInfo.CreateNoWindow = true;
                Process pProcess = Process.Start(startInfo);
                // Waits at most 20000 ms (20 seconds). A process still running after that is
                // killed and the import fails.
                pProcess.WaitForExit(20000);
                if (!pProcess.HasExited)
                {
                    pProcess.Kill();
                    UserReadableFailureException ex = new UserReadableFailureException(Message.Format("BladeGen Import Existing Case aborted: The NDF file conversion to bgd has timed out."));
                    ex.SetDataContainerReference(this.Container.ContainerReference);
                    throw ex;
                }
                // With no case but a names file, the names are read, the file is deleted and the
                // names are returned without registering anything. With neither file, the import
                // fails.
                if (!File.Exists(OutputFileName))
                {
                    if (File.Exists(outputBRnameFile))
                    {
                        string[] brNames = File.ReadAllLines(outputBRnameFile);

                        File.Delete(outputBRnameFile);
                        return brNames;
                    }
                    else
                    {
                        UserReadableFailureException ex = new UserReadableFailureException(Message.Format("BladeGen Import Existing Case aborted: Selected file type is not recognized."));
                        ex.SetDataContainerReference(this.Container.ContainerReference);
                        throw ex;
                    }
                }
                // After a successful conversion, any names file is discarded.
                if (File.Exists(outputBRnameFile))
                {
                    File.Delete(outputBRnameFile);
                }
            }
            else if (extension == ".bgd")
            {
                // When the source already sits at the target path, the copy is skipped, since it
                // would otherwise copy the file onto itself.
                if (!(filename == OutputFileName))
                    File.Copy(filename, OutputFileName, true);
            }
            else
            {
                UserReadableFailureException ex = new UserReadableFailureException(Message.Format("BladeGen Import Existing Case aborted: Selected file type is not recognized."));
                ex.SetDataContainerReference(this.Container.ContainerReference);
                throw ex;
            }

            // File.Copy keeps source attributes, so resetting them to Normal clears a read-only
            // flag before the case is registered and later saved over.
            File.SetAttributes(OutputFileName, FileAttributes.Normal);
            // The new case is registered or the existing reference is repointed. The state is then
            // set to OutputsPending, and the container is signalled that outputs exist.
            BGDFileSaved(context, new FileInfo(OutputFileName));
            this.State = DataState.OutputsPending;
            using (context.ContainerWriteLock(this.Container.ContainerReference))
                this.Container.SignalOutputsGenerated();
            return new string[0];
        }

        /// <summary>
        /// Acts only when this object's state or the cell's state differs from OutputsPending. It
        /// issues the outputs-generated signal first and then records OutputsPending, so a second
        /// call with both states already OutputsPending does nothing.
        /// </summary>
        internal void Update(Melmedex.Core.Commands.IFullContext context)
        {
            if (this.State != DataState.OutputsPending || this.GetCellState(context).State != DataState.OutputsPending)
            {

                base.IssueSignalOutputsGenerated(context, false);
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    this.State = DataState.OutputsPending;
                }

            }
        }

        /// <summary>
        /// Keeps BGCaseFile pointing at newFI. An existing reference is repointed through
        /// SetFilePathCommand only when its location differs. Otherwise the file is registered and
        /// associated with the container. The association is invoked asynchronously, while the
        /// reference is stored at once under a write lock.
        /// </summary>
        internal void BGDFileSaved(Melmedex.Core.Commands.IFullContext context, FileInfo newFI)
        {
            if (this.BGCaseFile != null)
            {
                bool differ = false;
                using (context.ContainerReadLock(this.BGCaseFile.Container))
                {
                    differ = ((string)(context.Project.GetProperty(this.BGCaseFile, "Location")) != newFI.FullName);
                }
                if (differ)
                {
                    SetFilePathCommand.InvokeAndWait(context, this.BGCaseFile, newFI.FullName);
                }
            }
            else
            {
                DataReference fileRef = RegisterFileCommand.InvokeAndWait(context, newFI.FullName, null, null);
                AssociateFileWithContainerCommand.InvokeAsync(context, fileRef, this.Container.ContainerReference);
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    this.BGCaseFile = fileRef;
                }
            }
            using (context.ContainerReadLock(this.BGCaseFile.Container))
            {
            }
        }

        /// <summary>
        /// Runs in a fixed order: save the open case, run the compatibility check and warn or fail
        /// on its four values, write the mesh counts to tfgIn.txt, and run the geometry tool to
        /// produce a .geo file. It then reads machine information from the case header, stores the
        /// geometry on the TFGeometryProvider and calls Update. All temporary files are placed next
        /// to the case file.
        /// </summary>
        public void UpdateTFGeometryTransferData(IFullContext context)
        {
            SaveIfOpen(context);
            Char slash = Path.DirectorySeparatorChar;
            string filename = "";
            if (_bgdFile != null)
            {
                using (context.ContainerReadLock(this._bgdFile.Container))
                {
                    filename = (string)(context.Project.GetProperty(this._bgdFile, "Location"));
                }
            }
            FileInfo fileInfo = new FileInfo(filename);
            string basefilename = fileInfo.Name;
            Process process = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.UseShellExecute = true;
            startInfo.WorkingDirectory = fileInfo.DirectoryName;
            startInfo.FileName = "cmd";
            // cmd /S /C strips only the outer quote pair, leaving the quoted tool path and the
            // quoted file names intact. The working directory is the case's folder, so bare file
            // names are enough.
            string exeloc = "\"" + ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath + slash + "aisol\\BladeModeler\\BladeGen\\UserIO\\VistaTFCompatCheck\"";
            string outfname = Path.GetFileNameWithoutExtension(basefilename) + "_compat.txt";
            startInfo.Arguments = "/S /C \"" + exeloc + " -o \"" + basefilename + "\" \"" + outfname + "\"\"";
            process.StartInfo = startInfo;
            process.Start();
            process.WaitForExit();
            // The result file holds four integers, one per line, read in order as: angle layer
            // count, thickness layer count, angle distribution code and thickness distribution
            // code. The file is deleted once read.
            FileStream compatibilityFile = new FileStream(fileInfo.DirectoryName + slash + outfname, FileMode.Open, FileAccess.Read);
            StreamReader compatReader = new StreamReader(compatibilityFile);
            compatReader.BaseStream.Seek(0, SeekOrigin.Begin);
            int intermediateAngleLayerCount = Int32.Parse(compatReader.ReadLine());
            int intermediateThicknessLayerCount = Int32.Parse(compatReader.ReadLine());
            int angleSpanwiseDistribution = Int32.Parse(compatReader.ReadLine());
            int thicknessSpanwiseDistribution = Int32.Parse(compatReader.ReadLine());
            compatReader.Close();
            compatibilityFile.Close();
            File.Delete(fileInfo.DirectoryName + slash + outfname);
            string message = null;

            // A positive layer count only produces a warning; a negative one fails the transfer.
            if (intermediateAngleLayerCount > 0)
            {
                message = Message.Format("Intermediate angle layers used in the BladeGen model.\n\n" +
                    "A general spanwise distribution with only hub and shroud data will be used to create the Vista TF geometry.\n" +
                    "Other layer definitions in the BladeGen model will be ignored.");
                ErrorMessage.showMessage(Melmedex.Core.Messaging.MessageType.Warning, "BladeGen", message, null);
            }
            else if (intermediateAngleLayerCount < 0)
            {
                throw new UserReadableFailureException(Message.Format("Error checking the intermediate angle layers in the BladeGen model.\n" +
                    "Please check the BladeGen model is valid before continuing."));
            }

            if (intermediateThicknessLayerCount > 0)
            {
                message = Message.Format("Intermediate thickness layers used in the BladeGen model.\n\n" +
                    "A general spanwise distribution with only hub and shroud data will be used to create the Vista TF geometry.\n" +
                    "Other layer definitions in the BladeGen model will be ignored.");
                ErrorMessage.showMessage(Melmedex.Core.Messaging.MessageType.Warning, "BladeGen", message, null);
            }
            else if (intermediateThicknessLayerCount < 0)
            {
                throw new UserReadableFailureException(Message.Format("Error checking the intermediate thickness layers in the BladeGen model.\n" +
                    "Please check the BladeGen model is valid before continuing."));
            }

            // Codes 0 and 4 pass silently, codes 1 to 3 produce a warning built from the text
            // below, and any other code fails. For example, code 2 warns with the radial angle
            // text.
            switch (angleSpanwiseDistribution)
            {
                case 0:
                    {
                        message = null; //general, no message
                        break;
                    }
                case 1:
                    {
                        message = "Axial angle spanwise distribution";
                        break;
                    }
                case 2:
                    {
                        message = "Radial angle spanwise distribution";
                        break;
                    }
                case 3:
                    {
                        message = "User defined angle spanwise distribution";
                        break;
                    }
                case 4:
                    {
                        message = null; //ellipse, no message
                        break;
                    }
                default:
                    {
                        throw new UserReadableFailureException(Message.Format("Error checking the angle spanwise distribution in the BladeGen model.\n" +
                            "Please check the BladeGen model is valid before continuing."));
                    }
            }

            if (message != null)
            {
                message = Message.Format(message + " used in the BladeGen model.\n\n" +
                    "A general spanwise distribution with only hub and shroud data will be used to create the Vista TF geometry.\n" +
                    "Other layer definitions in the BladeGen model will be ignored.");
                ErrorMessage.showMessage(Melmedex.Core.Messaging.MessageType.Warning, "BladeGen", message, null);
            }

            // Same scheme for thickness, except that only 0 passes silently and 4 is an error.
            // message is reassigned in every case that does not throw, so text from the angle
            // check never carries over.
            switch (thicknessSpanwiseDistribution)
            {
                case 0:
                    {
                        message = null; //general, no message
                        break;
                    }
                case 1:
                    {
                        message = "Axial thickness spanwise distribution";
                        break;
                    }
                case 2:
                    {
                        message = "Radial thickness spanwise distribution";
                        break;
                    }
                case 3:
                    {
                        message = "User defined thickness spanwise distribution";
                        break;
                    }
                default:
                    {
                        throw new UserReadableFailureException(Message.Format("Error checking the thickness spanwise distribution in the BladeGen model.\n" +
                            "Please check the BladeGen model is valid before continuing."));
                    }
            }

            if (message != null)
            {
                message = Message.Format(message + " used in the BladeGen model.\n\n" +
                    "A general spanwise distribution with only hub and shroud data will be used to create the Vista TF geometry.\n" +
                    "Other layer definitions in the BladeGen model will be ignored.");
                ErrorMessage.showMessage(Melmedex.Core.Messaging.MessageType.Warning, "BladeGen", message, null);
            }

            // FileMode.Create truncates any previous tfgIn.txt. The two counts reach the tool
            // through the input redirection in the command line below.
            FileStream userIOInputFile = new FileStream(fileInfo.DirectoryName + slash + "tfgIn.txt", FileMode.Create, FileAccess.Write);
            StreamWriter userIOInput = new StreamWriter(userIOInputFile);
            userIOInput.BaseStream.Seek(0, SeekOrigin.Begin);
            userIOInput.WriteLine(this.StreamwiseCount.ToString());
            userIOInput.WriteLine(this.SpanwiseCount.ToString());
            userIOInput.Flush();
            userIOInputFile.Close();

            //create GeometryData
            process = new Process();
            startInfo = new ProcessStartInfo();
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.UseShellExecute = true;
            startInfo.WorkingDirectory = fileInfo.DirectoryName;
            startInfo.FileName = "cmd";
            exeloc = "\"" + ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath + slash + "aisol\\BladeModeler\\BladeGen\\UserIO\\VistaTFUIO\"";
            string outputfname = Path.GetFileNameWithoutExtension(basefilename) + ".geo";
            // The "< tfgIn.txt" redirection sits inside the quoted command, so cmd applies it to
            // the tool. The output is the case's base name with ".geo", for example "rotor.geo"
            // for "rotor.bgd".
            string arguments = "/S /C \"" + exeloc + " -o \"" + basefilename + "\" \"" + outputfname + "\" < tfgIn.txt\"";
            startInfo.Arguments = arguments;
            process.StartInfo = startInfo;
            process.Start();
            process.WaitForExit();

            //get machine type
            FileStream inputFile = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read);
            StreamReader inputReader = new StreamReader(inputFile);

            inputReader.BaseStream.Seek(0, SeekOrigin.Begin);
            int version;
            // Split(null) splits on any whitespace and keeps empty tokens, so the version is the
            // fifth token of the first line, counting empty ones. The types line is the sixth line
            // of the file, or the seventh when the version is above 30, because such versions skip
            // one extra header line.
            if (!Int32.TryParse(inputReader.ReadLine().Split(null)[4], out version))
                throw new UserReadableFailureException(Message.Format("Unable to read the version number from the bladegen model"));
            inputReader.ReadLine();
            if (version > 30)
                inputReader.ReadLine();
            inputReader.ReadLine();
            inputReader.ReadLine();
            inputReader.ReadLine();
            string typesLine = inputReader.ReadLine();
            inputReader.Close();
            inputFile.Close();
            // The first four tokens are parsed as component, configuration, rotation and units
            // types; only the first two feed MachineTypeFromBG.
            string[] types = typesLine.Split(null);
            int componentType;
            if (!Int32.TryParse(types[0], out componentType))
                throw new UserReadableFailureException(Message.Format("Unable to read the component type from the bladegen model"));
            int configType;
            if (!Int32.TryParse(types[1], out configType))
                throw new UserReadableFailureException(Message.Format("Unable to read the configuration type from the bladegen model"));
            int rotationType;
            if (!Int32.TryParse(types[2], out rotationType))
                throw new UserReadableFailureException(Message.Format("Unable to read the rotation type from the bladegen model"));
            int unitsType;
            if (!Int32.TryParse(types[3], out unitsType))
                throw new UserReadableFailureException(Message.Format("Unable to read the units type from the bladegen model"));

            //read blade geometry
            FileStream geoFile = new FileStream(fileInfo.DirectoryName + slash + outputfname, FileMode.Open, FileAccess.Read);
            StreamReader geoReader = new StreamReader(geoFile);
            // The whole .geo text is stored both as GeoData and inside the single transfer entry.
            string blade_geometry = geoReader.ReadToEnd();
            geoReader.Close();
            geoFile.Close();

            // Only one blade row is described. Status is always "OK" here because failures have
            // already thrown.
            Dictionary<string, string> outputFileProperties = new Dictionary<string, string>()
            {
                { "GeoData", blade_geometry },
                { "Status", "OK" },
                { "MachineType", Melmedex.VistaTF.DataModel.Data.Setup.GetMachineTypeString(MachineTypeFromBG(componentType, configType)) },
                { "NumBladeRows", "1" }
            };

            List<Dictionary<string, string>> transferData = new List<Dictionary<string, string>>()
                { outputFileProperties };


            // Set WriteLock just for the duration of this setting.
            TFGeometryProvider tfGeom = null;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                // Get TF geometry data object
                tfGeom = ListOperations.First(this.Container.GetDataObjectsByType<TFGeometryProvider>());
                // See if transfer data already matches what is already set; if
                // so, no need to do anything.
                List<Dictionary<string, string>> __oldOutputFileProperties = (List<Dictionary<string, string>>)context.Project.GetProperty(tfGeom.GetDataReference(), "TransferData");
                // Two object references equal, skip set
                if (object.ReferenceEquals(transferData, __oldOutputFileProperties))
                    return;
            }

            // Both properties are set under one write lock on the container. Update then signals
            // outputs when the states call for it.
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                // Set output data to geometry data object value provider
                context.Project.SetProperty(tfGeom.GetDataReference(), "GeoData", blade_geometry);
                context.Project.SetProperty(tfGeom.GetDataReference(), "TransferData", transferData);
            }

            Update(context);
        }

        /// <summary>
        /// Components 1 and 3 map regardless of configuration; components 2 and 4 depend on
        /// configuration 1 or 3. For example, component 2 with configuration 3 gives Turbine, and
        /// component 4 with configuration 1 gives DiffuserCompressor. Any other pair gives Unknown.
        /// </summary>
        private MachineType MachineTypeFromBG(int bgComponentType, int bgConfigType)
        {
            MachineType machineType = MachineType.Unknown;
            switch(bgComponentType)
            {
                case 1:
                {
                    machineType = MachineType.Centrifugal;
                    break;
                }
                case 2://impeller
                {
                    switch(bgConfigType)
                    {
                        case 1:
                        {
                            machineType = MachineType.Compressor;
                            break;
                        }
                        case 3:
                        {
                            machineType = MachineType.Turbine;
                            break;
                        }
                        default:
                        {
                            machineType = MachineType.Unknown;
                            break;
                        }
                    }
                    break;
                }
                case 3:
                {
                    machineType = MachineType.Stator;
                    break;
                }
                case 4:
                {
                    switch(bgConfigType)
                    {
                        case 1:
                        {
                            machineType = MachineType.DiffuserCompressor;
                            break;
                        }
                        case 3:
                        {
                            machineType = MachineType.DiffuserTurbine;
                            break;
                        }
                        default:
                        {
                            machineType = MachineType.Unknown;
                            break;
                        }
                    }
                    break;
                }
                default:
                {
                    machineType = MachineType.Unknown;
                    break;
                }
            }
            return (machineType);
        }
        /// <summary>
        /// Writes the INF file and returns its registered reference, or null when there is nothing
        /// to export from. With an open case, the proxy saves and writes the files; otherwise a
        /// registered case is processed by the batch application. Either way, a shroud tip profile
        /// line is then appended.
        /// </summary>
        public DataReference CreateBladeInfoFile(Melmedex.Core.Commands.IFullContext context)
        {

            // Only the Win32 and Win64 platform names pass.
            if (ApplicationConfiguration.DefaultConfiguration.Platform != "Win32" &&
               ApplicationConfiguration.DefaultConfiguration.Platform != "Win64")
            {
                UserReadableFailureException ex = new UserReadableFailureException(Message.Format("Data transfer from BladeGen to TurboGrid is only available on Windows platforms."));
                ex.SetDataContainerReference(this.Container.ContainerReference);
                throw ex;
            }

            // With neither a case nor an INF registered, the export continues only when a proxy
            // exists and the state is OutputsPending.
            if (this.BGCaseFile == null && this.FileName == null)
            {
                // First, the dependency is only formed once rather completely, so
                // if a dependent data has existed already, it will not be affected
                // by the procedures described below.

                // Second, if the data provider already exists, and the current state
                // is unacceptable, we had better to stop right now in order to avoid
                // any possible incompatibility.

                if (this.Proxy == null || this.State != DataState.OutputsPending)
                    return null;
            }

            string infPathname = null;
            string caseFilePath = "";
            if (this.FileName != null)
            {
                using (context.ContainerReadLock(this.FileName.Container))
                {
                    infPathname = (string)(context.Project.GetProperty(this.FileName, "Location"));
                }
            }
            if (this.BGCaseFile != null)
            {
                using (context.ContainerReadLock(this.BGCaseFile.Container))
                {
                    caseFilePath = (string)(context.Project.GetProperty(this.BGCaseFile, "Location"));
                }
            }
            // Create a new file if none already exists
            if (infPathname == null)
                infPathname = calculateFileName(context, ".inf", true);
            // An already registered INF is overwritten in place; otherwise a new unique .inf name
            // is used.
            FileInfo infFileInfo = new FileInfo(infPathname);
            BackupFiles(context);
            // The flag suppresses SignalState during the save, so the save's own status events do
            // not regenerate outputs.
            if (this.Proxy != null && ((BGProxy)this.Proxy).CaseOpen)
            {
                _ignoreAppStatusChanges = true;

                // Save data to the same place it exists.
                SaveFile(context);
                ((BGProxy)Proxy).WriteTGFiles(infPathname);
                _ignoreAppStatusChanges = false;
            }
            else if (this.BGCaseFile != null)
            {
                // The batch run receives the case path, the target directory after -TG, and the
                // INF name without its extension. Substring drops the last four characters, so
                // "rotor.inf" becomes "rotor".
                BGAppInfo appInfo = new BGAppInfo(context.Project.FileManager.GetActiveDesignPointDirectoryPath(), "BladeBatch");
                // case file parameter
                CUEAppArgList argList = new CUEAppArgList();
                argList.addArg("\"" + caseFilePath + "\"");
                argList.addArg("-TG \"" + infFileInfo.DirectoryName + "\"");
                argList.addArg("\"" + infFileInfo.Name.Substring(0, infFileInfo.Name.Length - 4) + "\"");
                // Call "BladeBatch" to write the INF file.

                appInfo.RunApp(argList, "Error occurred while writing INF file.", this.Container.ContainerReference);
            }
            else
                return null;

            // AppendText adds to what the previous step wrote. RelativeLayer writes the layer
            // number negated, AbsoluteLayer writes it unchanged and None writes 0; for LayerNumber
            // 3 the line ends in -3, 3 or 0.
            StreamWriter w = infFileInfo.AppendText();
            switch (this.ShroudClearance)
            {
                case ClearanceType.RelativeLayer:
                    w.WriteLine("Blade 0 Shroud Tip Profile: " + (-1 * this.LayerNumber));
                    break;
                case ClearanceType.AbsoluteLayer:
                    w.WriteLine("Blade 0 Shroud Tip Profile: " + (this.LayerNumber));
                    break;
                default:
                    w.WriteLine("Blade 0 Shroud Tip Profile: 0");
                    break;
            }
            w.Flush();
            w.Close();

            // Return result
            if (this.FileName == null)
            {
                // Register .inf file to this BladeGen.
                DataReference dataRef = RegisterFileCommand.InvokeAndWait(context, infFileInfo.FullName, null, null);
                AssociateFileWithContainerCommand.InvokeAsync(context, dataRef, this.Container.ContainerReference);
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    this.FileName = dataRef;
                }
            }
            return this.FileName;
        }
        /// <summary>
        /// Unlike the INF path, the NDF is written only from a registered case file. The open
        /// editor is saved first, but with no BGCaseFile the method still returns null.
        /// </summary>
        public DataReference CreateNDFFile(Melmedex.Core.Commands.IFullContext context)
        {

            if (ApplicationConfiguration.DefaultConfiguration.Platform != "Win32" &&
               ApplicationConfiguration.DefaultConfiguration.Platform != "Win64")
            {
                UserReadableFailureException ex = new UserReadableFailureException(Message.Format("Data transfer from BladeGen to BladeEditor is only available on Windows platforms."));
                ex.SetDataContainerReference(this.Container.ContainerReference);
                throw ex;
            }

            // Same gate as CreateBladeInfoFile: with neither a case nor an NDF registered, only a
            // held proxy in the OutputsPending state lets the export continue.
            if (this.BGCaseFile == null && this.NDFFile == null)
            {
                // First, the dependency is only formed once rather completely, so
                // if a dependent data has existed already, it will not be affected
                // by the procedures described below.

                // Second, if the data provider already exists, and the current state
                // is unacceptable, we had better to stop right now in order to avoid
                // any possible incompatibility.

                if (this.Proxy == null || this.State != DataState.OutputsPending)
                    return null;
            }

            string ndfPathname = null;
            if (this.NDFFile != null)
            {
                using (context.ContainerReadLock(this.NDFFile.Container))
                {
                    ndfPathname = (string)(context.Project.GetProperty(this.NDFFile, "Location"));
                }
            }
            // Create a new file if none already exists
            if (ndfPathname == null)
                ndfPathname = calculateFileName(context, ".ndf", true);
            FileInfo ndfFileInfo = new FileInfo(ndfPathname);

            BackupFiles(context);

            if (this.Proxy != null && ((BGProxy)this.Proxy).CaseOpen)
            {
                _ignoreAppStatusChanges = true;
                SaveFile(context);
                _ignoreAppStatusChanges = false;
            }

            if (this.BGCaseFile != null)
            {
                string caseFilePath = "";
                using (context.ContainerReadLock(this.BGCaseFile.Container))
                {
                    caseFilePath = (string)(context.Project.GetProperty(this.BGCaseFile, "Location"));
                }

                // The old NDF is deleted so that a leftover file is never taken for fresh output.
                if (File.Exists(ndfPathname))
                    File.Delete(ndfPathname);

                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath + @"\aisol\bin\winx64\NDFUserIO.exe";
                startInfo.Arguments = "-o " + "\"" + caseFilePath + "\" " + "\"" + ndfPathname + "\"";
                startInfo.ErrorDialog = false;
                // Shell execution is off so that standard output can be redirected; the handler
                // gathers lines while the tool runs.
                startInfo.UseShellExecute = false;
                startInfo.WorkingDirectory = ndfFileInfo.DirectoryName;
                startInfo.RedirectStandardInput = false;
                startInfo.RedirectStandardOutput = true;
                startInfo.CreateNoWindow = true;
                Process pProcess = Process.Start(startInfo);
                List<string> outputLines = new List<string>();
                pProcess.OutputDataReceived += (sender, e) => { if (e.Data != null) outputLines.Add(e.Data); };
                pProcess.BeginOutputReadLine();
                // The converter gets the same 20-second limit as the import path. Standard output
                // is collected while the tool runs and processed after exit.
                pProcess.WaitForExit(20000);
                if (!pProcess.HasExited)
                {
                    pProcess.Kill();
                    UserReadableFailureException ex = new UserReadableFailureException(Message.Format("BladeGen export to NFD aborted: The bgd file conversion to NDF has timed out."));
                    ex.SetDataContainerReference(this.Container.ContainerReference);
                    throw ex;
                }
                // The untimed WaitForExit after the timed one waits for redirected output to
                // drain, so outputLines is complete before it is read.
                pProcess.WaitForExit();
                int exitStatus = pProcess.ExitCode;
                // Exit codes at or below 10 pass. A higher code shows the NDFErrorMsg entry at
                // code minus 10 and then fails; exit code 14, for example, gives index 4, "NDF
                // curve data error."
                exitStatus = exitStatus - 10;
                if (exitStatus > 0)
                {
                    ErrorMessage.showMessage(Melmedex.Core.Messaging.MessageType.Error, "BladeGen", Message.Format("BladeGen: " + NDFErrorMsg[exitStatus]), null);
                    UserReadableFailureException ex = new UserReadableFailureException(Message.Format("BladeGen NDF export failed: No NDF file written."));
                    ex.SetDataContainerReference(this.Container.ContainerReference);
                    throw ex;
                }

                // Only lines wrapped whole in the warning tags are shown, stripped of the tags;
                // all other output is dropped.
                foreach (String line in outputLines)
                {
                    if (IsWarningLine(line))
                    {
                        ErrorMessage.showMessage(Melmedex.Core.Messaging.MessageType.Warning, "BladeGen", Message.Format("BladeGen: " + GetWarningLine(line)), null);
                    }
                }

                pProcess.Close();
            }
            else
                return null;

            // Return result
            if (this.NDFFile == null)
            {
                // Register .ndf file to this BladeGen.
                DataReference dataRef = RegisterFileCommand.InvokeAndWait(context, ndfFileInfo.FullName, null, null);
                AssociateFileWithContainerCommand.InvokeAsync(context, dataRef, this.Container.ContainerReference);
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    this.NDFFile = dataRef;
                }

            }
            return this.NDFFile;
        }

        /// <summary>
        /// A line must both start and end with the tags to count.
        /// </summary>
        private bool IsWarningLine(string strLine)
        {
            return (strLine.StartsWith(strWarningBegTag) && strLine.EndsWith(strWarningEndTag));
        }

        /// <summary>
        /// For "&lt;bgUserIO_warning&gt;Check hub&lt;/bgUserIO_warning&gt;" the result is "Check
        /// hub". Lines without both tags are returned unchanged.
        /// </summary>
        private string GetWarningLine(string strLine)
        {
            if (!IsWarningLine(strLine))
                return strLine;
            return strLine.Substring(strWarningBegTag.Length, strLine.Length - strWarningBegTag.Length - strWarningEndTag.Length);
        }

        /// <summary>
        /// The open case is written before the base saves the object's data, as in
        /// AugmentPersistedData.
        /// </summary>
        public override void SaveAllData(Melmedex.Core.Commands.IFullContext context)
        {
            if (this.EditorOpen())
            {
                SaveFile(context);
            }
            base.SaveAllData(context);
        }

        /// <summary>
        /// Does nothing when no proxy is held.
        /// </summary>
        public void CloseDocument()
        {
            if (this.EditorOpen())
                ((BGProxy)Proxy).CloseDocument();
        }

        /// <summary>
        /// This method is called by the proxy for this data object. It is
        /// called when the DataModelStateChangedEvent is fired from the
        /// ActiveX control.
        /// </summary>
        /// <param name="context"></param>
        public override void SignalState(Melmedex.Core.Commands.IFullContext context)
        {
            // When not suppressed, it announces a change of BGCaseFile. In the OutputsPending
            // state it first registers the case if none is registered yet, using _filenameToUse
            // when Edit set it and a new unique .bgd name otherwise, and then signals generated
            // outputs.
            if (!_ignoreAppStatusChanges)
            {
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    this.SignalPropertyChanges(new string[] { "BGCaseFile" });
                }
                if (this.State == DataState.OutputsPending)
                {
                    if (this.BGCaseFile == null)
                    {
                        string fileName = calculateFileName(context, ".bgd", true);
                        if (!String.IsNullOrEmpty(_filenameToUse))
                            fileName = _filenameToUse;
                        BGDFileSaved(context, new FileInfo(fileName));
                    }
                    using (context.ContainerWriteLock(this.Container.ContainerReference))
                        this.Container.SignalOutputsGenerated();
                }
            }
        }


        #endregion

        #region events
        /// <summary>
        /// Only the INF output is removed; the BGD case stays registered.
        /// </summary>
        public override void RemoveOutputs(Melmedex.Core.Commands.IFullContext context)
        {
            BackupFiles(context);
            DataReference infFile = null;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                infFile = this.FileName;
            }
            if (infFile != null)
            {
                String fileName;
                using (context.ContainerReadLock(infFile.Container))
                {
                    // The location is read before the reference is unregistered, because the curve
                    // file names are derived from it.
                    fileName = (String)(context.Project.GetProperty(infFile, "Location"));
                }
                UnregisterFileCommand.InvokeAsync(context, infFile, DeleteIfNotUsed.Force, true);

                // The curve files share the INF base name: "rotor.inf" gives rotor_hub.curve,
                // rotor_shroud.curve and rotor_profile.curve. Each is deleted only if present.
                String directory = Path.GetDirectoryName(fileName);
                String baseFileName = Path.GetFileNameWithoutExtension(fileName);
                FileInfo hubTipProfileInfo = new FileInfo(Path.Combine(directory, baseFileName + "_hub.curve"));
                FileInfo shroudTipProfileInfo = new FileInfo(Path.Combine(directory, baseFileName + "_shroud.curve"));
                FileInfo bladeProfileInfo = new FileInfo(Path.Combine(directory, baseFileName + "_profile.curve"));
                if (hubTipProfileInfo.Exists)
                {
                    hubTipProfileInfo.Delete();
                }
                if (shroudTipProfileInfo.Exists)
                {
                    shroudTipProfileInfo.Delete();
                }
                if (bladeProfileInfo.Exists)
                {
                    bladeProfileInfo.Delete();
                }
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    this.FileName = null;
                }
            }
            base.RemoveOutputs(context);
        }

        /// <summary>
        /// Unregisters the case file with forced deletion and clears only BGCaseFile; FileName and
        /// NDFFile are left as they are.
        /// </summary>
        public override void ResetData(Melmedex.Core.Commands.IFullContext context)
        {
            BackupFiles(context);
            DataReference bgFile = null;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                bgFile = this.BGCaseFile;
            }
            if (bgFile != null)
            {
                UnregisterFileCommand.InvokeAsync(context, bgFile, DeleteIfNotUsed.Force, true);

                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    this.BGCaseFile = null;
                }
            }

            base.ResetData(context);
        }

        public override void SetEditorCoordinates(string coords)
        {

            // Each setter updates one part of the title and pushes it only while the editor is
            // attached.
            _editorTitle.Coordinates = coords;
            UpdateEditorTitle(false);
        }

        public override void SetEditorSystemName(string systemName)
        {

            _editorTitle.SystemName = systemName;
            UpdateEditorTitle(false);
        }

        /// <summary>
        /// Pushes "coordinates : system name" only while the editor is attached and either the
        /// title changed or force is set. Resetting afterwards stops the same title from being sent
        /// again.
        /// </summary>
        private void UpdateEditorTitle(bool force)
        {
            if (EditorOpen() && (_editorTitle.HasBeenModified() || force))
            {
                _proxy.SetEditorTitle(_editorTitle.Coordinates + " : " + _editorTitle.SystemName);
                _editorTitle.Reset();
            }
        }



        /// <summary>
        /// ImportCase uses the same literal for its output directory, so the two must stay equal
        /// for imported and generated files to share a folder.
        /// </summary>
        public override string GetAddinDirectory()
        {
            return "TS";
        }

        // As a SourceDataObject, clients assume we can always shut down
        // even if we wanted to prevent that.
        public override void ShutdownSourceDataObject()
        {
            // The base shutdown runs first, then the editor is released. The observer is
            // unsubscribed only while the event framework still exists, since it is gone during
            // project shutdown.
            base.ShutdownSourceDataObject();
            if (EditorOpen())
            {
                ForceProxyRelease();
            }
            //If the project is being shutdown,  Event Framework is shut down
            if (EventManager.FrameworkInstance != null)
            {
                EventManager.FrameworkInstance.Unsubscribe(this._projectSavedObserver);
                this._projectSavedObserver = null;
            }
        }
        #endregion events

        #region IAcquirable Members

        /// <summary>
        /// Specifies the file property names for the data object
        /// that need to be copied when the object is duplicated.
        /// </summary>
        public override IEnumerable<string> DuplicateFileProperties
        {
            // Only the case file is copied. CopyInternals clears the INF and NDF references so
            // that the copy writes its own.
            get { return new string[] { "BGCaseFile" }; }
        }

        /// <summary>
        /// This method is open for overriding, but developer should ensure that,
        /// the base class method is always called.
        /// </summary>
        public override void CopyInternals(Melmedex.Core.Commands.IFullContext context, ICustomDuplicate source,
            Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap, string systemID)
        {
            // The references are cleared after the base copy, so the duplicate does not share the
            // source's exported files.
            base.CopyInternals(context, source, upstreamContainerMap, systemID);
            _infFile = null;
            _ndfFile = null;
        }

        /// <summary>
        /// This method is open for overriding, but developer should ensure that,
        /// the base class method is always called.
        /// </summary>
        /// <param name="context">The <see cref="Melmedex.Core.Commands.IFullContext"/>.</param>
        /// <param name="sourceContainer">
        /// The <see cref="Melmedex.Core.DataModel.DataObjects.DataObjectContainer"/> that gets duplicated.
        /// </param>
        /// <param name="upstreamContainerMap">The mapping that is used for the upstream containers.</param>
        /// <param name="systemID">The duplicated system ID.</param>
        public override void PostDuplicate(Melmedex.Core.Commands.IFullContext context, DataObjectContainer sourceContainer,
            Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap, string systemID)
        {
            // The logic below is for error prevention. As the file property "_bgdFile" gets copied, it is possible
            // that the underlying file is missing. In this case, the data gets unacceptable by setting state to
            // "Range".

            DataReference dataRef = null;
            bool fileExists = false;

            // A missing reference counts the same as a missing file: both leave fileExists false
            // and set State to Range.
            base.PostDuplicate(context, sourceContainer, upstreamContainerMap, systemID);

            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                dataRef = this._bgdFile;
            }

            if (dataRef != null)
            {
                using (context.ContainerReadLock(dataRef.Container))
                {
                    fileExists = (bool)context.Project.GetProperty(dataRef, "Exists");
                }
            }

            if (!fileExists)
            {
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    // this is state "Unacceptable"
                    this.State = DataState.Range;
                }
            }
        }

        /// <summary>
        /// This method returns a value indicating whether the duplicated container is in ready 
        /// state to process "Container.SignalOutputsGenerated".
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override bool CanSignalOutputsGeneratedAfterDuplicate(Melmedex.Core.Commands.IFullContext context)
        {
            // Always true, so the duplicate may signal generated outputs right after duplication.
            return true;
        }

        /// <summary>
        /// Returns prefix of help topic ID for this object.
        /// </summary>
        public override string HelpIDPrefix
        {
            get { return "TurboSystem_BladeDesign"; }
        }

        #endregion

        /// <summary>
        /// The flag is set before closing, so events raised by the close are ignored; it stays set
        /// until a later step clears it. The proxy is used without a null check, which is why the
        /// callers here check EditorOpen first.
        /// </summary>
        public void ForceProxyRelease()
        {
            this._ignoreAppStatusChanges = true;
            this.CloseDocument();
            Melmedex.CFX.Foundation.FoundationAddin.AppManager.ReturnProxy(this._proxy);
            this.Proxy = null;
        }

        public void AbnormalAppExit()
        {
        }

        /// <summary>
        /// Saving needs a current command context. Without one the case is not saved, but shutdown
        /// still runs.
        /// </summary>
        public void SaveAndQuit()
        {
            if (Melmedex.Core.Commands.CurrentContext.AsCommandContext != null)
            {
                this.SaveIfOpen(Melmedex.Core.Commands.CurrentContext.AsCommandContext);
            }
            this.ShutdownSourceDataObject();
        }

        public void NormalAppExit()
        {
        }

        /// <summary>
        /// Uses the proxy's own context, so no caller context is needed; with no proxy, nothing is
        /// backed up.
        /// </summary>
        public void BackupFilesForActiveApp()
        {
            if (this._proxy != null)
            {
                this.BackupFiles(this._proxy.Context);
            }
        }

        #region IEventForEditorHandler Members

        /// <summary>
        /// Forwards the release request to the application only while the editor is attached.
        /// </summary>
        void Melmedex.CFX.Foundation.Events.IEventForEditorHandler.HandleEvent(Melmedex.Core.Events.IEvent eventInfo)
        {
            // This event type is only triggered when other data object requests the ACLE
            // to be released. For example "Delete" an upstream EPG usually triggers this event.
            if (this.EditorOpen())
            {
                ((BGProxy)Proxy).SendRequestACLERelease();
            }
        }

        #endregion

        #region IProjectSavedEventHandler Members

        /// <summary>
        /// Called on each project save through the observer that init subscribes.
        /// </summary>
        void Melmedex.CFX.Foundation.Events.IProjectSavedEventHandler.HandleEvent(Melmedex.Core.Events.IEvent eventInfo)
        {
            this.BackupFilesForActiveApp();
        }

        #endregion
    }
}
