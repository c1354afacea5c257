using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.Preference;
using Melmedex.Core.Units;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.EngineeringData.Commands.Apip;
using Melmedex.EngineeringData.Commands.ProjectMigrationHandlers;
using Melmedex.EngineeringData.Commands.ScriptMigrationHandlers;
using Melmedex.EngineeringData.Commands.CurveFitting;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.UtilsHelper;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.ParameterManager;
using Melmedex.ProjectSchematic;
using IronPython.Modules;
using System.Collections.ObjectModel;
using Melmedex.EngineeringData.Core;
using System.Collections;
using Melviren.ComponentSystem;
using Melmedex.Utilities.Collections;
using static Melmedex.EngineeringData.Core.Util;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.WBDBMigrate;


namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// The EngineeringData Addin.
    /// </summary>
    public class Addin : PersistableAddinBase
    {
        #region Public Fields

        public const string ExternalModelOutputProvider = "ExternalModelOutputProvider";
        public const string AIMEngineeringDataMaterialOutputProvider = "AIMEngineeringDataMaterialOutputProvider";

        /// <summary>
        /// Command names and toolbox ids used in command attributes.
        /// </summary>
        public static class Names
        {
            public const string AddinToolboxId = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
            public const string MixtureNodeName = "Mixture";
            public const string DeleteMixture = "DeleteMixture";
            public const string GetMixturesName = "GetMixtures";

            public static class ToolBox
            {
                public const string LibraryToolboxId = "ignore:Engineering Data Favorite Library";
            }
        }
        #endregion

        #region protected Fields
        internal MigrationHandler_12_1_0_0 _MH_12_1_0_0;
        #endregion

        #region Private Fields
        /// <summary>
        /// The instance of the exporter sheet Addin with some functionality that is exposed
        /// to other Addins that need it.
        /// </summary>
        private static Addin _AddinInstance = null;
        /// <summary>
        /// The class level lock use to prevent execution of Engineering Data during other thread execution that is not valid.
        /// </summary>
        public static readonly object ClassLock = new object();

        internal static IMaterial masterMaterial = null;
        internal static bool hasInitialized = false; //set to true after the Library has been loaded for the first time

        // FilterForSystem is obsolete, use FilterInformation.FilterByContainer instead
        // FilterForSystem is kept for backwards compatibility with older hosts, e.g., 17.0 BCI
        internal static bool _filterForSystem = true; //determines whether to show all materials or materials filtered by selected system
        #endregion

        #region Private Constant Fields

        private const String WorkbenchWindows32Dir = "intel";
        private const String WorkbenchWindows64Dir = "winx64";
        private const String WorkbenchLinux32Dir = "linia32";
        private const String WorkbenchLinux64Dir = "linx64";

        #endregion

        #region Protected Fields

        protected static String _targetSolver = ""; // by default, don't know which solver

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the  <see cref="Addin"/> instance.
        /// </summary>
        public static Addin Instance
        {
            get { return _AddinInstance; }
            internal set { _AddinInstance = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Addin"/> class.  
        /// The Framework uses Activator.CreateInstance() to construct this class.
        /// </summary>
        /// <exception cref="System.ApplicationException">Class should only be constructed one time by the Framework.
        /// </exception>
        public Addin()
        {
            // The framework creates this type once by reflection; a second construction throws so
            // Instance always points at the one loaded add-in.
            if (_AddinInstance != null)
            {
                throw new ApplicationException("Class should only be constructed one time by the Framework");
            }

            _AddinInstance = this;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the workbench platform folder name.
        /// </summary>
        /// <returns></returns>
        private static String GetWorkbenchPlatformDirectory()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                if (IntPtr.Size == 4)
                    return WorkbenchWindows32Dir;
                if (IntPtr.Size == 8)
                    return WorkbenchWindows64Dir;
            }
            else if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                if (IntPtr.Size == 4)
                    return WorkbenchLinux32Dir;
                if (IntPtr.Size == 8)
                    return WorkbenchLinux64Dir;
            }

            throw new NotSupportedException(Message.Format("The current OS is not supported!"));
        }

        // helper function to check whether the process contains input property changes
        // an input property change is a change that impacts the output (and hence the design point cache).

        private static bool IsInputPropertyChange(IEvent e)
        {
            // Defaults to true: when the usage data is missing the change is treated as an input
            // change, since this result is only a hint that triggers SignalUpdated.
            bool signalUpdated = true;

            Object isChangeImplicitObj = e.GetData("IsChangeImplicit");
            // Implicit changes carry a single ImplicitChangeType; only an Input usage counts as an
            // output-affecting change.
            if (isChangeImplicitObj != null && (bool)isChangeImplicitObj == true)
            {
                // see if the change was due to just a change in the usages:
                if ((SpecUsage)(e.GetData("ImplicitChangeType")) != SpecUsage.Input)
                    signalUpdated = false;
            }
            else
            {
                // here the typical case, see if any usage changes are only "Definitions changed (Output)" for all the changed properties..
                // note that if PropertyChangeUsages is null for some reason, then the updated flag will get raised - its only a hint to do the pre-check.
                Melmedex.Utilities.Collections.ReadOnlyDictionary<string, SpecUsage> usageDict = (Melmedex.Utilities.Collections.ReadOnlyDictionary<string, SpecUsage>)e.GetData("PropertyChangeUsages");
                if (usageDict != null)
                {
                    // Explicit changes count as input changes when at least one changed property
                    // has Input usage; a change whose properties are all Output usage, such as a
                    // curve fit toggle, is not.
                    if (!usageDict.Values.Contains(SpecUsage.Input))
                        signalUpdated = false;
                }
            }
            return signalUpdated;
        }

        /// <summary>
        /// Gets or sets the target solver.
        /// If not set, the default will be used.
        /// </summary>
        public static String TargetSolver
        {
            get { 
                return _targetSolver; 
            }
            set
            {
                // Null or empty falls back to the solver preference, so after any assignment the
                // getter never returns empty unless the preference itself is empty.
                if (string.IsNullOrEmpty(value))
                    _targetSolver = Melmedex.EngineeringData.Core.Preference.Instance.Solver;
                else
                    _targetSolver = value;
            }
        }

        /// <summary>
        /// Gets the master material.
        /// </summary>
        public static IMaterial MasterMaterial
        {
            get
            {
                return Addin.masterMaterial;
            }
        }

        /// <summary>
        /// Gets or sets the has initialized.
        /// </summary>
        public static Boolean HasInitialized
        {
            get
            {
                return Addin.hasInitialized;
            }
            set
            {
                Addin.hasInitialized = value;

                // Clearing the initialized flag also drops the cached master material, so a later
                // initialization starts without the old material.
                if (!HasInitialized)
                {
                    Addin.masterMaterial = null;
                }
            }
        }

        /// <summary>
        /// Gets the library manager.
        /// </summary>
        /// <value>
        /// The library manager.
        /// </value>
        public static LibraryManager LibraryManager
        {
            get
            {
                return EngineeringData.Commands.LibraryManager.Instance;
            }
        }

        /// <summary>
        /// Gets the favorite.
        /// </summary>
        /// <value>
        /// The favorite.
        /// </value>
        public static FavoriteManager Favorite
        {
            get
            {                
                return FavoriteManager.Instance;
            }
        }

        /// <summary>
        /// Gets the Graphing Manager instance.
        /// </summary>
        public static GraphingManager GraphingManager
        {
            get
            {
                return EngineeringData.Commands.GraphingManager.Instance;
            }
        }

        /// <summary>
        /// Gets the graph container.
        /// </summary>
        /// <value>
        /// The graph container.
        /// </value>
        public static EDContainer GraphContainer
        {
            get
            {
                return GraphingManager.GraphContainer;                
            }
        }

        // FilterForSystem is obsolete, use FilterInformation.FilterByContainer instead
        // FilterForSystem is kept for backwards compatibility with older hosts, e.g., 17.0 BCI
        /// <summary>
        /// Gets or sets the filter for system.
        /// </summary>
        /// <value>
        /// The filter for system.
        /// </value>
        public static Boolean FilterForSystem
        {
            get
            {
                return _filterForSystem;
            }
            set
            {
                _filterForSystem = value;
            }
        }

        #endregion

        #region PersistableAddinBase Methods

        /// <summary>
        /// Loads the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void Load(AddinLoadContext context)
        {
            // ensure GetUnitSystemNames was called so that the unit system got registered (before processing the migrations)
            Melmedex.EngineeringData.Core.Util.UnitsManagerWrapper.GetUnitSystemNames();

            // register all commands in assembly (by default registers anything that is derived from Melmedex.Core.Commands.Command in this assembly)
            context.CommandManager.RegisterAllFromExecutingAssembly();

            // Engineering data translation file
            TranslationFile.LoadTranslation("Addins/EngineeringData");

            //Tell framework to call InitializePreferences command at "right time"
            try
            {
                // Preference loading failures are swallowed so the add-in still loads with default
                // preferences.
                Melmedex.Core.Preference.Commands.LoadPreferencesCommand.InvokeAndWait(context.CommandManager.RootContext, "EngDataPreferences");
            }
            catch { }

            try
            {
                // Feature loading must not stop the add-in from loading; per-resource failures are
                // reported inside LoadFeatures.
                FeatureAssemblyHelper.LoadFeatures(System.Reflection.Assembly.GetExecutingAssembly());
            }
            catch (System.Exception)
            {
            }

            // register component template
            var componentTemplate = context.TemplateRepository.AddComponentTemplate("EngDataCellTemplate");
            componentTemplate.SetComponentTypeAbbreviation("Engineering Data");
            componentTemplate.SetApipName("Engineering Data");
            componentTemplate.SetIsQaServiceProduct(true);
            componentTemplate.SetCreatingCommand(typeof(InitializeEngineeringDataLibrary));
            componentTemplate.SetDeletingCommand(typeof(DeletingContainerCommand));
            componentTemplate.SetUpdateCommand(typeof(UpdateEngineeringDataLibrary));
            componentTemplate.SetComponentStatusQuery(typeof(GetEngineeringDataCellState));
            componentTemplate.SetComponentPropertyDataQuery(typeof(GetCellPropertyQuery));
            componentTemplate.SetDuplicateContainerCommand(typeof(DuplicateEngineeringDataCell));
            // needs to be consistent with system template names
            componentTemplate.AddRequiredInputTypeSet(new RequiredInput("FEMSetup", 1));
            // A count of -1 registers the input type with no fixed count, unlike FEMSetup which is
            // registered with a count of 1.
            componentTemplate.AddRequiredInputTypeSet(new RequiredInput(MatMLObjectType,-1));

            // External model links are registered on Windows always, and on other platforms only
            // when the named feature flag is enabled.
            if ((Environment.OSVersion.Platform == PlatformID.Win32NT) || Melmedex.Utilities.Features.Current.GetFeatureState("Mechanical.ExternalModelLinkingToEngineeringDataOnLinux").IsEnabled)
                componentTemplate.AddRequiredInputTypeSet(new RequiredInput(ExternalModelOutputProvider, -1));

            componentTemplate.AddRequiredInputTypeSet(new RequiredInput(AIMEngineeringDataMaterialOutputProvider, -1));
            // add any type that we can initialize to
            componentTemplate.AddRequiredInputTypeSet(new string[0]);
            componentTemplate.ComponentImageName = "EngDataComponent16x16";
            componentTemplate.SetOutputTypes("EngineeringData","Material");
            componentTemplate.SetCanUseTransferDataQuery(typeof(EngineeringDataCanUseTransferData));
            componentTemplate.SetDataSourceListChangedCommand(typeof(SetSourcesChangedCommand));
            componentTemplate.SetRefreshCommand(typeof(RefreshCommand));


            SystemTemplateRecord engDataSystemTemplate =
                context.TemplateRepository.AddSystemTemplate("EngData").SetDefaultSystemName(Locale.LocalizeString("Engineering Data")).SetToolboxDisplayText(Locale.LocalizeString("Engineering Data")).
                    SetComponentTemplateNames(new string[] { "EngDataCellTemplate" }).SetComponentNames(new string[] { Locale.LocalizeString("Engineering Data") }).
                    SetSystemType("Engineering Data").SetSystemTypeAbbreviation("ENGD").
                    SetApipApplication("Engineering Data").SetApipApplicationType("Other").SetIsPrepPost(true); 
            engDataSystemTemplate.ToolboxGroup = "Component Systems";
            engDataSystemTemplate.Image = "EngData16x16";
            engDataSystemTemplate.SystemHelpId = "wb2sb_engdataapp";

            // Register file type
            context.FileTypeRepository.RegisterFileTypeTemplate("EngineeringData",
                null, Locale.EDFileTypeDescription, "EngDataLibrary16x16", typeof(ImportEngineeringData), new string[] { "xml", "engd" });

            // Response to data migration events
            WBDBMigrate.Addin.Manager.RegisterCallback(new WBDBMigrate.Manager.ResumeWBDBDelegate(Migration.DoWBDBMigrate));

            //ProjectMigrationHandlers
            _MH_12_1_0_0 = new MigrationHandler_12_1_0_0(); 
            // Handlers are registered in version order; the 12.1 handler is kept in a field
            // because Migrate calls it directly later.
            context.MigrationManager.RegisterMigrationHandler(_MH_12_1_0_0);
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandler_13_0_0_80());
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandler_13_0_0_252());
            context.MigrationManager.RegisterMigrationHandler(MigrateDefinitionMethodQualifier.ProjectMigration());
            context.MigrationManager.RegisterMigrationHandler(MigrateDefinitionMethodQualifier.ScriptMigration());
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandler_14_0_0_284());
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandler_14_0_0_334());
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandler_14_5_0_245());
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandler_14_5_7_496());
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandler_15_0_0_118());
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandler_16_0_0_190());
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandler_16_0_0_200());
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandler_16_0_0_267());
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandler_16_0_0_311());
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandler_16_0_0_358());        
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandler_16_0_0_382());
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandler_17_0_0_50()); // Project file migration
            context.MigrationManager.RegisterMigrationHandler(new ScriptMigrationHandler_17_0_0_50()); // Standalone script file migration
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandler_17_0_0_85()); // Project file migration
            context.MigrationManager.RegisterMigrationHandler(new ScriptMigrationHandler_17_0_0_85()); // Standalone script file migration
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandler_17_0_0_166()); // Project file migration
            context.MigrationManager.RegisterMigrationHandler(new ScriptMigrationHandler_17_0_0_166()); // Standalone script file migration
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandler_17_0_0_217()); // Project file migration
            context.MigrationManager.RegisterMigrationHandler(new ScriptMigrationHandler_17_0_0_217()); // Standalone script file migration
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandler_17_0_0_245()); // Project file migration
            context.MigrationManager.RegisterMigrationHandler(new ScriptMigrationHandler_17_0_0_245()); // Standalone script file migration
            context.MigrationManager.RegisterMigrationHandler(AddEmptyDefinitionAndBehavior.ProjectMigration());
            context.MigrationManager.RegisterMigrationHandler(AddEmptyDefinitionAndBehavior.ScriptMigration());
            context.MigrationManager.RegisterMigrationHandler(RemoveQuantizedQualifierAndResolutionProperty.ProjectMigration());
            context.MigrationManager.RegisterMigrationHandler(RemoveQuantizedQualifierAndResolutionProperty.ScriptMigration());
            context.MigrationManager.RegisterMigrationHandler(AppendFieldVariableQualifiersTo181NewlySupportedMaterialProperties.ProjectMigration());
            context.MigrationManager.RegisterMigrationHandler(AddNewBilinearCurveQualifiers.ProjectMigration());
            context.MigrationManager.RegisterMigrationHandler(ReplaceUserFrequencyFieldVariable.ProjectMigration());
            context.MigrationManager.RegisterMigrationHandler(ReplaceUserFrequencyFieldVariable.ScriptMigration());
            context.MigrationManager.RegisterMigrationHandler(AddConstantPressureDefinitionMethodToSpecificHeat.ProjectMigration());
            context.MigrationManager.RegisterMigrationHandler(AddConstantPressureDefinitionMethodToSpecificHeat.ScriptMigration());
            context.MigrationManager.RegisterMigrationHandler(MigrationHandler_19_0_0_44.ProjectMigration());
            context.MigrationManager.RegisterMigrationHandler(MigrationHandler_19_0_0_63.ProjectMigration());
            context.MigrationManager.RegisterMigrationHandler(MigrationHandler_19_0_0_97.ProjectMigration());
            context.MigrationManager.RegisterMigrationHandler(MigrationHandler_19_0_0_97.ScriptMigration());
            context.MigrationManager.RegisterMigrationHandler(MigrationHandler_19_0_0_100.ProjectMigration());
            context.MigrationManager.RegisterMigrationHandler(ConvertAlternatingStressToSNCurve.ProjectMigration());
            context.MigrationManager.RegisterMigrationHandler(ConvertAlternatingStressToSNCurve.ScriptMigration());
            context.MigrationManager.RegisterMigrationHandler(ReplaceDampingCoefficientWithDampingRatio.ProjectMigration());
            context.MigrationManager.RegisterMigrationHandler(ReplaceDampingCoefficientWithDampingRatio.ScriptMigration());
            context.MigrationManager.RegisterMigrationHandler(UseAnandAsDefinitionInAnandViscoPlasticity.ProjectMigration());
            context.MigrationManager.RegisterMigrationHandler(UseAnandAsDefinitionInAnandViscoPlasticity.ScriptMigration());
            context.MigrationManager.RegisterMigrationHandler(LicensedMDSCopyUrnToNameInSource.ProjectMigration());
            context.MigrationManager.RegisterMigrationHandler(AddFormatAndDimensionQualifiersToAnisotropicElasticity.ProjectMigration());
            context.MigrationManager.RegisterMigrationHandler(AddReferenceUnitsToKinematicHardeningStaticRecovery.ProjectMigration());
            context.MigrationManager.RegisterMigrationHandler(SwitchGILAlgorithmOptions.ProjectMigration());
            context.MigrationManager.RegisterMigrationHandler(SwitchGILAlgorithmOptions.ScriptMigration());
            context.MigrationManager.RegisterMigrationHandler(RemoveWhiteSpacesFromMaterialName.ProjectMigration());
            
            // Initialize the MigrationHandler
            EntityPropertyMigrationUtil_12_1_0_0.Migrate(context);
        }

        /// <summary>
        /// Called when the Framework is unloading the addin due to shutting down or the user unloading the addin via the user interface.  
        /// Implement this method to unload any services or resources.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void Unload(AddinUnloadContext context)
        {
            // Nothing to save until the library has loaded once; the managers may not hold data
            // before then.
            if (Melmedex.EngineeringData.Commands.Addin.hasInitialized)
            {
                if (Melmedex.EngineeringData.Commands.Addin.Favorite != null)
                {
                    Melmedex.EngineeringData.Commands.Addin.Favorite.Save();
                }
                if (LibraryManager.HasInstance)
                {
                    LibraryManager.SaveLibraryRecords();
                }
                Melmedex.EngineeringData.DataModel.FieldVariableRegistry.Instance().Save();
                Melmedex.EngineeringData.DataModel.CustomModelRegistry.Instance().Save();
                Melmedex.EngineeringData.Core.Preference.Instance.Save(); 
            }
            // Response to data migration events
            WBDBMigrate.Addin.Manager.UnregisterCallback(new WBDBMigrate.Manager.ResumeWBDBDelegate(Migration.DoWBDBMigrate));
            // The migration callback is removed with a new delegate over the same method, which
            // matches the one registered in Load by delegate equality.
            context.CommandManager.UnregisterAllFromExecutingAssembly();

            // we must tell the APIP manager to stop so any open connection is closed
            // otherwise it is possible that the APIP process will stay open because WB is not unloading it
            // the framework is holding it open.
            try
            {
                // Stop failures are ignored so the rest of unloading is not interrupted.
                ApipClientManager.Stop();
            }
            catch (Exception) {}
        }

        /// <summary>
        /// Creates the container.
        /// </summary>
        /// <param name="containerType">Type of the container.</param>
        /// <returns></returns>
        public override IDataContainer CreateContainer(string containerType)
        {
            if (containerType == "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
            {
                return new EDContainer("Melmedex.EngineeringData.Commands.Addin:Engineering Data");
            }
            return null;
        }

        /// <summary>
        /// Called when the Framework needs to load content for a container.
        /// This is called when the container is being loaded from an on
        /// disk project file. If the container is being reloaded from a running session in memory of the project, 
        /// this method will not be called.
        /// </summary>
        /// <param name="container">The associated Container instance for this data container reference.</param>
        /// <param name="reference">The reference.</param>
        /// <param name="context">The context.</param>
        public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context)
        {
            // Only Engineering Data containers are handled; other container types reaching this
            // add-in are left untouched.
            if (container.GetTypeString() != "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                return;

            // Re-keying happens before the write lock is taken and before content loads, so the
            // container is reachable under "MaterialKey", the key
            // RemapFileReferencesForEachContainer looks it up by.
            context.ReKeyContainer(reference, "MaterialKey");
            using (LockHelper.ContainerWriteLock(context.CommandContext, reference))
            {
                EDContainer myContainer = container as EDContainer;
                // The migration message handler is attached only for the duration of
                // LoadContainerContent. If loading throws, the detach below is skipped and the
                // handler stays attached.
                MigrationPublishEvent.handleMigrationMessage += MigrationPublishEvent.SendMigrationMessage;
                myContainer.LoadContainerContent(context);
                MigrationPublishEvent.handleMigrationMessage -= MigrationPublishEvent.SendMigrationMessage;
            }
        }

        /// <summary>
        /// Gets the version of the addin
        /// </summary>
        /// <value></value>
        public override Version Version
        {
            get { return VersionUtils.CurrentVersion; }
        }

        /// <summary>
        /// Gets the container persistence scope.
        /// </summary>
        /// <param name="containerType">Type of the container.</param>
        /// <returns></returns>
        public override PersistenceScope GetContainerPersistenceScope(string containerType)
        {
            if (containerType == "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
            {
                // Engineering Data containers persist with their system on save; every other type
                // uses project scope.
                return PersistenceScope.SystemOnSave;
            }
            else
            {
                return PersistenceScope.Project;
            }
        }

        /// <summary>
        /// Migrates the xml content found in the PersistenceContext according
        /// to a PersistenceScope to the latest version of the Addin.
        /// </summary>
        /// <param name="context">The data containg the content to be migrated.</param>
        /// <param name="scope">The scope of the content.</param>
        public override void Migrate(PersistenceContext context, PersistenceScope scope)
        {
            // the migration handler during context.Writer or UMDPersistenceReader_Read, which should be before "Migrate" in terms of timing
            // we do not call the migration handler in "Migrate" because the down level applications will not load the container at all.
            // thus, we need to know whether we need to do the migration during save (in EntityPropertyMigrationUtil_12_1_0_0.Migrate

            // clear existing dataIdentifier ONLY when it is init from the 11.4 file
            _MH_12_1_0_0.ClearProjectDataIdentifiers();            

            // The project migration handlers below only record, while the stored XML is visited, that the
            // project needs a change; the change itself is made on the loaded materials, so it runs here,
            // once every container of the project has been loaded.
            if (scope == PersistenceScope.Project && context.CommandContext != null)
            {
                MigrationHandler_14_5_7_496.UpdateProjectState(context.CommandContext);
                MigrationHandler_15_0_0_118.UpdateProjectState(context.CommandContext);
                MigrationHandler_16_0_0_190.UpdateProjectState(context.CommandContext);
                MigrationHandler_16_0_0_200.UpdateProjectState(context.CommandContext);
                AddReferenceUnitsToKinematicHardeningStaticRecovery.UpdateProjectState(context.CommandContext);
                MigrationHandler_19_0_0_63.UpdateProjectState(context.CommandContext);
                MigrationHandler_19_0_0_100.UpdateProjectState(context.CommandContext);
            }
        }

        /// <summary>
        /// Called when the project is cleared before another one is opened. The managers' session containers belong to
        /// the project being closed: they are emptied now and made again in the next project by the next initialization.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="scope">The scope.</param>
        public override void Clear(PersistenceContext context, PersistenceScope scope)
        {
            ResetSessionInformation(context.CommandContext);
            hasInitialized = false;
        }
        #endregion
        #region Public Static Methods

        /// <summary>
        /// Signals the Engineering Data container as updated when a material or material property changes.
        /// </summary>
        /// <param name="eventInfo">The event information.</param>
        public void ContainerUpToDate(IEvent eventInfo)
        {
            StandardDataEvent standardEvent;

            if (!Util.IsStandardEventForEDContainer(eventInfo, out standardEvent, true))
                return;

            DataContainerReference container = eventInfo.GetData("Container") as DataContainerReference;
            Object queryContextObj = eventInfo.GetData("CommandContext");

            if (queryContextObj == null)
                return;

            // Events from containers outside the project, such as graph or favorite containers,
            // must not mark anything as modified.
            if (!Util.IsProjectEDContainer(queryContextObj as IQueryContext, container))
                return;
            IFullContext context = queryContextObj as IFullContext;
            if (context == null)
            {
                return;
            }

            // If the container is a child container of a system where
            // the system is in the submitted information state then
            // the container should be considered modified.
            DataReference sysRef = ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, container, true).FirstOrDefault();

            if (sysRef != null)
            {
                ProjectSchematic.State state = ProjectSchematic.Queries.GetSystemComponentStateQuery.InvokeAndWait(sysRef).State;

                // Avoid signaling an update prior to solution
                if (state == ProjectSchematic.State.ProjectInit || state == ProjectSchematic.State.ConvertImport || state == ProjectSchematic.State.Planning || state == ProjectSchematic.State.Submitted)
                    return;
            }

            // A container property modification always signals an update so a merge or reopen sees
            // the container as not up to date and migrates it.
            if ("EngineeringData::ContainerPropertyModified" == standardEvent.Name)
            {
                //assume this is the source project going read-only, we want to make sure we are not up-to-date so that when we
                // get merged or reopened, that we get a migration. 
                using (LockHelper.ContainerWriteLock(context, container))
                {
                    Util.GetEDContainer(context, container).SignalUpdated();
                }
            }
            else if (standardEvent.Name == "EntitiesDeleted" ||
                (standardEvent.Name == "EntityModified" && IsInputPropertyChange(eventInfo)) ||
                standardEvent.Name == "EntitiesCreated")
            {
                // for 17.0, if user toggles Curve fit data on a curve fit supported property, signalUpdated() flag 
                // gets set even if it was not "modified".  By doing a pre-check on the changed property types
                // we avoid SignalUpdated() on curve fit changes.

                foreach (DataReference drEntity in standardEvent.GetDataEntities())
                {
                    if(!Util.IsEDDataObject(drEntity))
                        continue;

                    // One signal per event is enough: the loop breaks after the first Engineering
                    // Data entity, since SignalUpdated marks the whole container.
                    using (LockHelper.ContainerWriteLock(context, drEntity.Container))
                    {
                        Util.GetEDContainer(context, drEntity.Container).SignalUpdated();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether to set default material for new Solid material assignment.  Occurs when new systems are added to schematic 
        /// or when existing systems are connected to a new source project
        /// </summary>
        /// <returns></returns>
        internal static Boolean ShouldUseDefaultMaterial()
        {
            //for test bench testing ONLY!
            if (!String.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("TESTBENCH_RUN"))) return true;

            try
            {
                Boolean DisableDefaultMaterial = (Boolean)Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait((IQueryContext)CurrentContext.AsCommandContext, "EngData_DisableDefaultMaterial");
                return !DisableDefaultMaterial;
            }
            catch
            {
                // If the preference cannot be read, default materials stay enabled.
                return true;
            }

        }

        /// <summary>
        /// On geometry import with material option, the option is set after geometry is added.  
        /// Igore adding default solid material for these cases (code below).
        /// </summary>
        /// <param name="eventArgs"></param>
        public void EntityModified(FrameworkEventArgs eventArgs)
        {
            StandardDataEvent standardEvent = eventArgs.EventInformation as StandardDataEvent;
            if (standardEvent == null)
            {
                return;
            }

            ProcessGeometryImportMaterialProperties(eventArgs.Context, standardEvent);
        }

        /// <summary>
        /// If the GeometryImportMaterialProperties attribute is set, unassign any default solid material
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dataEvent"></param>
        private void ProcessGeometryImportMaterialProperties(IFullContext context, StandardDataEvent dataEvent)
        {
            // This path only runs when the user preference disables default materials.
            if (ShouldUseDefaultMaterial())
                return;

            DataContainerReference geomRef = dataEvent.GetData("Container") as DataContainerReference;

            if (geomRef == null || geomRef.Type != Melmedex.EngineeringData.DataModel.ContainerType.Geometry)
                return;

            DataReference data = dataEvent.GetData("Entity") as DataReference;
            if(data == null || !data.IsAlive || data.Type != Melmedex.EngineeringData.DataModel.GeometryDataModel.GeometryRootEntity)
                return;
            ReadOnlyCollection<string> properties = dataEvent.GetData("Properties") as ReadOnlyCollection<string>;

            if(properties == null || !properties.Contains(Melmedex.EngineeringData.DataModel.GeometryDataModel.GeometryImportMaterialPropertiesAttribute))
                return;

            if (!DataModelHelper.GetProperty<bool>(context, data, Melmedex.EngineeringData.DataModel.GeometryDataModel.GeometryImportMaterialPropertiesAttribute))
                return;

            // Collects every downstream geometry consumer, then every Engineering Data source
            // feeding them; a container reached through several consumers appears more than once
            // and is unset more than once.
            List<DataContainerReference> children = ProjectHierarchyHelper.GetDownstreamConsumersOfType(context, geomRef, Melmedex.EngineeringData.DataModel.ContainerType.Geometry);

            if(children == null)
                return;

            List<DataContainerReference> edList = new List<DataContainerReference>();
            foreach (DataContainerReference geometryContainer in children)
            {
                if(geometryContainer == null || !geometryContainer.IsAlive)
                    continue;
                SourceContainerDictionary srcDict = ProjectHierarchyHelper.GetSourcesForContainer(context, geometryContainer);
                if (srcDict != null)
                {
                    List<DataContainerReference> refs = null;
                    if (srcDict.TryGetValue(Melmedex.EngineeringData.DataModel.GeometryDataModel.SourceKeys.EngineeringData, out refs))
                    {
                        if (refs != null)
                        {
                            edList.AddRange(refs);
                        }
                    }
                }
            }

            foreach (DataContainerReference edSrc in edList)
            {
                UnsetDefaultSolidAndFluidMaterial(context, edSrc);
            }
        }

        /// <summary>
        /// Updates the validation cache.  This method will update the cache containing material validation results, 
        /// when a material or material property changes.
        /// </summary>
        /// <param name="eventInfo">The event information.</param>
        public void ValidationCacheUpdate(IEvent eventInfo)
        {
            StandardDataEvent standardEvent;

            if (!Util.IsStandardEventForEDContainer(eventInfo, out standardEvent, true))
                return;           

            Object queryContextObj = eventInfo.GetData("CommandContext");

            if(standardEvent.Name != "EntitiesDeleted" && standardEvent.Name != "EntityModified" && standardEvent.Name != "EntitiesCreated")
                return;

            if (queryContextObj == null) 
               return;

            IFullContext context = queryContextObj as IFullContext;

            if (context == null)
            {
                return;
            }
            
            foreach (DataReference drEntity in standardEvent.GetDataEntities())
            {    
                if (!Util.IsEDDataObject(drEntity))
                    continue;

                //The addin events occur during the closing of the editor.  We should not be evaluating the graph containers that are internal to ACT
                if (drEntity.Container.Type == "ignore:Engineering Data Generated Chart Data Container" ||
                    drEntity.Container.Type == "ignore:Engineering Data Curve Fit Container")
                    continue;

                #region Validation Cache Updation

                // Live entities are cleared through the context; deleted ones can no longer be
                // resolved, so the cache entry is removed by the numeric ID recorded in the
                // event's PropertiesMap.
                if (drEntity.IsAlive)
                    ValidationUtil.RemoveCachedValidationResult(context, drEntity); //can't remove from the cache when deleting (we get a context problem and use a new one)
                else
                {
                    Melmedex.Utilities.Collections.ReadOnlyDictionary<DataReference, Melmedex.Utilities.Collections.ReadOnlyDictionary<String, object>> propsMap = (Melmedex.Utilities.Collections.ReadOnlyDictionary<DataReference, Melmedex.Utilities.Collections.ReadOnlyDictionary<String, object>>)eventInfo.GetData("PropertiesMap");
                    if(propsMap != null)
                    {
                        // The indexer assumes every deleted entity has an entry in PropertiesMap
                        // with an "ID" value.
                        Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> info = propsMap[drEntity];
                        ValidationUtil.RemoveCachedValidationResult(drEntity, (uint)info["ID"]);
                    }
                }
                #endregion

                #region Remove Cached results dependent properties

                // Validation results of properties that depend on this one are stale too, so they
                // are cleared using the dependency table keyed by type, definition, behavior and
                // qualifiers.
                if (drEntity.Type == "MaterialProperty")
                {
                    Melmedex.Utilities.Collections.ReadOnlyDictionary<DataReference, Melmedex.Utilities.Collections.ReadOnlyDictionary<String, object>> propsMap = (Melmedex.Utilities.Collections.ReadOnlyDictionary<DataReference, Melmedex.Utilities.Collections.ReadOnlyDictionary<String, object>>)eventInfo.GetData("PropertiesMap");
                    if (propsMap != null)
                    {
                        DataReference materialRef = Util.GetOwnerMaterial(context, drEntity);
                        if (materialRef != null && materialRef.IsAlive)
                        {
                            IMaterial material = context.Project.TryBind<IMaterial>(materialRef);
                            if (material != null)
                            {
                                var info = propsMap[drEntity];
                                IQualifierColl qualifierColl = EngineeringData.Core.QualifierCollHelper.CreateQualifierColl((String)info["Definition"], (String)info["Behavior"]);
                                // A missing qualifier collection becomes an empty string so the
                                // key can still be built.
                                String qualsString = qualifierColl == null ? String.Empty : qualifierColl.ToString();
                                List<MaterialPropertyKey> dependentMatPropsList =
                                EngineeringData.Utilities.DependencyManager.GetPropertiesThatDependOn(new MaterialPropertyKey((string)info["TypeName"], (string)info["Definition"], (string)info["Behavior"], qualsString));

                                foreach (MaterialPropertyKey dependentMatPropKey in dependentMatPropsList)
                                {
                                    IMaterialProperty dependentMatProp = material.GetPropertyByType(dependentMatPropKey.TypeName);
                                    if (dependentMatProp != null)
                                    {
                                        DataReference dependentPropRef = EngineeringData.DataModel.Addin.GetPropertyDataReference(dependentMatProp);
                                        ValidationUtil.RemoveCachedValidationResult(context, dependentPropRef);
                                    }
                                }
                            } 
                        }
                    }
                }

                #endregion
            }
        }

        /// <summary>
        /// Updates the curve fit data when the material values are changed.
        /// </summary>
        /// <param name="eventInfo">The event information.</param>
        public void UpdateCurveFitData(IEvent eventInfo)
        {
            StandardDataEvent standardEvent;
            if (!Util.IsStandardEventForEDContainer(eventInfo, out standardEvent, true))
                return;

            if (standardEvent.Name != "EntitiesDeleted" && standardEvent.Name != "EntityModified" && standardEvent.Name != "EntitiesCreated")
                return;

            Object queryContextObj = eventInfo.GetData("CommandContext");

            if (queryContextObj == null) 
               return;

            IFullContext context = queryContextObj as IFullContext;

            if (context == null)
            {
                return;
            }            

            foreach(DataReference drEntity in standardEvent.GetDataEntities())
            {
                if (!drEntity.IsAlive || drEntity.Type != "MaterialProperty")
                {
                    continue;
                }
                IMaterialProperty materialProperty = context.Project.TryBind<IMaterialProperty>(drEntity);
                // The bound property is used without a null check, so this assumes any live
                // MaterialProperty reference binds.
                if (Util.IsExperimentalData(materialProperty.TypeName))
                {
                    CurveFitManager.Instance.UpdateDependentPropChanges(context, drEntity);
                }
            }
            
        }

        /// <summary>
        /// Resets the CurveFit if the user made changes to the parent curve.
        /// </summary>
        /// <param name="context">The active context.</param>
        /// <param name="drPropertyData"></param>
        public void ResetCurveFit(IFullContext context, DataReference drPropertyData)
        {
            // Holds the class lock for the whole delete-and-recreate so other Engineering Data
            // work cannot see the curve fit half rebuilt.
            lock (Melmedex.EngineeringData.Commands.Addin.ClassLock)
            {
                if(drPropertyData != null)
                {  
                    DataReference drCurveFit = GetCurveFitQuery.InvokeAndWait(drPropertyData);
                    
                    if (drCurveFit == null)
                    {
                        return;
                    }

                    // Prony curve fits that are already updated are kept rather than recreated.
                    if (CurveFitManager.Instance.IsPronyCurveFitObjectUpdated(context, drCurveFit))
                    {
                        return;
                    }
                    
                    IMaterialPropertyData mpd = CurrentContext.AsQueryContext.Project.TryBind<IMaterialPropertyData>(drPropertyData);
                    // The old curve fit is deleted before a fresh one is created for the same
                    // property data, name and definition method.
                    DeleteCurveFitting.InvokeAndWait(drCurveFit);
                    drCurveFit = CreateCurveFittingInvoker.InvokeAndWait(CurrentContext.AsCommandContext, drPropertyData, mpd.Name, mpd.DefinitionMethod);
                    CurveFitRegistry slot =  CurveFitManager.Instance.GetRegisteredCurveFitter(drPropertyData);

                    if(slot != null)
                    {
                        ICurveFit curveFit = slot.Option.CurveFit;
                        DataReference drPropertyRef = Util.GetOwnerProperty(CurrentContext.AsQueryContext, drPropertyData.Container, mpd.ID);
                        IMaterialProperty mp = CurrentContext.AsQueryContext.Project.TryBind<IMaterialProperty>(drPropertyRef);
                        DataReference drMaterialRef = Util.GetOwnerMaterial(CurrentContext.AsQueryContext, drPropertyData.Container, mp.ID);

                        IListCpp parametersToSetOn;
                        IListCpp itListOfParameterValues;
                        List<DataReference> parentTestDatas = new List<DataReference>();
                        IListCpp parametersToKeepOnOriginalCurveFit;
                        bool isOptionalParentDataAlsoRequired;

                        // Test data is attached only when the fitter accepts the data; each parent
                        // property named by the fitter is looked up on the owning material and
                        // skipped if it was removed.
                        if (curveFit.CanFitData(CurrentContext.AsCommandContext, drPropertyRef, drPropertyData, out parametersToSetOn, out itListOfParameterValues, out parametersToKeepOnOriginalCurveFit, out isOptionalParentDataAlsoRequired))
                        {
                            foreach (String param in parametersToSetOn)
                            {
                                IMaterial materialObject = CurrentContext.AsCommandContext.Project.TryBind<IMaterial>(drMaterialRef);
                                if (materialObject != null)
                                {
                                    IMaterialProperty materialProperty = materialObject.GetPropertyByType(param);
                                    if (materialProperty != null)//The user may have deleted the property.
                                    {
                                        DataReference drPropertyInterpolatableData = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataReference(materialProperty);
                                        if (drPropertyInterpolatableData != null)
                                        {
                                            parentTestDatas.Add(drPropertyInterpolatableData);
                                        }
                                    } 
                                }                        
                            }
                        
                            foreach (DataReference drParentData in parentTestDatas)
                            {
                                AddCurveFittingTestDataInvoker.InvokeAndWait(CurrentContext.AsCommandContext, drCurveFit, drParentData);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets the units in the curve fit items.
        /// </summary>
        /// <param name="eventInfo">The event information.</param>
        public void RefreshCurveFitObjectsForUnitChange(IEvent eventInfo)
        {
            // Reacts only to display-setting or project unit system changes from the Units source.
            if(eventInfo.Source != "Units")
                return;

            if(eventInfo.Topic != "UnitsDisplaySettingsChanged" && eventInfo.Topic != "ProjectUnitSystemChanged")
                return;

            //this is the new context after this event - it was changed before posting in SetProjectUnitsFromString and SetDisplaySettingsFromString
            Object queryContextObj = eventInfo.GetData("CommandContext");

            if (queryContextObj == null)
                return;

            IFullContext context = queryContextObj as IFullContext;
            if (context == null)
            {
                return;
            }

            foreach (DataContainerReference edContainerRef in context.Project.GetContainersByType("Melmedex.EngineeringData.Commands.Addin:Engineering Data"))
            {
                using (var writeLockToken = LockingHelper.ContainerWriteLockAndGC(context, edContainerRef))
                {
                    EDContainer edContainer = Util.GetEDContainer(context, edContainerRef);
                    
                    if (edContainer != null)
                    {
                        //We need to go through all the materials in order to check if there is any associated curve fit item. If it has one, we need to renew the qualifier accordingly
                        foreach (IMaterial material in edContainer.Library.GetMaterials())
                        {
                            DataReference materialRef = Melmedex.EngineeringData.DataModel.Addin.GetMaterialDataReference(material);
                            foreach (IMaterialProperty materialProperty in material.MaterialProperties)
                            {
                                DataReference matPropRef = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataReference(materialProperty);
                                if (CurveFitManager.Instance.HasCurveFitForItem(matPropRef))
                                {
                                    CurveFitManager.Instance.RenewCurveFit(context, materialRef, matPropRef);
                                }
                                
                                //check the prop datas
                                foreach (IMaterialPropertyData matPropDataObj in materialProperty.MaterialPropertyDatas)
                                {
                                    DataReference matPropDataRef = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(matPropDataObj);
                                    if (CurveFitManager.Instance.HasCurveFitForItem(matPropDataRef))
                                    {
                                        CurveFitManager.Instance.RenewCurveFit(context, materialRef, matPropDataRef);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Update Parameter post code.
        /// The parameter has been unlinked from the property and we need to make sure to clear out the parameter stuff.
        /// </summary>
        /// <param name="eventInfo">The event information.</param>
        public void ParameterUpdate(IEvent eventInfo)
        {
            StandardEvent standardEvent = eventInfo as StandardEvent;
            // Only handles the unlink of Scale or Offset; those values are reset to their neutral
            // values of 1 and 0 once the parameter no longer drives them.
            if (standardEvent != null && standardEvent.Source == "ParameterContainer.UnLinkParameterFromProperty"
            && standardEvent.Name == "AssociationRemoved" && standardEvent.Topic == "Parameter")
            {
                
                DataReference parameterRef = standardEvent.GetData("Entity") as DataReference;
                string property = standardEvent.GetData("Property") as string;

                Object queryContextObj = eventInfo.GetData("CommandContext");

                if (queryContextObj == null)
                    return;

                IFullContext context = queryContextObj as IFullContext;
                if (context == null)
                {
                    return;
                }
                if (context != null && parameterRef != null && property != null)
                {
                    if (property == "Scale" || property == "Offset")
                    {
                        using (LockHelper.ContainerWriteLock(context, parameterRef.Container))
                        {
                            IDataVariable unlinkedVar = context.Project.TryBind<IDataVariable>(parameterRef);
                            if (unlinkedVar != null)
                            {
                                if (property == "Scale")
                                {
                                    unlinkedVar.Scale = 1.0;
                                }
                                else if (property == "Offset")
                                {
                                    // The offset becomes zero in the unit it already had, so the
                                    // variable's unit is unchanged.
                                    DatumClass newOffset = new DatumClass(0.0, unlinkedVar.Offset.Unit);
                                    unlinkedVar.Offset = newOffset;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method will be called to update the isotropic elasticity when the typespec qualifers is changed.
        /// </summary>
        /// <param name="eventInfo">The event information.</param>
        public void UpdateIsotropicElasticity(IEvent eventInfo)
        {
            StandardDataEvent standardEvent;

            if (!Util.IsStandardEventForEDContainer(eventInfo, out standardEvent, true))
            {
                return;
            }

            Object queryContextObj = eventInfo.GetData("CommandContext");

            if (queryContextObj == null)
            {
                return;
            }

            IFullContext context = queryContextObj as IFullContext;

            if (context == null)
            {
                return;
            }

            // Only qualifier changes raised under the SetTabularDataQualifier event manager touch
            // isotropic elasticity; any other modification of an Elasticity entity is ignored
            // here.
            if (context.EventManager.Name.Equals("SetTabularDataQualifier"))
            {
                DataReference drEntity = standardEvent.GetData("Entity") as DataReference;
                if (drEntity != null && drEntity.Name.Equals("Elasticity"))
                {
                    using (LockHelper.ContainerWriteLock(context, drEntity.Container))
                    {
                        IsotropicElasticityHookesLaw.SetTypeSpec(context, drEntity);
                    }
                }
            }
        }

        /// <summary>
        /// This method will be called whenever we get an event stating that a system has been fully created.  A system should really not exist
        /// until it is fully created...however we need to make sure that we do everything before it is submittable.
        /// </summary>
        /// <param name="eventInfo"></param>
        public void CreateSystemEvent(IEvent eventInfo)
        {
            Melmedex.ProjectSchematic.Commands.SystemFullyCreatedEvent systemFullyCreatedEvent = eventInfo as Melmedex.ProjectSchematic.Commands.SystemFullyCreatedEvent;

            if (systemFullyCreatedEvent != null)
            {

                Object queryContextObj = eventInfo.GetData("CommandContext");

                if (queryContextObj == null)
                    return;

                IFullContext context = queryContextObj as IFullContext;
                if (context == null)
                {
                    return;
                }

                DataReference dataRef = (DataReference)systemFullyCreatedEvent.GetData("System");

                Object objectAssociatedContainers = Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, dataRef, "ContainsContainers");

                if (objectAssociatedContainers != null)
                {
                    // A non-list value yields null here and the foreach would throw.
                    List<DataContainerReference> associatedContainers = objectAssociatedContainers as List<DataContainerReference>;

                    foreach (DataContainerReference dataContainerRef in associatedContainers)
                    {
                        EDContainer edContainer = null;
                        if (context.Project.GetContainerType(dataContainerRef) == "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                        {
                            // GraphContainer is instantiatied when this file is loaded... (static attribute)
                            if (EngineeringData.Commands.GraphingManager.Instance.GraphContainer == null ||
                                EngineeringData.Commands.CurveFitManager.Instance.CurveFitContainer == null)
                            {
                                throw new Exception("GraphingManager Container or CurveFitManager Container has not been created yet.  This should not happen");
                            }

                            using (LockingHelper.ContainerWriteLockAndGC(context, dataContainerRef))
                            {
                                // Filters are set before materials are associated so that
                                // suppression and dependency inclusion use the new system's
                                // physics filter.
                                SetContainerFilters(context, dataContainerRef);
                                edContainer = Util.GetEDContainer(context, dataContainerRef);                                
                                if (edContainer == null)
                                    return;                            
                                // now associate all materials to the graph container - this allows for data transfer between projects
                                IEnumerator enumMaterials = edContainer.Library.GetMaterials().GetEnumerator();
                                while (enumMaterials.MoveNext())
                                {
                                    IMaterial material = (IMaterial)enumMaterials.Current;
                                    IEnumerator enumMatProps = material.MaterialProperties.GetEnumerator();
                                    while (enumMatProps.MoveNext())
                                    {
                                        IMaterialProperty prop = (IMaterialProperty)enumMatProps.Current;
                                        // generate association in graph container of all materials in working container
                                        Util.SuppressMutuallyExclusive(context, material.MaterialProperties, prop);
                                        Util.IncludeDependencies(context, material, prop, prop.DefinitionMethod, prop.Behavior);
                                    }
                                }
                            }

                            // Fluid and physics defaults are applied after the write lock is
                            // released, since SetDefaultMaterial takes its own locks.
                            SetDefaultMaterial(context, edContainer, "Fluid");
                            SetDefaultMaterial(context, edContainer, "Physics");
                            // Resets significant-data tracking so the setup work done at creation
                            // does not count as a user change.
                            context.Project.ResetTrackingSignificantData(edContainer.ContainerReference);
                        }
                        else if (context.Project.GetContainerType(dataContainerRef) == "Melmedex.DesignModeler.Core.Addin:Geometry")
                        {
                            // Unsetting defaults for imported geometry materials only applies when
                            // the preference disables default materials.
                            if (ShouldUseDefaultMaterial())
                                continue;
                            
                            DataReference dataReference;
                            using (context.ContainerReadLock(dataContainerRef))
                            {
                                dataReference = context.Project.GetDataReferencesByType(dataContainerRef, "Geometry").FirstOrDefault();
                            }
                            if(dataReference != null && DataModelHelper.GetProperty<bool>(context, dataReference, "GeometryImportMaterialProperties"))
                            {
                                // Only the first Engineering Data container of the system has its
                                // defaults unset.
                                foreach (DataContainerReference amdContainer in associatedContainers)
                                { 
                                    if(context.Project.GetContainerType(amdContainer) == "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                                    {
                                        UnsetDefaultSolidAndFluidMaterial(context, amdContainer);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raised when the FullSharingForContainerChanged.
        /// </summary>
        /// <param name="eventInfo">The event information.</param>
        public void FullSharingForContainerChangedEvent(IEvent eventInfo)
        {
            if (eventInfo.Name == "FullSharingForContainerChanged")
            {                
                Melmedex.ProjectSchematic.FullSharingForContainerChangedEvent fullSharingEvent = eventInfo as Melmedex.ProjectSchematic.FullSharingForContainerChangedEvent;

                if (fullSharingEvent != null)
                {
                    if (fullSharingEvent.Source == "ChangeSharing")
                    {
                        // The cast throws if the AddedIntoSystems data is missing or of another
                        // type.
                        ReadOnlyCollection< Melmedex.Core.DataModel.DataReference> addedIntoSystems = (ReadOnlyCollection<Melmedex.Core.DataModel.DataReference >) eventInfo.GetData("AddedIntoSystems");
                        Object queryContextObj = eventInfo.GetData("CommandContext");

                        if (queryContextObj == null)
                            return;

                        IFullContext context = queryContextObj as IFullContext;
                        if (context == null)
                        {
                            return;
                        }

                        DataContainerReference dataContainerRef = (DataContainerReference)eventInfo.GetData("DataContainer");
                        if (context.Project.GetContainerType(dataContainerRef) == "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                        {
                            EDContainer edContainer = null;
                            if (EngineeringData.Commands.GraphingManager.Instance.GraphContainer == null ||
                                EngineeringData.Commands.CurveFitManager.Instance.CurveFitContainer == null)
                            {
                                throw new Exception("GraphingManager Container or CurveFitManager Container has not been created yet.  This should not happen");
                            }
                            
                            using (LockingHelper.ContainerWriteLockAndGC(context, dataContainerRef))
                            {
                                SetContainerFilters(context, dataContainerRef);

                                // Materials are associated only when the container joined at least
                                // one system; removals just refresh filters.
                                if (addedIntoSystems.Count > 0)
                                {
                                    edContainer = Util.GetEDContainer(context, dataContainerRef);
                                    if (edContainer == null)
                                        return;
                                    
                                    // now associate all materials to the graph container - this allows for data transfer between projects
                                    IEnumerator enumMaterials = edContainer.Library.GetMaterials().GetEnumerator();
                                    while (enumMaterials.MoveNext()) 
                                    {
                                        IMaterial material = (IMaterial)enumMaterials.Current;
                                        IEnumerator enumMatProps = material.MaterialProperties.GetEnumerator();
                                        while (enumMatProps.MoveNext())
                                        {
                                            IMaterialProperty prop = (IMaterialProperty)enumMatProps.Current;
                                            // generate association in graph container of all materials in working container
                                            Util.SuppressMutuallyExclusive(context, material.MaterialProperties, prop);
                                            Util.IncludeDependencies(context, material, prop, prop.DefinitionMethod, prop.Behavior);
                                        }
                                    }
                                }
                            }

                            // edContainer is only assigned when systems were added, so this guard
                            // also keeps SetDefaultMaterial from getting null.
                            if (addedIntoSystems.Count > 0)
                            {
                                SetDefaultMaterial(context, edContainer, "Fluid"); // solid gets set per container at creation
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Plugin-Specific Methods

        public void ResetSessionInformation(IFullContext context)
        {
            if (!HasInitialized)
                return;

            LibraryManager.ResetManager(context);

            // This needs to be done since the favorite container is not created until the first request happens for the favorite library
            if (FavoriteManager.Instance.Container != null)
            {
                FavoriteManager.Instance.ResetManager(context);
            }

            if (CurveFitManager.Instance.CurveFitContainer != null)
            {
                CurveFitManager.Instance.ResetManager(context);
            }

            DataProvider.DataProviderManager.ResetManager();

            if (EngineeringData.Commands.GraphingManager.Instance != null)
            {
                GraphingManager.ResetManager(context);
            }
        }

        public void SaveUserSessionInformation()
        {
            #region Save preferences.

            if(Melmedex.EngineeringData.Commands.Addin.hasInitialized)
            {
                Melmedex.EngineeringData.Commands.Addin.Favorite.Save();
                LibraryManager.SaveLibraryRecords();
                Melmedex.EngineeringData.DataModel.FieldVariableRegistry.Instance().Save();
                Melmedex.EngineeringData.DataModel.CustomModelRegistry.Instance().Save();
                Melmedex.EngineeringData.Core.Preference.Instance.Save();
            }
            #endregion
        }

        public void RemapFileReferencesForEachContainer(IEvent eventInfo, String targetDesignPointDirectoryName) // Needed for ACT's request for file remapping. i.e. ACT doesn't want to Reset the complete project.
        {
            Object queryContextObj = eventInfo.GetData("CommandContext");

            if (queryContextObj == null)
                return;

            IFullContext context = queryContextObj as IFullContext;
            if (context == null)
            {
                return;
            }

            IList  containers = context.Project.GetContainersByType("Melmedex.EngineeringData.Commands.Addin:Engineering Data");
            foreach(DataContainerReference dataContainerRef in containers)
            {
                // Containers are looked up by "MaterialKey", the key assigned in OnContainerLoad.
                EDContainer edContainer = context.Project.GetContainerObject(dataContainerRef, "MaterialKey") as EDContainer;
                if(edContainer != null)
                {
                    edContainer.RemapFileReference(context, targetDesignPointDirectoryName);
                }
            }
        }
        #endregion

        #region Protected Static methods
        /// <summary>
        /// Sets the default material.
        /// </summary>
        /// <param name="cmdContext">The command context.</param>
        /// <param name="edContainer">The ed container.</param>
        /// <param name="materialType">Type of the material.</param>
        private static void SetDefaultMaterial(IFullContext cmdContext, EDContainer edContainer, string materialType)
        {
            if (materialType == "Fluid")
            {
                EngineeringData.Commands.ItemRecord defaultFluidRec =
                    EngineeringData.Commands.Addin.Favorite.GetDefaultFluidItem(EngineeringData.Utilities.EngineeringDataType.Material);

                // The default fluid is set only while the container still holds the uninitialized
                // marker, so a user choice is never overwritten.
                if(edContainer.DefaultFluidMaterial == "EDA_UNINITIALIZED_EDA")
                {
                    if(defaultFluidRec != null)
                    {
                        // The default fluid is applied only when the container's filter includes
                        // Electromagnetics physics.
                        if (Melmedex.EngineeringData.Utilities.FilterInformation.GetPhysicsTypes(Melmedex.EngineeringData.Utilities.FilterInformation.GetContainerFilter(edContainer.ContainerReference)).ContainsKey("Electromagnetics"))
                        {
                            IMaterial material = null;
                            using (LockingHelper.ContainerWriteLockAndGC(cmdContext, edContainer.ContainerReference))
                            {                                
                                // Looks up the material under its stored name, then its localized
                                // name, before creating a new one, to avoid duplicates in
                                // localized sessions.
                                material = edContainer.Library.GetMaterialByName(defaultFluidRec.Name);
                                if(material == null)
                                {
                                    material = edContainer.Library.GetMaterialByName(Locale.LocalizeString(defaultFluidRec.Name));
                                }
                                if (material == null)
                                {
                                    DataReference newMaterialRef;
                                    // Locks are suspended around the create and update commands,
                                    // which take their own locks.
                                    using (LockHelper.SuspendLocks(cmdContext))
                                    {
                                        newMaterialRef = Melmedex.EngineeringData.Commands.CreateMaterialInvoker.InvokeAndWait(cmdContext, edContainer.ContainerReference, defaultFluidRec.Name);
                                        Melmedex.EngineeringData.Commands.UpdateMaterialInvoker.InvokeAndWait(cmdContext, newMaterialRef, DataProviderManager.GetUniqueIDFromDataSourceStr(defaultFluidRec.Source), DataProviderManager.GetCompanyFromSourceString(defaultFluidRec.Source), DataProviderManager.GetProviderNameFromSourceString(defaultFluidRec.Source));
                                    }
                                    material = cmdContext.Project.TryBind<IMaterial>(newMaterialRef);
                                    // New materials get a localized display name while keeping the
                                    // stored name.
                                    material.DisplayName = Locale.LocalizeString(material.DisplayName);
                                }
                            }

                            if (material != null)
                            {
                                DataReference drMaterial = Melmedex.EngineeringData.DataModel.Addin.GetMaterialDataReference(material);
                                if (drMaterial != null)
                                {
                                    Melmedex.EngineeringData.Commands.SetAsDefaultFluidForModelInvoker.InvokeAndWait(cmdContext, drMaterial, true);
                                }
                            }
                        }
                    }
                }
            }

            if (materialType == "Physics")
            {
                // Get list of physics types from helper object, name of physics type == abbr in file
                IDictionary<String, String> physicsTypes = EngineeringData.Utilities.FilterInformation.GetPhysicsTypes(EngineeringData.Utilities.FilterInformation.GetContainerFilter(edContainer.ContainerReference));
                foreach (KeyValuePair<String, String> physicsTypePair in physicsTypes)
                {
                    String physics = physicsTypePair.Key;
                    // Get list of analysis types from helper object, name of analysis type type == abbr in file
                    IDictionary<String, String> analysisTypes = EngineeringData.Utilities.FilterInformation.GetAnalysisTypes(EngineeringData.Utilities.FilterInformation.GetContainerFilter(edContainer.ContainerReference));
                    foreach (KeyValuePair<String, String> analysisTypePair in analysisTypes)
                    {
                        String analysis = analysisTypePair.Key;

                        // Get list of materials (names) for each physics/analysis combo from the container
                        List<EngineeringData.Commands.ItemRecord> materialList = edContainer.GetContainerDefaultMaterials(new Tuple<string, string>(physics, analysis)).ToList();
                        foreach (EngineeringData.Commands.ItemRecord material in materialList)
                        {
                            using (LockingHelper.ContainerWriteLockAndGC(cmdContext, edContainer.ContainerReference))
                            {
                                //BUG288449: EDA will add a new material if there is a material with the same display name.
                                if ((edContainer.Library.GetMaterialByName(material.Name) ?? edContainer.Library.GetMaterialByName(Locale.LocalizeString(material.Name))) != null)
                                {
                                    continue;
                                }
                                DataReference newMaterialRef;
                                using (LockHelper.SuspendLocks(cmdContext))
                                {
                                    newMaterialRef = Melmedex.EngineeringData.Commands.CreateMaterialInvoker.InvokeAndWait(cmdContext, edContainer.ContainerReference, material.Name);
                                    Melmedex.EngineeringData.Commands.UpdateMaterialInvoker.InvokeAndWait(cmdContext, newMaterialRef, DataProviderManager.GetUniqueIDFromDataSourceStr(material.Source), DataProviderManager.GetCompanyFromSourceString(material.Source), DataProviderManager.GetProviderNameFromSourceString(material.Source));
                                }
                                IMaterial materialObj = cmdContext.Project.TryBind<IMaterial>(newMaterialRef);
                                materialObj.DisplayName = Locale.LocalizeString(material.Name);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the Filters on the Editors and the actual Engineering Data Container.
        /// </summary>
        /// <param name="context">The active context.</param>
        public static void SetContainerFilters(IProtectedContext context, DataContainerReference container)
        {
            if (context.Project.GetContainerType(container) != "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                return;

            FilterDataColl physicsAnalysisCombos = GetContainerFilters(context, container);
            //BugID 0006451 Remote Solve:Wrong MPDs are getting Carried over when the design points are copy/paste(s) to the remote DS deployed on RBN, prompting wrong results
            //In addition to this WB-ED now reinitializes the cell with appropriate MPDs from the resources repository of materials.
            FilterDataColl previousPACombos = FilterInformation.GetContainerFilter(container);
            // A changed physics and analysis combination resets material state so the container is
            // reinitialized with matching property data; the first assignment, with no previous
            // filter, does not reset.
            if (previousPACombos != null && !previousPACombos.Equals(physicsAnalysisCombos))
            {
                GetMaterialState.ResetState(context, container);
            }
            FilterInformation.ActiveContainerFilter = physicsAnalysisCombos;
            FilterInformation.SetContainerFilter(container, physicsAnalysisCombos);
        }

        /// <summary>
        /// Gets the Filters for the Container's Materials.  This will match the Editors.
        /// </summary>
        /// <param name="context">The active context.</param>
        /// <returns></returns> 
        public static FilterDataColl GetContainerFilters(IQueryContext context, DataContainerReference container)
        {
            if (context.Project.GetContainerType(container) != "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                return new FilterDataColl();

            FilterDataColl filterDataColl = new FilterDataColl();
            //Setting FilterWithNoneAllowed, in this case if we do not get any projects pass the default document filter
            FilterInformation.FilterData filterInformation = new FilterInformation.FilterData(string.Empty, string.Empty, string.Empty);
            if (!string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("ENGDATA_CFD")))
            {
                // A non-empty ENGDATA_CFD value sets the FLUX solver on the default filter.
                filterInformation.Solver = "FLUX"; //CFD solver should only give material that match FLUX.
            }

            //if the container does not match an existing document we need to do a default filter
            Melmedex.Core.Commands.Output<ReadOnlyCollection<SystemEnvironmentInformation>> outputInformation = new Melmedex.Core.Commands.Output<ReadOnlyCollection<SystemEnvironmentInformation>>();
            using (LockHelper.SuspendLocks(context))
            {
                try
                {
                    ProjectSchematic.Queries.GetSystemPropertiesForContainerQuery.InvokeAndWait(context, container, outputInformation);
                }
                catch (Exception)//if the container does not match an existing document we need to do a default filter
                {
                    // When the container has no system, the default filter is returned alone.
                    filterDataColl[filterInformation] = filterInformation;
                    return filterDataColl;
                }
            }
            
            String analysis;
            List<String> physics = new List<string>();
            List<String> solver = new List<string>();

            foreach (Melmedex.ProjectSchematic.SystemEnvironmentInformation info in outputInformation.Get())
            {
                analysis = String.Empty;
                physics.Clear();
                if (!String.IsNullOrEmpty(info.AnalysisType))
                {
                    analysis = info.AnalysisType;
                }

                if(info.Physics != null)
                    physics.AddRange(info.Physics);

                solver.Clear();
                if(info.Solver != null)
                    solver.AddRange(info.Solver);

                // A system with no physics contributes the default filter; each physics and solver
                // pair otherwise adds one record, and duplicates collapse because the record is
                // its own key.
                if (physics.Count == 0)
                {
                    filterDataColl[filterInformation] = filterInformation;
                }
                foreach (String phy in physics)
                {
                    foreach (String solv in solver)
                    {
                        String physicsType = solv;
                        FilterInformation.FilterData filterInformationRecord = new FilterInformation.FilterData(physicsType, GetMultiphysicsPhysicsType(context, container, phy), analysis);
                        filterDataColl[filterInformationRecord] = filterInformationRecord;
                    }
                }
            }
            // Guarantees at least one filter record so callers never get an empty collection.
            if (filterDataColl.Keys.Count == 0)
            {
                filterDataColl[filterInformation] = filterInformation;
            }
            return filterDataColl;
        }

        private static String GetMultiphysicsPhysicsType(IQueryContext context, DataContainerReference container, string physicsName)
        {
            // Only the two multiphysics names are resolved; any other name is returned unchanged.
            if (physicsName != "MechanicalMultiphysics" && physicsName != "MechanicalAcousticsMultiphysics")
                return physicsName;

            bool acoustic = false;
            bool structural = false;
            bool thermal = false;
            bool electric = false;
            
            foreach (DataReference drComponent in ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, container, true))
            {
                DataReference drSystem;
                using (LockHelper.SuspendLocks(context))
                {
                    drSystem = ProjectSchematic.Queries.GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, drComponent);
                }
                Object val;
                using (LockHelper.SuspendLocks(context))
                {
                    val = Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, drSystem, "ContainsContainers");
                }
                if (val != null)
                {
                    List<DataContainerReference> containers = val as List<DataContainerReference>;
                    if (containers != null)
                    {
                        foreach (DataContainerReference container2 in containers)
                        {
                            if (context.Project.GetContainerType(container2) != "Melmedex.Simulation.Core.Addin:SimulationSetup")
                                continue;
                            ReadOnlyCollection<DataReference> analysisPhysics;
                            using (LockHelper.ContainerReadLock(context, container2))
                            {
                                analysisPhysics = context.Project.GetDataReferencesByType(container2, "PhysicsType");
                            }
                            // Only the first PhysicsType entity of each simulation setup is read;
                            // flags from later setups overwrite earlier ones.
                            if (analysisPhysics.Count > 0)
                            {
                                Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> properties;
                                using (LockHelper.SuspendLocks(context))
                                {
                                    properties = Melmedex.Core.Commands.Standard.GetEntityPropertiesInvoker.InvokeAndWait(context, analysisPhysics[0]);
                                }
                                if (properties.ContainsKey("Acoustics"))
                                {
                                    acoustic = (bool)properties["Acoustics"];
                                }

                                if (properties.ContainsKey("Structural"))
                                {
                                    structural = (bool)properties["Structural"];
                                }
                                if (properties.ContainsKey("Thermal"))
                                {
                                    thermal = (bool)properties["Thermal"];
                                }
                                if (properties.ContainsKey("Electric"))
                                {
                                    electric = (bool)properties["Electric"];
                                }
                            }
                        }
                    }
                }
            }

            // The flags are concatenated in a fixed order, for example structural plus thermal
            // gives "StructuralThermal"; with no flags set the result is empty.
            String physicsType = string.Empty;
            if (structural)
                physicsType += "Structural";
            if (acoustic)
                physicsType += "Acoustic"; 
            if (thermal)
                physicsType += "Thermal";
            if (electric)
                physicsType += "Electric";
            return physicsType;
        }

        public static void UnsetDefaultSolidAndFluidMaterial(IFullContext context, DataContainerReference container)
        {
            using (LockHelper.ContainerWriteLock(context, container))
            {
                EDContainer edContainer = Util.GetEDContainer(context, container);
                if (edContainer == null)
                    return;
                // Empty names and the uninitialized marker mean no default is assigned, so there
                // is nothing to unset.
                if (!String.IsNullOrEmpty(edContainer.DefaultSolidMaterial) && edContainer.DefaultSolidMaterial != "EDA_UNINITIALIZED_EDA")
                {
                    // The container lock is suspended while the set-as-default command runs, since
                    // that command locks the container itself.
                    using (LockHelper.SuspendContainerLock(context, container))
                    {
                        SetDefaultSolidMaterial(context, edContainer, edContainer.DefaultSolidMaterial, false);
                    }
                }
                if (!String.IsNullOrEmpty(edContainer.DefaultFluidMaterial) && edContainer.DefaultFluidMaterial != "EDA_UNINITIALIZED_EDA")
                {
                    using (LockHelper.SuspendContainerLock(context, container))
                    {
                        SetDefaultFluidMaterial(context, edContainer, edContainer.DefaultFluidMaterial, false);
                    }
                }
            }
        }

        private static void SetDefaultSolidMaterial(IFullContext context, EDContainer edContainer, string materialName, bool set)
        {
            IMaterial material = edContainer.Library.GetMaterialByName(materialName);
            if (material != null)
            {
                // Nothing happens and no message is published when the material or its reference
                // cannot be found.
                DataReference drMaterial = Melmedex.EngineeringData.DataModel.Addin.GetMaterialDataReference(material.ID);
                if (drMaterial != null)
                {
                    Melmedex.EngineeringData.Commands.SetAsDefaultSolidForModelInvoker.InvokeAndWait(context, drMaterial, set);
                    var s = Message.Format("The preference to unset the default material assignment has caused the default solid material to be unset on Component ID: {0}.", edContainer.Name);

                    var smev = new StandardMessageEvent(MessageType.Information, 
                        "MaterialUnset", "WB Engineering Data", s, string.Empty, string.Empty, string.Empty, MessageType.Information);
                    EventManager.FrameworkInstance.PublishAndWait(smev);
                }
            }
        }

        private static void SetDefaultFluidMaterial(IFullContext context, EDContainer edContainer, string materialName, bool set)
        {
            IMaterial material = edContainer.Library.GetMaterialByName(materialName);
            if (material != null)
            {
                DataReference drMaterial = Melmedex.EngineeringData.DataModel.Addin.GetMaterialDataReference(material.ID);
                if (drMaterial != null)
                {
                    Melmedex.EngineeringData.Commands.SetAsDefaultFluidForModelInvoker.InvokeAndWait(context, drMaterial, set);
                    var s = Message.Format("The preference to unset the default material assignment has caused the default fluid/field material to be unset on Component ID: {0}.", edContainer.Name);

                    var smev = new StandardMessageEvent(MessageType.Information, 
                        "MaterialUnset", "WB Engineering Data", s, string.Empty, string.Empty, string.Empty, MessageType.Information);
                    EventManager.FrameworkInstance.PublishAndWait(smev);
                }
            }
        }
        #endregion
        #region Public Fields
        public static string MatMLObjectType = "MatML31";
        #endregion

        #region Help classes
        public static class FeatureAssemblyHelper
        {
            public static void LoadFeatures(System.Reflection.Assembly asm)
            {
                // Only manifest resources ending in ".features.xml" are loaded; each failure is
                // reported as an error message and the remaining resources still load.
                var features = from resourceName in asm.GetManifestResourceNames()
                               where resourceName.EndsWith(".features.xml")
                               select resourceName;

                foreach (var feature in features)
                {
                    try
                    {
                        Melmedex.Utilities.Features.Current.LoadFeaturesFromAssembly(asm, feature);
                    }
                    catch (Exception ex)
                    {
                        var s = Message.Format("An exception has occurred trying to load {0} from Assembly {1}.", feature, asm.FullName);

                        var smev = new StandardMessageEvent(MessageType.Error, "Feature Loading Error", "WB Engineering Data", 
                                s, ex.Message, string.Empty, string.Empty, MessageType.Error);
                        EventManager.FrameworkInstance.PublishAndWait(smev);
                    }
                }
            }
        }
        #endregion
    }
}
