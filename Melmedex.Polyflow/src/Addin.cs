/*
 * Registers a solver add-in with the host framework and supplies static helpers that its commands
 * and queries use. Load wires the add-in up in a fixed order: features, translations, migration
 * handlers, commands, component and system templates, file types, event observers, topic
 * subscriptions and a mesh-output listener. Unload disposes that listener and unregisters the
 * commands. The host calls CreateContainer and OnContainerLoad to build and reopen Setup and
 * Solution data containers; each is rekeyed to one of two static container keys and its main
 * object gets its property-change event reconnected. The static helpers walk the project schematic
 * (system, component cell, data container, data object) to find owners, dump contents as text
 * lines, collect generated-file references and back up files.
 */
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Core;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Polyflow.Gui;
using Melmedex.Polyflow.Migration;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.Utilities.Collections;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Features = Melmedex.Polyflow.FeatureAssemblyHelper;
namespace Melmedex.Polyflow
{
    /// <summary>
    /// Polyflow addin
    /// </summary>
    public class Addin: PersistableAddinBase, IDefineGui
    {
        /// <summary>
        /// outputsGeneratedListener
        /// </summary>
        /// 
        private OutputsGeneratedListener outputsGeneratedListener;
        /// <summary>
        /// _feHandler
        /// </summary>
        private static FrameworkEventHandler _feHandler;
        /// <summary>
        /// _dpHandler
        /// </summary>
        private static DesignPointEventHandler _dpHandler = new DesignPointEventHandler();
        /// <summary>
        /// _partialUpdateHandler
        /// </summary>
        private static AboutToDeleteDesignPointFilesFromPartialUpdate _partialUpdateHandler = new AboutToDeleteDesignPointFilesFromPartialUpdate();
        /// <summary>
        /// _commandContext
        /// </summary>
        private static IFullContext _commandContext;

        /// <summary>
        /// _polyflowVersion
        /// </summary>
        internal Version _polyflowVersion;

        /// <summary>
        /// this first Polyflow container key will always be associated to the Setup cell (PolydataSetupData) 
        /// </summary>
        internal static ContainerKey polyflowDatContainerKey = new ContainerKey();

        /// <summary>
        /// this second Polyflow container key will always be associated to the Solution cell (PolydataSolutionData) 
        /// </summary>
        internal static ContainerKey polyflowResContainerKey = new ContainerKey();

        /// <summary>
        /// Get AddinType.
        /// </summary>
        public const string GetAddinType = "Melmedex.Polyflow.Addin";
        /// <summary>
        /// Get SetupContainerType.
        /// </summary>
        public const string setupContainerType = GetAddinType + ":PolyflowSetup";
        /// <summary>
        /// Get SolutionContainerType.
        /// </summary>
        public const string solutionContainerType = GetAddinType + ":PolyflowSolution";
        /// <summary>
        /// Separator between the add-in type and the container type.
        /// </summary>
        public const string DataObjectTypeSeparator = ":";
        /// <summary>
        /// Container type of the Setup cell, as the migration handlers name it.
        /// </summary>
        public const string ContainerNamePolyflowSetup = setupContainerType;
        /// <summary>
        /// Source data type whose mesh is read by conversion (convert.cons beside the mesh).
        /// </summary>
        public const string PolyflowMeshConvertObjectName = "SimulationGeneratedMesh";

        /// <summary>
        /// One migrator per add-in object. Load registers its handlers and Migrate later runs its
        /// post-step, so both calls go through this same instance.
        /// </summary>
        private Migration.AddinMigrator migrator = new Migration.AddinMigrator();

        /// <summary>
        /// Created at type initialisation, so it is never null. Load subscribes it to the
        /// DesignPoint topic.
        /// </summary>
        internal static DesignPointEventHandler DesignPointHandler { get { return _dpHandler; } }

        /// <summary>
        /// Returns null until Load has run, because _feHandler is only assigned inside Load.
        /// </summary>
        internal static FrameworkEventHandler FrameworkHandler { get { return _feHandler; } }

        /// <summary>
        /// CDB Command Context
        /// </summary>
        public static IFullContext Context { get { return _commandContext; } }

        /// <summary>
        /// The context is static, so the last value set is what Context returns to every caller,
        /// whichever add-in instance they hold.
        /// </summary>
        internal static void SetCommandContext(IFullContext context)
        {
            _commandContext = context;
        }

        /// <summary>
        /// Fixes the value the Version override returns; it is hard-coded here rather than read
        /// from the assembly.
        /// </summary>
        public Addin()
        {
            // PolyFlow Version 21.1.37
            _polyflowVersion = new Version(21, 1, 37, 0);
        }
        /// <summary>
        /// Runs when the host loads the add-in. The type-name check comes after commands,
        /// templates, file types and observers are registered, so a mismatch throws only once that
        /// registration has already happened. The two topic subscriptions, the evaluator
        /// registration and the output listener come after the check, so a mismatch skips them.
        /// </summary>
        public override void Load(AddinLoadContext context)
        {
            Console.WriteLine("Melmedex.Polyflow: Load Started");

            // Load features for the add-in.
            Features.LoadFeatures(Assembly.GetExecutingAssembly());

            // The Following line is required. 
            this.AddinDirectoryName = GetAddinDirectory();

            // Loads the add-in's own translation strings; LoadTimeInitializer.LoadTranslation is
            // called separately a few lines below.
            TranslationFile.LoadTranslation("Addins/Polyflow");

            // Handlers are registered against the load context here; Migrate later calls
            // PostStepMigration on this same migrator.
            migrator.RegisterMigrationHandlers(context);

            // Registers every command defined in this assembly. Unload reverses exactly this call
            // with UnregisterAllFromExecutingAssembly, so the two must stay paired.
            context.CommandManager.RegisterAllFromExecutingAssembly();
            LoadTimeInitializer.RegisterCommandsAndQueries(context);
            LoadTimeInitializer.LoadTranslation();
            // RegisterTemplates creates the component templates before the system templates that
            // name them, so it needs no other registration to have run first.
            RegisterTemplates(context);
            RegisterFileTypes(context);
            // Creates one instance of each of six observer classes and subscribes it to the
            // framework event manager.
            RegisterEventObservers(context);
            // FrameworkHandler returns null for any code that reads it before this line runs
            // during Load.
            _feHandler = new FrameworkEventHandler();

            string s = typeof(Addin).ToString();

            // typeof(Addin).ToString() gives the namespace-qualified class name, which must equal
            // the GetAddinType constant character for character. setupContainerType and
            // solutionContainerType are built from that constant, so renaming the class or
            // namespace without updating it makes Load throw here.
            if (Addin.GetAddinType != s)
            {
                throw new Exception(Message.Format("found invalid polyflow addin type!"));
            }

            // Both handlers are static and created at type initialisation, so each Load subscribes
            // the same objects again: the design-point handler on the DesignPoint topic and the
            // partial-update handler on the Project topic.
            EventManager.FrameworkInstance.SubscribeTopic(_dpHandler, "DesignPoint");
            EventManager.FrameworkInstance.SubscribeTopic(_partialUpdateHandler, "Project");

            // Register SolutionApplicabilityFilterEvaluator for specific Container type.
            Melmedex.Utilities.Factory<IApplicabilityEvaluator>.RegisterType(typeof(Melmedex.Polyflow.Gui.SolutionApplicabilityFilterEvaluator), solutionContainerType);

            // Subscribes to outputs of source type SimulationGeneratedMesh (the same text as
            // PolyflowMeshConvertObjectName), paired with a mesh type name and the Setup container
            // type. The returned object is kept in a field so that Unload can dispose it.
            outputsGeneratedListener = OutputsGeneratedListener.Subscribe("SimulationGeneratedMesh", "POLYFLOWMesh", setupContainerType);

            Console.WriteLine("Melmedex.Polyflow: Load Finished");
        }

        /// <summary>
        /// The fixed sub-directory name for the add-in's files. BackupFiles passes it to
        /// GetActiveAddinDirectoryPath to locate a system's working folder.
        /// </summary>
        public static string GetAddinDirectory()
        {
            return "PFL";
        }

        /// <summary>
        /// Disposes the output listener and then nulls the field, so a repeated Unload skips the
        /// dispose. It also unregisters the assembly's commands.
        /// </summary>
        public override void Unload(AddinUnloadContext context) 
        {
            Console.WriteLine("Melmedex.Polyflow: Unload Started");

            if (outputsGeneratedListener != null)
            {
                outputsGeneratedListener.Dispose();
                outputsGeneratedListener = null;
            }

            context.CommandManager.UnregisterAllFromExecutingAssembly();

            Console.WriteLine("Melmedex.Polyflow: Unload Finished");
        }

        public override Version Version
        {
            get { return _polyflowVersion; }
        }

        /// <summary>
        /// Every container type string goes to the same PFLContainer class. OnContainerLoad later
        /// tells Setup from Solution by the type string and throws for any other type.
        /// </summary>
        public override IDataContainer CreateContainer(string typeToCreate)
        {
            return new PFLContainer(typeToCreate);
        }

        // licensing task ids
        public string ValidLicenses
        {
            get
            {
                // Builds the license expression passed as validation codes to all six component
                // templates, shaped like 'a or b or c or d' with the four ids. InvariantCulture
                // keeps the integer formatting the same on every machine culture.
                return string.Format(CultureInfo.InvariantCulture,
                    "{0} or {1} or {2} or {3}",
                    16077,
                    16080,
                    16079,
                    16641);
            }
        }

        /// <summary>
        /// Registers one file type per extension. Each call gives a type key, a description, an
        /// icon name and a one-element extension array, and passes null as the second and fifth
        /// arguments. The type keys are the names other code uses to refer to these file kinds.
        /// </summary>
        private void RegisterFileTypes(AddinLoadContext context)
        {
            // Please keep in the same order of corresponding features for easy maintenance.

           // Preferences transfer feature
            context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowRC",
              null,
              "Polyflow Preferences File",
              "Polyflow.bmp",
              null,
              new string [] { "p3rc" });

            // Setup mesh transfer feature ( the first one)
            context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowDat",
              null,
              "Polyflow Data File",
              "Polyflow.bmp",
              null,
              new string[] { "dat" });

            // Setup mesh transfer feature ( the second one)
            context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowSes",
              null,
              "Polydata Session File",
              "Polyflow.bmp",
              null,
              new string[] { "ses" });

            // Setup mesh transfer feature ( the third one)

            context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowFus",
              null,
              "Polyfuse Session File",
              "Polyflow.bmp",
              null,
              new string[] { "fus" });

            // Setup mesh transfer feature ( the fourth one)
            context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowSav",
              null,
              "Polystat Session File",
              "Polyflow.bmp",
              null,
              new string[] { "sav" });

            // Setup mesh transfer feature ( the fifth one)
            context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowMsh",
              null,
              "Polyflow Mesh File",
              "Polyflow.bmp",
              null,
              new string[] { "msh" });

            // Solution results transfer feature ( the first one)
            context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowRes",
              null,
              "Polyflow Results File",
              "Polyflow.bmp",
              null,
              new string[] { "p_res" });

             //Solution results transfer feature ( the second one)
            context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowRst",
              null,
              "Polyflow Restart File",
              "Polyflow.bmp",
              null,
              new string[] { "p_rst" });

            // Solution results transfer feature ( the third one)
            context.FileTypeRepository.RegisterFileTypeTemplate("GambitNeu",
              null,
              "Gambit Neutral File",
              "gambit.png",
              null,
              new string[] { "neu" });

            // Solution results transfer feature ( the fourth one)
            context.FileTypeRepository.RegisterFileTypeTemplate("PolycemNeu",
               null,
               "Polycem Neutral File",
               "import_meshing.png",
               null,
               new string[] { "poly" });

            // Solution results transfer feature ( the fifth one)
            context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowLst",
               null,
               "Polyflow Listing File",
               "Polyflow.bmp",
               null,
               new string[] { "lst" });

            // Log files are registered under their own key, separate from the .lst listing type
            // above, even though both descriptions are listing files.
            context.FileTypeRepository.RegisterFileTypeTemplate("PolydataLst",
               null,
               "Polydata Listing File",
               "Polyflow.bmp",
               null,
               new string[] { "log" });

            // Template files with the .upd extension get their own key.
            context.FileTypeRepository.RegisterFileTypeTemplate("PolydataUpd",
               null,
               "Polydata Template File",
               "Polyflow.bmp",
               null,
               new string[] { "upd" });

            // Solution results transfer feature ( the sixth one)

            context.FileTypeRepository.RegisterFileTypeTemplate("CFXPostRes",
               null,
               "CFD-Post File",
               "CFXPost.gif",
               null,
               new string[] { "res" });
            // A second key with the same description and icon covers the .trn extension, so both
            // result extensions show the same label.
            context.FileTypeRepository.RegisterFileTypeTemplate("CFXPostTRes",
               null,
               "CFD-Post File",
               "CFXPost.gif",
               null,
               new string[] { "trn" });
            // Solution results transfer feature ( the seventh one)

            context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowPub",
               null,
               "Polyflow PublishAndWait File",
               "Polyflow.bmp",
               null,
               new string[] { "pub" });

            // The next group of types covers auxiliary solver output. The keys differ only in
            // description and extension, and all share the add-in's bitmap icon.
            context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowClp",
               null,
               "Polyflow Clips File",
               "Polyflow.bmp",
               null,
               new string[] { "clp" });
            context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowMix",
               null,
               "Polyflow Mixing File",
               "Polyflow.bmp",
               null,
               new string[] { "mix" });
            context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowCsv",
               null,
               "Polyflow CSV File",
               "Polyflow.bmp",
               null,
               new string[] { "csv" });
            context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowPrb",
               null,
               "Polyflow Probe File",
               "Polyflow.bmp",
               null,
               new string[] { "prb" });
            context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowCrv",
               null,
               "Polyflow Curve File",
               "Polyflow.bmp",
               null,
               new string[] { "crv" });
            context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowCnvg",
               null,
               "Polyflow Monitor File",
               "Polyflow.bmp",
               null,
               new string[] { "cnvg" });
            context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowBat",
               null,
               "Polyflow Batch File",
               "Polyflow.bmp",
               null,
               new string[] { "bat" });

            // .cons files are registered under the key PolydataBat, separate from the .bat type
            // above. The summary of PolyflowMeshConvertObjectName ties a convert.cons file to mesh
            // conversion.
            context.FileTypeRepository.RegisterFileTypeTemplate("PolydataBat",
               null,
               "Polydata Console File",
               "Polyflow.bmp",
               null,
               new string[] { "cons" });

            // Solution results transfer feature ( the last one)
            context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowLok",
              null,
              "Polyflow LOK File",
              "Polyflow.bmp",
              null,
              new string[] { "lok" });

        // Material transfer feature
               context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowMat",
              null,
              "Polyflow Material File",
              "Polyflow.bmp",
              null,
              new string[] { "mat" });

        // UserFiles transfer feature
        context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowUdf",
           null,
           "Polyflow UDF File",
           "Polyflow.bmp",
           null,
           new string[] { "udf" });

        // Canvas files with the .can extension. ConvertBackSlashes also rewrites this extension.
        context.FileTypeRepository.RegisterFileTypeTemplate("PolycurveCan",
              null,
              "Polycurve Canvas File",
              "Polyflow.bmp",
              null,
              new string[] { "can" });

        // Encapsulated PostScript output uses its own icon rather than the add-in bitmap.
        context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowEps",
            null,
            "Encapsulated PostScript File",
            "Eps.png",
            null,
            new string[] { "eps" });

        // The .xml and .txt types share an icon and are both described as external data files, one
        // the transfer file and one the input file.
        context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowXml",
            null,
            "External Data File (transfer file)",
            "transferdata.png",
            null,
            new string[] { "xml" });

        context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowTxt",
            null,
            "External Data File (input file)",
            "transferdata.png",
            null,
            new string[] { "txt" });

        }

        /// <summary>
        /// Registers six component templates first and then six system templates. System templates
        /// refer to components only by template-name string, so the names passed to AddComponent
        /// must match the names created here exactly, including the geometry, mesh and results
        /// templates that this method does not create.
        /// </summary>
        private void RegisterTemplates(AddinLoadContext context)
        {
            // The plain, blow-molding and extrusion setup templates get identical definitions;
            // only the template name differs.
            CreateSetupComponentTemplate(context, "PolyflowSetupCellTemplate", ValidLicenses);
            CreateSetupComponentTemplate(context, "PolyflowBlowMoldingSetupCellTemplate", ValidLicenses);
            CreateSetupComponentTemplate(context, "PolyflowExtrusionSetupCellTemplate", ValidLicenses);

            // The three solve templates likewise differ only by name. All of them take the same
            // license expression.
            CreateSolutionComponentTemplate(context, "PolyflowSolveCellTemplate", ValidLicenses);
            CreateSolutionComponentTemplate(context, "PolyflowBlowMoldingSolveCellTemplate", ValidLicenses);
            CreateSolutionComponentTemplate(context, "PolyflowExtrusionSolveCellTemplate", ValidLicenses);

            // A component system with only Setup and Solution cells, listed in the Component
            // Systems toolbox group under the abbreviation PFL.
            context.TemplateRepository.AddSystemTemplate("POLYFLOW")
            .SetCategory("Analysis Systems")
            .SetToolboxGroup("Component Systems")
            .SetPhysics("Fluids")
            .SetAttribute("PhysicsTypeDisplayString", Message.Format("Fluids"))
            .SetDefaultSystemName(Message.Format("Polyflow"))
            .SetToolboxDisplayText(Message.Format("Polyflow"))
            .SetSystemHelpId("wb2sb_polyflowapp")
            .SetImage("Polyflow")
            .SetAnalysisType("Any")
            .SetAttribute("AnalysisTypeDisplayString", Message.Format("Any"))
            .SetSystemTypeAbbreviation("PFL")
            .SetApipApplication("Polyflow")
            .SetApipApplicationType("CFD")
            .SetIsPrepPost(false)
            .AddComponent(Message.Format("Setup"), "PolyflowSetupCellTemplate")
            .AddComponent(Message.Format("Solution"), "PolyflowSolveCellTemplate");

            // The full analysis system: Geometry, Mesh, Setup, Solution and Results, added in that
            // order and listed under Analysis Systems. Unlike the component systems, it also sets
            // SolverTypeDisplayString.
            context.TemplateRepository.AddSystemTemplate("Fluid Flow (POLYFLOW)")
            .SetCategory("Analysis Systems")
            .SetToolboxGroup("Analysis Systems")
            .SetPhysics("Fluids")
            .SetAttribute("PhysicsTypeDisplayString", Message.Format("Fluids"))
            .SetAttribute("SolverTypeDisplayString", "Polyflow")
            .SetSystemTypeAbbreviation("PFL")
            .SetDefaultSystemName(Message.Format("Fluid Flow (Polyflow)"))
            .SetToolboxDisplayText(Message.Format("Fluid Flow (Polyflow)"))
            .SetSystemHelpId("wb2sb_ffPOLYFLOW")
            .SetImage("fluid")
            .SetAnalysisType("Any")
            .SetAttribute("AnalysisTypeDisplayString", Message.Format("Any"))
            .SetApipApplication("Polyflow")
            .SetApipApplicationType("CFD")
            .SetIsPrepPost(false)
            .AddComponent(Message.Format("Geometry"), "GeometryCellTemplate")
            .AddComponent(Message.Format("Mesh"), "SimulationMeshingModelCellTemplate")
            .AddComponent(Message.Format("Setup"), "PolyflowSetupCellTemplate")
            .AddComponent(Message.Format("Solution"), "PolyflowSolveCellTemplate")
            .AddComponent(Message.Format("Results"), "CFDPostTemplate");
            
            // The extrusion variant of the full system. It swaps in the extrusion setup and solve
            // templates and uses the abbreviation PFL-EX, which it shares with the extrusion
            // component system below.
            context.TemplateRepository.AddSystemTemplate("Fluid Flow - Extrusion (POLYFLOW)")
            .SetCategory("Analysis Systems")
             .SetToolboxGroup("Analysis Systems")
            .SetPhysics("Fluids")
            .SetAttribute("PhysicsTypeDisplayString", Message.Format("Fluids"))
            .SetAttribute("SolverTypeDisplayString", "Polyflow")
            .SetSystemTypeAbbreviation("PFL-EX")
            .SetDefaultSystemName(Message.Format("Fluid Flow - Extrusion (Polyflow)"))
            .SetToolboxDisplayText(Message.Format("Fluid Flow - Extrusion (Polyflow)"))
            .SetSystemHelpId("wb2sb_ffPOLYFLOW")
            .SetImage("fluid")
            .SetAnalysisType("Any")
            .SetAttribute("AnalysisTypeDisplayString", Message.Format("Any"))
            .SetApipApplication("Polyflow")
            .SetApipApplicationType("CFD")
            .SetIsPrepPost(false)
            .AddComponent(Message.Format("Geometry"), "GeometryCellTemplate")
            .AddComponent(Message.Format("Mesh"), "SimulationMeshingModelCellTemplate")
            .AddComponent(Message.Format("Setup"), "PolyflowExtrusionSetupCellTemplate")
            .AddComponent(Message.Format("Solution"), "PolyflowExtrusionSolveCellTemplate")
            .AddComponent(Message.Format("Results"), "CFDPostTemplate");
            
            // The extrusion component system, with only Setup and Solution cells.
            context.TemplateRepository.AddSystemTemplate("POLYFLOW - Extrusion")
            .SetCategory("Analysis Systems")
            .SetToolboxGroup("Component Systems")
            .SetPhysics("Fluids")
            .SetAttribute("PhysicsTypeDisplayString", Message.Format("Fluids"))
            .SetDefaultSystemName(Message.Format("Polyflow - Extrusion"))
            .SetToolboxDisplayText(Message.Format("Polyflow - Extrusion"))
            .SetSystemHelpId("wb2sb_polyflowapp")
            .SetImage("Polyflow")
            .SetAnalysisType("Any")
            .SetAttribute("AnalysisTypeDisplayString", Message.Format("Any"))
            .SetSystemTypeAbbreviation("PFL-EX")
            .SetApipApplication("Polyflow")
            .SetApipApplicationType("CFD")
            .SetIsPrepPost(false)
            .AddComponent(Message.Format("Setup"), "PolyflowExtrusionSetupCellTemplate")
            .AddComponent(Message.Format("Solution"), "PolyflowExtrusionSolveCellTemplate");

            // The blow-molding variant of the full system, abbreviated PFL-BM, with the
            // blow-molding setup and solve templates between the shared Geometry, Mesh and Results
            // cells.
            context.TemplateRepository.AddSystemTemplate("Fluid Flow - Blow Molding (POLYFLOW)")
            .SetCategory("Analysis Systems")
            .SetToolboxGroup("Analysis Systems")
            .SetPhysics("Fluids")
            .SetAttribute("PhysicsTypeDisplayString", Message.Format("Fluids"))
            .SetAttribute("SolverTypeDisplayString", "Polyflow")
            .SetSystemTypeAbbreviation("PFL-BM")
            .SetDefaultSystemName(Message.Format("Fluid Flow - Blow Molding (Polyflow)"))
            .SetToolboxDisplayText(Message.Format("Fluid Flow - Blow Molding (Polyflow)"))
            .SetSystemHelpId("wb2sb_ffPOLYFLOW")
            .SetImage("fluid")
            .SetAnalysisType("Any")
            .SetAttribute("AnalysisTypeDisplayString", Message.Format("Any"))
            .SetApipApplication("Polyflow")
            .SetApipApplicationType("CFD")
            .SetIsPrepPost(false)
            .AddComponent(Message.Format("Geometry"), "GeometryCellTemplate")
            .AddComponent(Message.Format("Mesh"), "SimulationMeshingModelCellTemplate")
            .AddComponent(Message.Format("Setup"), "PolyflowBlowMoldingSetupCellTemplate")
            .AddComponent(Message.Format("Solution"), "PolyflowBlowMoldingSolveCellTemplate")
            .AddComponent(Message.Format("Results"), "CFDPostTemplate");

            // The blow-molding component system, with only Setup and Solution cells. It shares the
            // PFL-BM abbreviation with the full system above.
            context.TemplateRepository.AddSystemTemplate("POLYFLOW - Blow Molding")
            .SetCategory("Analysis Systems")
            .SetToolboxGroup("Component Systems")
            .SetPhysics("Fluids")
            .SetAttribute("PhysicsTypeDisplayString", Message.Format("Fluids"))
            .SetDefaultSystemName(Message.Format("Polyflow - Blow Molding"))
            .SetToolboxDisplayText(Message.Format("Polyflow - Blow Molding"))
            .SetSystemHelpId("wb2sb_polyflowapp")
            .SetImage("Polyflow")
            .SetAnalysisType("Any")
            .SetAttribute("AnalysisTypeDisplayString", Message.Format("Any"))
            .SetSystemTypeAbbreviation("PFL-BM")
            .SetApipApplication("Polyflow")
            .SetApipApplicationType("CFD")
            .SetIsPrepPost(false)
            .AddComponent(Message.Format("Setup"), "PolyflowBlowMoldingSetupCellTemplate")
            .AddComponent(Message.Format("Solution"), "PolyflowBlowMoldingSolveCellTemplate");
        }

        /// <summary>
        /// Builds one setup component template. Each RequiredInput list is one accepted input set.
        /// The array handed to SetRequiredInputTypes orders them as TGrid mesh, imported mesh file,
        /// generated mesh, transfer mesh and finally the empty list. Every input is marked
        /// AllowFail. The template returns the record, but RegisterTemplates ignores it.
        /// </summary>
        private ComponentTemplateRecord CreateSetupComponentTemplate(
            AddinLoadContext context, string name, string validationCodes)
        {
            // An empty input set, placed last in the array given to SetRequiredInputTypes.
            List<RequiredInput> requiredInputs = new List<RequiredInput>();
            // Its type, PolyflowTransferMesh, is what the solution template's
            // SolutionMeshTransferCell exposes, so a solution cell's mesh transfer can feed a
            // setup cell.
            List<RequiredInput> PRE17requiredInputs = new List<RequiredInput>(new RequiredInput[]
                { new RequiredInput("PolyflowTransferMesh", CellOutputUpdateUsage.AllowFail) });
            List<RequiredInput> requiredInputs1 = new List<RequiredInput>(new RequiredInput[]
                { new RequiredInput("SimulationGeneratedMesh", CellOutputUpdateUsage.AllowFail) });
            List<RequiredInput> requiredInputs2 = new List<RequiredInput>(new RequiredInput[]
                { new RequiredInput("Imported FLUENT Mesh File Type", CellOutputUpdateUsage.AllowFail) });
            List<RequiredInput> requiredInputs4 = new List<RequiredInput>(new RequiredInput[]
                { new RequiredInput("FluentTGridMesh", CellOutputUpdateUsage.AllowFail) });

                // Wires the commands and queries the framework calls over the cell's life (create,
                // reset, update, refresh, delete, about-to-reset, duplicate and source-list
                // change). It declares the single output type PolyflowSetup, which both solution
                // input sets require. The cell is not shareable, and two of the mesh input types
                // are declared equivalent.
                return context.TemplateRepository.AddComponentTemplate(name)
                 .SetComponentImageName("setup")
                 .SetApipName("Polyflow Setup")
                 .SetIsQaServiceProduct(true)
                 .SetComponentTypeAbbreviation("Setup")
                 .SetCreatingCommand(typeof(CreateSetup))
                 .SetResetCommand(typeof(ResetSetup))
                 .SetUpdateCommand(typeof(UpdateSetup))
                 .SetRefreshCommand(typeof(RefreshSetup))
                 .SetDeletingCommand(typeof(DeleteSetup))
                 .SetAboutToResetCommand(typeof(AboutToResetSetup))
                 .SetDuplicateContainerCommand(typeof(DuplicateSetupContainer))
                 .SetDataSourceListChangedCommand(typeof(UpdateSetupSources))
                 .SetRequiredInputTypes(new List<RequiredInput>[] { requiredInputs4, requiredInputs2, requiredInputs1, PRE17requiredInputs, requiredInputs})
                 .SetOutputTypes("PolyflowSetup")
                 .SetComponentStatusQuery(typeof(GetSetupStatus))
                 .SetComponentPropertyDataQuery(typeof(GetSetupContainerDataPropertiesQuery))
                 .SetIsShareable(false)
                 .SetValidationCodes(validationCodes)
                 .SetCanUseTransferDataQuery(typeof(CanUseTransferDataQuery))
                                        .AddEquivalentInputs(new List<string>
                                        {"FluentTGridMesh",
                                         "SimulationGeneratedMesh"
                                        })
                 ;
        }

        /// <summary>
        /// Builds one solution template. It accepts setup together with an existing solution, or
        /// setup alone, in that order, both as AllowFail. Its three output types include
        /// ExternalDataSetup, the name of the provider object OnContainerLoad creates in each
        /// Solution container. It also names queries that the framework uses when updating design
        /// points through RSM.
        /// </summary>
        private ComponentTemplateRecord CreateSolutionComponentTemplate(
            AddinLoadContext context, string name, string validationCodes)
        {
            List<RequiredInput> requiredInputs = new List<RequiredInput>(new RequiredInput[]
                { new RequiredInput("PolyflowSetup", CellOutputUpdateUsage.AllowFail),
                  new RequiredInput("PolyflowSolution", CellOutputUpdateUsage.AllowFail)});
            List<RequiredInput> requiredInputs1 = new List<RequiredInput>(new RequiredInput[]
                { new RequiredInput("PolyflowSetup", CellOutputUpdateUsage.AllowFail)});

            return context.TemplateRepository.AddComponentTemplate(name)
                    .SetComponentImageName("solution")
                    .SetApipName("Polyflow Solution")
                    .SetIsQaServiceProduct(true)
                    .SetComponentTypeAbbreviation("Solution")
                    .SetCreatingCommand(typeof(CreateSolution))
                    .SetResetCommand(typeof(ResetSolution))
                    .SetUpdateCommand(typeof(UpdateSolution))
                    .SetRefreshCommand(typeof(RefreshSolution))
                    .SetDeletingCommand(typeof(DeleteSolution))
                    .SetAboutToResetCommand(typeof(AboutToResetSolution))
                    .SetDuplicateContainerCommand(typeof(DuplicateSolutionContainer))
                    .SetDataSourceListChangedCommand(typeof(UpdateSolutionSources))
                    .SetRequiredInputTypes(new List<RequiredInput>[] { requiredInputs, requiredInputs1 })
                    .SetOutputTypes("PolyflowSolutionType", "PolyflowSolution", "ExternalDataSetup")
                    .AddTransferComponent("SolutionMeshTransferCell", Message.Format("Mesh Data"),
                    new string[] { "PolyflowTransferMesh" }, null)
                    .SetDefaultTransferName(Message.Format("Solution Data"))
                    .SetComponentStatusQuery(typeof(GetSolutionStatus))
                    .SetSolver("Polyflow")
                    .SetComponentPropertyDataQuery(typeof(GetSolutionContainerDataPropertiesQuery))
                    .SetIsShareable(false)
                    .SetWillBeUpdatedViaRsmQueryName(typeof(WillBeUpdatedViaRsmQuery))
                    .SetGetEnvironmentForRsmDpUpdateQueryName(typeof(GetEnvironmentForRsmDpUpdateQuery))
                    .SetValidationCodes(validationCodes);
        }

        /// <summary>
        /// Each observer is a fresh local instance passed in both argument positions of Subscribe.
        /// No field keeps a reference to it after this method returns.
        /// </summary>
        private void RegisterEventObservers(AddinLoadContext context)
        {
            EntityCreatedObserver observer = new EntityCreatedObserver();
            EventManager.FrameworkInstance.Subscribe(observer, observer);

            ProjectSavedObserver observer1 = new ProjectSavedObserver();
            EventManager.FrameworkInstance.Subscribe(observer1, observer1);

            ProjectReplacedObserver observer2 = new ProjectReplacedObserver();
            EventManager.FrameworkInstance.Subscribe(observer2, observer2);

            SystemAboutToDeleteObserver observer3 = new SystemAboutToDeleteObserver();
            EventManager.FrameworkInstance.Subscribe(observer3, observer3);

            ProjectReplaceRequestedObserver observer4 = new ProjectReplaceRequestedObserver();
            EventManager.FrameworkInstance.Subscribe(observer4, observer4);

            ProjectAboutToSaveObserver observer5 = new ProjectAboutToSaveObserver();
            EventManager.FrameworkInstance.Subscribe(observer5, observer5);

         }

        // Called when we Load a design point's container

        public override void OnContainerLoad(IDataContainer Container,  DataContainerReference reference, PersistenceContext context)
        {
            // Dispatches on the container's type string. A Setup container is rekeyed to the Setup
            // key, and its first mesh object, if any, has its property-change event reconnected. A
            // Solution container is rekeyed to the Solution key, its first solution object is
            // reconnected the same way, and missing external-data output and setup objects are
            // created. Any other type string throws, so loading succeeds only for the two types
            // built from GetAddinType.
            if (Container.GetTypeString() == setupContainerType)
            {
                // All Setup containers are rekeyed to this one static key, which is created once
                // per process, not once per container.
                context.ReKeyContainer(reference, polyflowDatContainerKey);

                using (context.CommandContext.ContainerReadLock(reference))
                {
                    // TryFirst returns null when the container holds no PolyflowMesh reference,
                    // and TryBind can also return null, so both checks guard the event hookup. A
                    // read lock is enough because nothing is written here.
                    DataReference prefsRef = Melmedex.Utilities.ListOperations.TryFirst<DataReference>(context.Project.GetDataReferencesByType(reference, "PolyflowMesh"));
                    if (prefsRef != null)
                    {
                        var prefsObj = context.Project.TryBind<PolyflowMesh>(prefsRef);

                        if (prefsObj != null)
                        {
                            prefsObj.ConnectPropertiesModifiedEvent();
                        }
                    }
                }
            }
            else if (Container.GetTypeString() == solutionContainerType)
            {
                // Solution containers share polyflowResContainerKey, which is the same key Migrate
                // passes to the migrator.
                context.ReKeyContainer(reference, polyflowResContainerKey);

                using (context.CommandContext.ContainerReadLock(reference))
                {
                    // The same pattern as the Setup branch, but it looks up the first reference of
                    // type PolyflowSolution.
                    DataReference prefsRef =
                        Melmedex.Utilities.ListOperations.TryFirst<DataReference>(context.Project.GetDataReferencesByType(reference, "PolyflowSolution"));
                    if (prefsRef != null)
                    {
                        var prefsObj = context.Project.TryBind<PolyflowSolution>(prefsRef);

                        if (prefsObj != null)
                        {
                            prefsObj.ConnectPropertiesModifiedEvent();
                        }
                    }
                }

                // Looked up outside any lock taken here. When the output is missing, it is created
                // under a write lock and assigned to ex, which the setup provider below depends
                // on.
                var ex = (ExternalDataOutput)Utilities.GetExternalDataOutputObject(reference, context.CommandContext);
                if (ex == null)
                {
                    using (context.CommandContext.ContainerWriteLock(reference))
                    {
                        // The constructor receives the container cast to DataObjectContainer, so
                        // this cast must hold for PFLContainer instances.
                        ex = new ExternalDataOutput("ExternalDataOutput", (Melmedex.Core.DataModel.DataObjects.DataObjectContainer)Container);
                    }
                }

                // The setup provider is created only when it is missing. Because ex was either
                // found or created above, it is non-null when the new provider links to it.
                var exsetup = (ExternalDataSetupDataTransferProvider)Utilities.GetExternalDataSetupObject(reference, context.CommandContext);

                if (exsetup == null)
                {
                    using (context.CommandContext.ContainerWriteLock(reference))
                    {
                        var ds = new ExternalDataSetupDataTransferProvider("ExternalDataSetup", (Melmedex.Core.DataModel.DataObjects.DataObjectContainer)Container);
                        // Points the new provider's TransferDataObject at the output object's data
                        // reference, inside the same write lock that created the provider.
                        ds.TransferDataObject = ex.GetDataReference();
                    }
                }
            }
            else
            {
                // The unexpected type string is included in the translated message so the failing
                // container can be identified.
                throw new System.ApplicationException(Message.Format("Unknown container type found for a Polyflow system : {0}", Container.GetTypeString()));
            }
        }

        public override PersistenceScope GetContainerPersistenceScope(string containerType)
        {
            // Every container type is persisted per design point; the containerType argument is
            // not consulted.
            return PersistenceScope.DesignPoint;
        }

        // Called when we migrate a container. 
        //      This is stuff for migrating container(s) from previous versions of MelmedexWB source..  
        public override void Migrate(PersistenceContext context, PersistenceScope scope)
        {
            // PersistenceScope is tested as a flags value. The migration runs whenever DesignPoint
            // is among the requested scopes, so DesignPoint combined with another flag still
            // matches, while a scope without the DesignPoint bit skips it.
            if ((scope & PersistenceScope.DesignPoint) == PersistenceScope.DesignPoint)
            {
                // Passes this add-in and the Solution container key to the same migrator that
                // registered its handlers during Load.
                migrator.PostStepMigration(context, scope, this, polyflowResContainerKey);
            }
        }

        /// <summary>
        /// The GUI-side Load from IDefineGui. It registers GUI items declared in this assembly and
        /// subscribes an exit observer to the UI manager's event manager, not the framework event
        /// manager used by the other observers.
        /// </summary>
        public void Load(GuiDefineContext context)
        {
            context.RegisterAllFromExecutingAssembly();

            FrameworkExitObserver observer = new FrameworkExitObserver();
            UIManager.Instance.EventManager.Subscribe(observer, observer);

        }

        //static helper methods
        internal static DataContainerReference GetContainerByEntityType(IReadDataModel project, string entityType)
        {
            // A linear scan over every container in the project with no lock taken. It returns the
            // first container whose type string equals entityType exactly, skips null references,
            // and returns null when none match.
            foreach (DataContainerReference containerRef in project.GetContainers())
            {
                if (containerRef != null)
                    if (project.GetContainerType(containerRef) == entityType)
                        return containerRef;
            }
            return null;
        }

        public static DataReference findSystemIncludingObject(IQueryContext context, DataContainerReference cRef)
        {
            // Searches schematic, then systems, then component cells, then each cell's data
            // container for the system that owns cRef. Each lock is held only while one level is
            // read: the schematic lock for the system list, a system's lock for Components, and a
            // cell's lock for its DataContainer. It returns the first match, or logs and returns
            // null.
            DataContainerReference schemRef = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);

            IEnumerable<DataReference> systems;
            using (context.ContainerReadLock(schemRef))
            {
                systems = context.Project.GetDataReferencesByType(schemRef, "System");
            }
            foreach (DataReference system in systems)
            {
                IEnumerable<DataReference> cells;
                using (context.ContainerReadLock(system.Container))
                {
                    cells = (IEnumerable<DataReference>)context.Project.GetProperty(system, "Components");
                }
                foreach (DataReference cell in cells)
                {
                    using (context.ContainerReadLock(cell.Container))
                    {
                        DataContainerReference cellContRef = (DataContainerReference)context.Project.GetProperty(cell, "DataContainer");
                        if (cellContRef != null)
                        {
                            // Both Equals and equal hash codes must hold. Under the usual contract
                            // that equal objects have equal hash codes, the second test cannot
                            // reject a pair the first one accepted.
                            if (cellContRef.Equals(cRef) && cellContRef.GetHashCode() == cRef.GetHashCode())
                            {
                                return system;
                            }
                        }
                    }
                }
            }
            Console.WriteLine("Failed to find a system containing the container {0}", cRef.Name) ;
            return null;
        }

        public static bool existsSystemIncludingObject(IQueryContext context, DataReference objref)
        {
            // Reports whether any cell's data container holds a reference equal to objref under
            // the == operator. It scans each cell's property map for the DataContainer key and
            // then reads that property again. Every container and object it visits is written to
            // the console, so the output grows with project size until a match is found.
            DataContainerReference schemRef = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);

            IEnumerable<DataReference> systems;
            using (context.ContainerReadLock(schemRef))
            {
                systems = context.Project.GetDataReferencesByType(schemRef, "System");
            }

            foreach (DataReference system in systems)
            {
                IEnumerable<DataReference> cells;
                using (context.ContainerReadLock(system.Container))
                {
                    cells = (IEnumerable<DataReference>)context.Project.GetProperty(system, "Components");
                }

                foreach (DataReference cell in cells)
                {
                    using (context.ContainerReadLock(cell.Container))
                    {
                        ReadOnlyDictionary<string, object> cellPropertyMap = context.Project.GetProperties(cell);
                        foreach (KeyValuePair<string, object> entry in cellPropertyMap)
                        {
                            if (entry.Key == "DataContainer")
                            {
                                DataContainerReference cRef = (DataContainerReference)context.Project.GetProperty(cell, "DataContainer");
                                using (context.ContainerReadLock(cRef))
                                {
                                    Console.WriteLine(" ------ [" + entry.Key + "] with name [" + cRef.Name + "] contents : ");

                                    foreach (DataReference dRef in context.Project.GetAllDataReferences(cRef))
                                    {

                                        Console.WriteLine(" -------- found object [" + dRef.Name + "] of type [" + dRef.Type + "]");

                                        // DataReference is compared with ==, so the result follows
                                        // that type's equality operator: reference identity unless
                                        // the type overloads it.
                                        if (dRef == objref)
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            Console.WriteLine("Failed to find a system containing the object");
            return false;
        }

        /// <summary>
        /// Produces a text dump of one container. It adds a header line, then a header per object
        /// and one line per property, with placeholder lines for null keys and null values. Values
        /// whose ToString text names a DataReference dictionary, a DataReference list or a string
        /// array are read again with GetProperty and expanded one entry per line.
        /// </summary>
        public static List<string> printContainerContent(IQueryContext context, DataContainerReference dRef)
        {
            List<string> output = new List<string>();
            string s = "";
            using (context.ContainerReadLock(dRef))
            {
                s = " ------ [DataContainer] with name [" + dRef.Name + "] contents:";
                output.Add(s);

                foreach (DataReference objref in context.Project.GetAllDataReferences(dRef))
                {
                    s = " -------- object [" + objref.Name + "] of type [" + objref.Type + "] contents : ";
                    output.Add(s);

                    // If reading an object's properties throws, a no-content line is appended
                    // after whatever lines were already added for that object, and the dump
                    // continues with the next object.
                    try
                    {
                        ReadOnlyDictionary<string, object> objPropertyMap = context.Project.GetProperties(objref);

                        foreach (string k in objPropertyMap.Keys)
                        {
                            if (k == null)
                            {
                                s = " ---------- null key found";
                                output.Add(s);
                            }
                            else
                            {
                                object v = objPropertyMap[k];
                                if (v == null)
                                {
                                    s = " ---------- [" + k + "] = [null]";
                                    output.Add(s);
                                }
                                else
                                {

                                    string vs = v.ToString();
                                    s = " ---------- [" + k + "] = [" + vs + "]";
                                    output.Add(s);


                                    // Type detection relies on the default ToString of generic
                                    // collections, which prints the full generic type name with
                                    // its backtick arity and bracketed argument types. A subclass
                                    // or a different element type does not match and is shown only
                                    // as its one summary line.
                                    if (vs.Contains("System.Collections.Generic.Dictionary`2[System.String,Melmedex.Core.DataModel.DataReference]"))
                                    {
                                        Dictionary<string, DataReference> listRef = (Dictionary<string, DataReference>)context.Project.GetProperty(objref, k);
                                        foreach (KeyValuePair<string, DataReference> o in listRef)
                                        {
                                            string otype = "null";
                                            if (o.Value != null)
                                            {
                                                otype = o.Value.ToString();
                                            }
                                            s = "             --> [" + o.Key + "] = [" + otype + "]";
                                            output.Add(s);
                                        }
                                    }

                                    // This test is a separate if, not an else-if of the dictionary
                                    // test. The else below belongs to this list test, so string
                                    // arrays are expanded only when the value is not a
                                    // DataReference list.
                                    if (vs.Contains("System.Collections.Generic.List`1[Melmedex.Core.DataModel.DataReference]"))
                                    {
                                        List<DataReference> listRef = (List<DataReference>)context.Project.GetProperty( objref, k);
                                        foreach (DataReference o in listRef)
                                        {
                                            string s1 = "null";
                                            if (o != null)
                                            {
                                                s1 = o.ToString();
                                            }
                                            s = "             --> [" + s1 + "]";
                                            output.Add(s);
                                        }
                                    }
                                    else if (vs.Contains("System.String[]"))
                                    {
                                        string[] list = (string[])context.Project.GetProperty(objref, k);

                                        foreach (string s1 in list)
                                        {
                                            s = "             --> [" + s1 + "]";
                                            output.Add(s);
                                        }
                                    }

                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        s = " ---------- [no content]";
                        output.Add(s);
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Dumps one system, labelled with the systemName argument. For each component cell it
        /// prints DependsOnComponents with the upstream cell names, ActiveTransferComponents as a
        /// list of dictionaries, DataContainer with a full object and property dump, and every
        /// other property as its key and value text. Indentation marks the level: cell, property,
        /// object, then entry.
        /// </summary>
        public static List<string> printSystemContent(IQueryContext context, DataReference system, string systemName)
        {
            DataContainerReference schemRef = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            List<string> output = new List<string>();

            IEnumerable<DataReference> systems;
            using (context.ContainerReadLock(schemRef))
            {
                systems = context.Project.GetDataReferencesByType(schemRef, "System");
            }

            foreach (DataReference sysref in systems)
            {
                // The schematic's system list is read and each entry compared with ==, so a system
                // that is not in the schematic produces an empty list.
                if (sysref == system)
                {
                    string s = " ";
                    output.Add(s);

                    s = " System [" + sysref.Name + "] of name [" + systemName + "] contents:";
                    output.Add(s);

                    s = " ";
                    output.Add(s);

                    List<DataReference> cells;
                    using (context.ContainerReadLock(sysref.Container))
                    {
                        // Components must hold a List<DataReference> for this cast to succeed.
                        cells = (List<DataReference>)context.Project.GetProperty(sysref, "Components");
                    }

                    foreach (DataReference cell in cells)
                    {
                        s = " -- Cell [" + cell.Name + "] contents:";
                        output.Add(s);

                        using (context.ContainerReadLock(cell.Container))
                        {
                            ReadOnlyDictionary<string, object> cellPropertyMap = context.Project.GetProperties(cell);
                            foreach (KeyValuePair<string, object> entry in cellPropertyMap)
                            {
                                if (entry.Key == "DependsOnComponents")
                                {
                                    s = " ---- [" + entry.Key + "] = [" + entry.Value.ToString() + "]";
                                    output.Add(s);

                                    // Upstream names come from ComponentEntityReader rather than
                                    // from the property value that was printed just above.
                                    List<DataReference> upstreamcells = ComponentEntityReader.GetDependsOnComponents(cell, context.Project);
                                    foreach (DataReference upstreamcell in upstreamcells)
                                    {
                                        s = " ------ upstream cell = [" + upstreamcell.Name + "]";
                                        output.Add(s);
                                    }
                                }
                                else if (entry.Key == "ActiveTransferComponents")
                                {
                                    s = " ---- [" + entry.Key + "] = [" + entry.Value.ToString() + "]";
                                    output.Add(s);

                                    // The reader's result is treated as a list of read-only
                                    // dictionaries, one line per dictionary; a null result prints
                                    // a placeholder line instead.
                                    object obj = ComponentEntityReader.GetActiveTransferComponents(cell, context.Project);

                                    if (obj != null)
                                    {
                                        List<ReadOnlyDictionary<string, object>> List = (List<ReadOnlyDictionary<string, object>>)obj;
                                        s = " ------ active object : [" + obj.ToString() + "]";
                                        output.Add(s);


                                        foreach (ReadOnlyDictionary<string, object> h in List)
                                        {
                                            s = " -------- Dictorionary : " + h.ToString();
                                            output.Add(s);
                                        }
                                    }
                                    else
                                    {
                                        s = " ------ active object : [null]";
                                        output.Add(s);
                                    }

                                }
                                else if (entry.Key == "DataContainer")
                                {
                                    // This branch repeats the container dump of
                                    // printContainerContent with shallower indentation and special
                                    // handling for some string-array keys.
                                    DataContainerReference cRef = (DataContainerReference)context.Project.GetProperty(cell, "DataContainer");
                                    using (context.ContainerReadLock(cRef))
                                    {
                                        s = " ---- [" + entry.Key + "] with name [" + cRef.Name + "] contents:";
                                        output.Add(s);

                                        foreach (DataReference objref in context.Project.GetAllDataReferences(cRef))
                                        {
                                            s = " ------ object [" + objref.Name + "] of type [" + objref.Type + "] contents : ";
                                            output.Add(s);

                                            try
                                            {
                                                ReadOnlyDictionary<string, object> objPropertyMap = context.Project.GetProperties(objref);

                                                foreach (string k in objPropertyMap.Keys)
                                                {
                                                    if (k == null)
                                                    {
                                                        s = " -------- null key found";
                                                        output.Add(s);
                                                    }
                                                    else
                                                    {
                                                        object v = objPropertyMap[k];
                                                        if (v == null)
                                                        {
                                                            s = " -------- [" + k + "] = [null]";
                                                            output.Add(s);
                                                        }
                                                        else
                                                        {

                                                            string vs = v.ToString();
                                                            s = " -------- [" + k + "] = [" + vs + "]";
                                                            output.Add(s);


                                                            if (vs.Contains("System.Collections.Generic.Dictionary`2[System.String,Melmedex.Core.DataModel.DataReference]"))
                                                            {
                                                                Dictionary<string, DataReference> listRef =
                                                                    (Dictionary<string, DataReference>)context.Project.GetProperty(objref, k);
                                                                foreach (KeyValuePair<string, DataReference> o in listRef)
                                                                {
                                                                    string otype = "null";
                                                                    if (o.Value != null)
                                                                    {
                                                                        otype = o.Value.ToString();
                                                                    }
                                                                    s = "           --> [" + o.Key + "] = [" + otype + "]";
                                                                    output.Add(s);
                                                                }
                                                            }

                                                            if (vs.Contains("System.Collections.Generic.List`1[Melmedex.Core.DataModel.DataReference]"))
                                                            {
                                                                List<DataReference> listRef = (List<DataReference>)context.Project.GetProperty(objref, k);
                                                                foreach (DataReference o in listRef)
                                                                {
                                                                    string s1 = "null";
                                                                    if (o!=null)
                                                                    {
                                                                        s1 = o.ToString();
                                                                    }
                                                                    s = "           --> [" + s1 + "]";
                                                                    output.Add(s);
                                                                }
                                                            }
                                                            else if(vs.Contains("System.String[]"))
                                                            {
                                                                // For four known string-array keys, the lines come
                                                                // from the option list in the bound object's type
                                                                // spec rather than from the stored value: MeshFiles
                                                                // from the setup mesh object, and ResultFiles,
                                                                // RestartFiles and CsvFiles from the solution
                                                                // object. If the object or member is missing, the
                                                                // cast or the Options access throws, and a line
                                                                // telling the user which preferences to update is
                                                                // printed instead.
                                                                if (k == "MeshFiles")
                                                                {
                                                                    try
                                                                    {
                                                                        OptionSpec options = ((PolyflowMesh)Utilities.GetPolyflowMshObject(cRef, context))
                                                                                             .TypeSpec.GetMember("MeshFiles") as OptionSpec;
                                                                        int Nelt = options.Options.Length;
                                                                        for (int i = 0; i < Nelt; i++)
                                                                        {

                                                                            s = "           --> [" + options.Options[i] + "]";
                                                                            output.Add(s);
                                                                        }
                                                                    }
                                                                    catch (Exception)
                                                                    {
                                                                        s = "           --> [Undefined! Update by selecting Setup/Preferences../mesh transfer.]";
                                                                        output.Add(s);
                                                                    }
                                                                }
                                                                else if (k == "ResultFiles")
                                                                {
                                                                    try
                                                                    {
                                                                        OptionSpec options = ((PolyflowSolution)Utilities.GetPolyflowResObject(cRef, context))
                                                                                             .TypeSpec.GetMember("ResultFiles") as OptionSpec;
                                                                        int Nelt = options.Options.Length;
                                                                        for (int i = 0; i < Nelt; i++)
                                                                        {
                                                                            s = "           --> [" + options.Options[i] + "]";
                                                                            output.Add(s);
                                                                        }                                                                       
                                                                    }
                                                                    catch (Exception)
                                                                    {
                                                                        s = "           --> [Undefined! Update by selecting Solution/Preferences../results transfer.]";
                                                                        output.Add(s);
                                                                    }
                                                                }
                                                                else if (k == "RestartFiles")
                                                                {
                                                                    try
                                                                    {
                                                                        OptionSpec options = ((PolyflowSolution)Utilities.GetPolyflowResObject(cRef, context))
                                                                                             .TypeSpec.GetMember("RestartFiles") as OptionSpec;
                                                                        int Nelt = options.Options.Length;
                                                                        for (int i = 0; i < Nelt; i++)
                                                                        {
                                                                            s = "           --> [" + options.Options[i] + "]";
                                                                          
                                                                            output.Add(s);
                                                                        }                                                                       
                                                                    }
                                                                    catch (Exception)
                                                                    {
                                                                        s = "           --> [Undefined! Update by selecting Solution/Preferences../results transfer.]";
                                                                        output.Add(s);
                                                                    }
                                                                }
                                                                else if (k == "CsvFiles")
                                                                {
                                                                    try
                                                                    {
                                                                        OptionSpec options = ((PolyflowSolution)Utilities.GetPolyflowResObject(cRef, context))
                                                                                             .TypeSpec.GetMember("CsvFiles") as OptionSpec;
                                                                        int Nelt = options.Options.Length;
                                                                        for (int i = 0; i < Nelt; i++)
                                                                        {
                                                                            s = "           --> [" + options.Options[i] + "]";
                                                                            output.Add(s);
                                                                        }                                                                        
                                                                    }
                                                                    catch (Exception)
                                                                    {
                                                                        s = "           --> [Undefined! Update by selecting Solution/Preferences../results transfer.]";
                                                                        output.Add(s);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Any other string array is printed element by
                                                                    // element from the stored property value.
                                                                    string[] list = (string[])context.Project.GetProperty(objref, k);
                                                                    foreach (string s1 in list)
                                                                    {
                                                                        s = "           --> [" + s1 + "]";
                                                                        output.Add(s);
                                                                    }
                                                                }                                                                
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                // Catches failures while reading one object's
                                                // properties. Lines already added for that object
                                                // stay, and the loop moves on to the next object.
                                                s = " -------- [no content]";
                                                output.Add(s);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // All remaining cell properties print their ToString text, or
                                    // the word null when the value is null.
                                    string vs = "null";
                                    if (entry.Value != null)
                                    {
                                        vs = entry.Value.ToString();
                                    }
                                    s = " ---- [" + entry.Key + "] = [" + vs + "]";
                                    output.Add(s);
                                }
                            }
                        }
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Lists the files recorded in the GeneratedFiles dictionary of each PolyflowSolutionType
        /// object in the given system's cells. A cell's header lines are added only when its
        /// dictionary is non-empty. Each entry prints its key, the full path and the reference
        /// text. found tells whether anything was added, so callers can test Count to skip systems
        /// with no files.
        /// </summary>
        public static List<string> printGeneratedFiles(IQueryContext context, DataReference system, string systemName)
        {
            DataContainerReference schemRef = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            bool found = false;
            List<string> output = new List<string>();

            IEnumerable<DataReference> systems;
            using (context.ContainerReadLock(schemRef))
            {
                systems = context.Project.GetDataReferencesByType(schemRef, "System");
            }

            foreach (DataReference sysref in systems)
            {
                if (sysref == system)
                {
                    List<DataReference> cells;
                    using (context.ContainerReadLock(sysref.Container))
                    {
                        cells = (List<DataReference>)context.Project.GetProperty(sysref, "Components");
                    }


                    foreach (DataReference cell in cells)
                    {
                        using (context.ContainerReadLock(cell.Container))
                        {
                            ReadOnlyDictionary<string, object> cellPropertyMap = context.Project.GetProperties(cell);
                            foreach (KeyValuePair<string, object> entry in cellPropertyMap)
                            {
                                if (entry.Key == "DataContainer")
                                {

                                    DataContainerReference cRef = (DataContainerReference)context.Project.GetProperty(cell, "DataContainer");

                                    using (context.ContainerReadLock(cRef))
                                    {
                                        foreach (DataReference objref in context.Project.GetAllDataReferences(cRef))
                                        {
                                            if (objref.Type == "PolyflowSolutionType")
                                            {

                                                try
                                                {
                                                    ReadOnlyDictionary<string, object> objPropertyMap = context.Project.GetProperties(objref);
                                                    string key = "GeneratedFiles";
                                                    // If this lookup or any later step throws, the empty
                                                    // catch swallows it. The object then contributes
                                                    // nothing further, though lines already added for it
                                                    // stay.
                                                    object value = objPropertyMap[key];
                                                    if (value != null && value.ToString().Contains("System.Collections.Generic.Dictionary`2[System.String,Melmedex.Core.DataModel.DataReference]"))
                                                    {
                                                        var dict = (Dictionary<string, DataReference>)context.Project.GetProperty(objref, key);
                                                        if (dict.Count > 0)
                                                        {
                                                            string s = " ";
                                                            output.Add(s);

                                                            s = " System [" + sysref.Name + "] of name [" + systemName + "] contents:";
                                                            output.Add(s);

                                                            s = " ";
                                                            output.Add(s);

                                                            s = " -- Generated files found in cell [" + cell.Name + "]:";
                                                            output.Add(s);
                                                            found = true;
                                                        }
                                                        foreach (var item in dict)
                                                        {
                                                            var reference = item.Value;
                                                            if (reference != null)
                                                            {
                                                                string filename = reference.ToString();
                                                                string uri = context.Project.FileManager.GetProjectDirectoryPath();
                                                                string fileRelativeLocation =
                                                                    GetFileRelativeLocationQuery.InvokeAndWait(context, reference, null);

                                                                // The full path joins the project directory with the
                                                                // file's relative location; for example, proj and
                                                                // out.res give proj\out.res on Windows. If the
                                                                // relative location is already rooted, Path.Combine
                                                                // returns it unchanged.
                                                                string fullpath = System.IO.Path.Combine(uri, fileRelativeLocation);


                                                                string s = "    --> [type] = " + item.Key;
                                                                output.Add(s);


                                                                s = "        [name] = " + fullpath;
                                                                output.Add(s);


                                                                s = "        [ref]  = " + filename;
                                                                output.Add(s);
                                                            }
                                                            found = true;
                                                        }
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (found == false)
            {
                output.Clear();
            }
            return output;
        }

        /// <summary>
        /// Returns the other systems that have at least one PolyflowSolutionType object with a
        /// non-empty GeneratedFiles dictionary. Each is keyed by a display line built from the
        /// system's Name and its DisplayText. If one system has two qualifying objects, the second
        /// Add repeats the key and throws ArgumentException; the empty catch swallows it, so each
        /// system appears only once.
        /// </summary>
        public static Dictionary<string, DataReference> GetAllSystemsExceptCurrentOne(IQueryContext context, DataReference currentSystem)
        {
            DataContainerReference schemRef = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);

            Dictionary<string, DataReference> output = new Dictionary<string, DataReference>();

            IEnumerable<DataReference> systems;
            using (context.ContainerReadLock(schemRef))
            {
                systems = context.Project.GetDataReferencesByType(schemRef, "System");
            }

            foreach (DataReference sysref in systems)
            {
                // Exclusion uses the != operator against currentSystem, so it follows
                // DataReference's equality operators.
                if (sysref != currentSystem)
                {
                    string sysName;
                    using (context.ContainerReadLock(sysref.Container))
                    {
                        // DisplayText is read with 'as string', so a non-string value becomes null
                        // and appears as an empty name in the key text.
                        sysName = context.Project.GetProperty(sysref, "DisplayText") as string;
                    }

                    List<DataReference> cells;
                    using (context.ContainerReadLock(sysref.Container))
                    {
                        cells = (List<DataReference>)context.Project.GetProperty(sysref, "Components");
                    }
                    foreach (DataReference cell in cells)
                    {
                        using (context.ContainerReadLock(cell.Container))
                        {
                            ReadOnlyDictionary<string, object> cellPropertyMap = context.Project.GetProperties(cell);
                            foreach (KeyValuePair<string, object> entry in cellPropertyMap)
                            {
                                if (entry.Key == "DataContainer")
                                {

                                    DataContainerReference cRef = (DataContainerReference)context.Project.GetProperty(cell, "DataContainer");


                                    using (context.ContainerReadLock(cRef))
                                    {
                                        foreach (DataReference objref in context.Project.GetAllDataReferences(cRef))
                                        {
                                            if (objref.Type == "PolyflowSolutionType")
                                            {

                                                try
                                                {
                                                    ReadOnlyDictionary<string, object> objPropertyMap = context.Project.GetProperties(objref);
                                                    string key = "GeneratedFiles";
                                                    object value = objPropertyMap[key];
                                                    if (value != null && value.ToString().Contains("System.Collections.Generic.Dictionary`2[System.String,Melmedex.Core.DataModel.DataReference]"))
                                                    {
                                                        Dictionary<string, DataReference> dict =
                                                            (Dictionary<string, DataReference>)context.Project.GetProperty(objref, key);
                                                        if (dict.Count > 0)
                                                        {
                                                            string s = " System [" + sysref.Name + "] of name [" + sysName + "]";
                                                            output.Add(s, sysref);
                                                        }
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Collects the GeneratedFiles entries of every PolyflowSolutionType object in the given
        /// system into one dictionary under the entries' own keys, skipping null references. If a
        /// later object repeats a key, Add throws at that entry and the catch swallows it. That
        /// object's remaining entries are lost, while entries added before it stay.
        /// </summary>
        public static Dictionary<string, DataReference> getGeneratedFiles(IQueryContext context, DataReference system)
        {
            DataContainerReference schemRef = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            Dictionary<string, DataReference> output = new Dictionary<string, DataReference>();

            IEnumerable<DataReference> systems;
            using (context.ContainerReadLock(schemRef))
            {
                systems = context.Project.GetDataReferencesByType(schemRef, "System");
            }

            foreach (DataReference sysref in systems)
            {
                if (sysref == system)
                {
                    List<DataReference> cells;
                    using (context.ContainerReadLock(sysref.Container))
                    {
                        cells = (List<DataReference>)context.Project.GetProperty(sysref, "Components");
                    }


                    foreach (DataReference cell in cells)
                    {
                        using (context.ContainerReadLock(cell.Container))
                        {
                            ReadOnlyDictionary<string, object> cellPropertyMap = context.Project.GetProperties(cell);
                            foreach (KeyValuePair<string, object> entry in cellPropertyMap)
                            {
                                if (entry.Key == "DataContainer")
                                {

                                    DataContainerReference cRef = (DataContainerReference)context.Project.GetProperty(cell, "DataContainer");


                                    using (context.ContainerReadLock(cRef))
                                    {
                                        foreach (DataReference objref in context.Project.GetAllDataReferences(cRef))
                                        {
                                            if (objref.Type == "PolyflowSolutionType")
                                            {

                                                try
                                                {
                                                    ReadOnlyDictionary<string, object> objPropertyMap = context.Project.GetProperties(objref);
                                                    string key = "GeneratedFiles";
                                                    object value = objPropertyMap[key];
                                                    if (value != null && value.ToString().Contains("System.Collections.Generic.Dictionary`2[System.String,Melmedex.Core.DataModel.DataReference]"))
                                                    {
                                                        Dictionary<string, DataReference> dict =
                                                            (Dictionary<string, DataReference>)context.Project.GetProperty(objref, key);
                                                        foreach (var item in dict)
                                                        {
                                                            var reference = item.Value;
                                                            if (reference != null)
                                                            {
                                                                output.Add(item.Key, reference);
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Dumps every schematic system through printSystemContent, each followed by a blank line.
        /// Each of those calls reads the full system list again, so the work grows with the square
        /// of the number of systems.
        /// </summary>
        public static List<String> printAllSystemsContent(IQueryContext context)
        {
            var schemRef = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);

            IEnumerable<DataReference> systems;
            List<string> output = new List<string>();
            string s;

            using (context.ContainerReadLock(schemRef))
            {
                systems = context.Project.GetDataReferencesByType(schemRef, "System");
            }

            s = "Project Schematic content:";
            output.Add(s);

            foreach (var sysref in systems)
            {
                string sysName;
                using (context.ContainerReadLock(sysref.Container))
                {
                    sysName = context.Project.GetProperty(sysref, "DisplayText") as string;
                }

                foreach (string s1 in printSystemContent(context, sysref, sysName))
                {
                    output.Add(s1);
                }

                s = " ";
                output.Add(s);
            }
            return output;
        }

        /// <summary>
        /// Follows the same pattern with printGeneratedFiles, adding lines and a separator only for
        /// systems whose list came back non-empty. The heading line is always present, even when no
        /// system qualifies.
        /// </summary>
        public static List<String> printSystemsWithGeneratedFiles(IQueryContext context)
        {
            var schemRef = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);

            IEnumerable<DataReference> systems;
            List<string> output = new List<string>();
            string s;

            using (context.ContainerReadLock(schemRef))
            {
                systems = context.Project.GetDataReferencesByType(schemRef, "System");
            }

            s = "List of generated files by the existing Polyflow systems:";
            output.Add(s);

            foreach (var sysref in systems)
            {
                string sysName;
                using (context.ContainerReadLock(sysref.Container))
                {
                    sysName = context.Project.GetProperty(sysref, "DisplayText") as string;
                }

                List<string> list = printGeneratedFiles(context, sysref, sysName);
                if (list.Count > 0)
                {
                    foreach (string s1 in list)
                    {
                        output.Add(s1);
                    }
                    s = " ";
                    output.Add(s);
                }
            }
            return output;
        }

        /// <summary>
        /// Finds the components that use the container, takes the first, looks up its system and
        /// reads DisplayText under that system's container lock. It returns an empty string when no
        /// component uses the container, and null when DisplayText is not a string.
        /// </summary>
        internal static string GetSystemDisplayName(IQueryContext context, DataContainerReference contRef)
        {
            var comps = GetComponentsForContainerQuery.InvokeAndWait(context, contRef, false);

            DataReference refSysComp = null;
            if (comps.Count > 0)
                refSysComp = comps[0];

            string projectcell_displayname = string.Empty;
            if (refSysComp != null)
            {
                var sys = GetSystemForComponentQuery.InvokeAndWait(context, refSysComp);

                using (context.ContainerReadLock(sys.Container))
                {
                    projectcell_displayname = context.Project.GetProperty(sys, "DisplayText") as string;
                    Console.WriteLine(" found displayName = " + projectcell_displayname);
                }
            }
            return projectcell_displayname;
        }

        /// <summary>
        /// The same component-to-system lookup, but it returns the system reference's Name without
        /// taking a lock, or an empty string when no component is found.
        /// </summary>
        public static string GetSystemName(IQueryContext context, DataContainerReference contRef)
        {
            var comps = GetComponentsForContainerQuery.InvokeAndWait(context, contRef, false);

            DataReference refSysComp = null;
            if (comps.Count > 0)
                refSysComp = comps[0];

            string name = string.Empty;
            if (refSysComp != null)
            {
                name = GetSystemForComponentQuery.InvokeAndWait(context, refSysComp).Name;
            }
            return name;
        }

        /// <summary>
        /// Resolves the container's unique system directory, then the add-in's working directory
        /// under it, and backs up the matching files beneath it. An empty directory name or a
        /// missing folder is only logged: the method returns with nothing backed up and no error
        /// raised to the caller.
        /// </summary>
        internal static void BackupFiles(IProtectedContext context, DataContainerReference container, string searchExtension)
        {
            string systemDirectory = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
            if (string.IsNullOrEmpty(systemDirectory))
            {
                Console.WriteLine(" in Addin.BackupFiles, found an empty systemDirectory");
                Console.WriteLine(" ==> unable to backup files of container " + container.Name);
                return;
            }

            string searchDirectory = context.Project.FileManager.GetActiveAddinDirectoryPath(systemDirectory, GetAddinDirectory());
            if (Directory.Exists(searchDirectory))
            {
                BackupFiles(context, searchDirectory, searchExtension);
            }
            else
            {
                Console.WriteLine(" in Addin.BackupFiles, found a non-existing workingDirectory");
                Console.WriteLine(" ==> unable to backup files of container " + container.Name);
            }
        }

        /// <summary>
        /// Lists every file in the directory tree. A searchExtension containing '*' backs up all
        /// files. Otherwise a file is backed up only when Path.GetExtension equals searchExtension
        /// exactly, dot and case included: '.dat' matches a.dat but not a.DAT, and 'dat' matches
        /// nothing. Any path containing 'temporary', folder names included, is skipped in both
        /// cases.
        /// </summary>
        internal static void BackupFiles(IProtectedContext context, string searchDirectory, string searchExtension)
        {
            string[] files = Directory.GetFiles(searchDirectory, "*", SearchOption.AllDirectories);

            if (searchExtension.Contains("*"))
            {
                // for Polycem mesh,if we were to have any extension instead of .poly
                foreach (string filename in files)
                {
                    if (!filename.Contains("temporary"))
                    {
                        BackupFile(context, filename);
                    }
                }
                return;
            }

            foreach (string filename in files)
            {
                string extension = Path.GetExtension(filename);
                if (!filename.Contains("temporary"))
                {
                    if (extension.Equals(searchExtension))
                    {
                        BackupFile(context, filename);
                    }
                }
            }
        }
        
        /// <summary>
        /// Creates the project backup directory if needed and then asks the file manager to back up
        /// the file. Either failure is logged and rethrown as an ApplicationException whose
        /// translated message names the file and the directory the user must fix.
        /// </summary>
        internal static void BackupFile(IProtectedContext context, string filepath)
        {
            string backupDirectory = FileManager.GetProjectBackupDirectory(context.Project.FileManager.GetProjectFilePath());
            string projDirectory = context.Project.FileManager.GetProjectDirectoryPath();

            if (!Directory.Exists(backupDirectory))
            {
                try
                {
                    Directory.CreateDirectory(backupDirectory);
                }
                catch (Exception)
                {
                    Console.WriteLine("Unable to backup file [" + filepath + "] in directory " + backupDirectory);

                    throw new System.ApplicationException(Message.Format(
                       "Unable to backup file {0} : unable to create the backup directory {1} (no write access)!" +
                       "\n Please leave Workbench without saving, then modify access rights of the parent directory {2}.",
                       filepath, backupDirectory, projDirectory));
                }
            }
            try
            {
                context.Project.FileManager.BackupFile(filepath);
                Console.WriteLine("backuping file [" + filepath + "] in directory " + backupDirectory);
            }
            catch (Exception)
            {
                Console.WriteLine("Unable to backup file [" + filepath + "] in directory " + backupDirectory);

                throw new System.ApplicationException(Message.Format(
                    "Unable to backup file {0} : no write access in directory {1} !" +
                    "\n Please leave Workbench without saving, then modify access rights of the parent directory.",
                    filepath, projDirectory));
            }
        }

        /// <summary>
        /// Walks the directory tree and, for each file with one of seven extensions (.ses, .mat,
        /// .pub, .fus, .sav, .xml, .can), backs the file up before rewriting its backslashes. A
        /// failed backup throws before the file is touched. Extension matching is case-sensitive.
        /// </summary>
        internal static void ConvertBackSlashes(IFullContext context, string searchDirectory)
        {
            string[] files = Directory.GetFiles(searchDirectory, "*", SearchOption.AllDirectories);
            foreach (string s in files)
            {
                string extension = Path.GetExtension(s);
                if (extension.Equals(".ses") || extension.Equals(".mat") || extension.Equals(".pub") || extension.Equals(".fus") || extension.Equals(".sav") || extension.Equals(".xml") || extension.Equals(".can"))
                {
                    // backup file
                    BackupFile(context, s);

                    // convert back slashes
                    Utilities.ConvertBackSlashesInFile(context, searchDirectory, s);
                }
            }
        }

        /// <summary>
        /// The same traversal and match test as findSystemIncludingObject, but it returns the
        /// matching component cell instead of its system, or logs and returns null.
        /// </summary>
        public static DataReference findComponentIncludingObject(IQueryContext context, DataContainerReference cRef)
        {
            DataContainerReference schemRef = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);

            IEnumerable<DataReference> systems;
            using (context.ContainerReadLock(schemRef))
            {
                systems = context.Project.GetDataReferencesByType(schemRef, "System");
            }
            foreach (DataReference system in systems)
            {
                IEnumerable<DataReference> cells;
                using (context.ContainerReadLock(system.Container))
                {
                    cells = (IEnumerable<DataReference>)context.Project.GetProperty(system, "Components");
                }
                foreach (DataReference cell in cells)
                {
                    using (context.ContainerReadLock(cell.Container))
                    {
                        DataContainerReference cellContRef = (DataContainerReference)context.Project.GetProperty(cell, "DataContainer");
                        if (cellContRef != null)
                        {
                            if (cellContRef.Equals(cRef) && cellContRef.GetHashCode() == cRef.GetHashCode())
                            {
                                return cell;
                            }
                        }
                    }
                }
            }
            Console.WriteLine("Failed to find a component containing the container {0}", cRef.Name);
            return null;
        }

        /// <summary>
        /// Defaults to CannotUpdate. If the owning component has a non-null
        /// ComponentStateOnLastFailure property, that value is cast to State and returned at once.
        /// A missing component, or a missing or null property, keeps the default.
        /// </summary>
        internal static State GetComponentStateForContainer(IQueryContext context, DataContainerReference dRef)
        {
            State state = State.CannotUpdate;

            var comp = findComponentIncludingObject(context, dRef);
            if (!object.ReferenceEquals(comp, null))
            {
                using (context.ContainerReadLock(comp.Container))
                {
                    ReadOnlyDictionary<string, object> componentPropertyMap = context.Project.GetProperties(comp);
                    foreach (KeyValuePair<string, object> entry in componentPropertyMap)
                    {
                        if (entry.Value != null)
                        {
                            if (entry.Key == "ComponentStateOnLastFailure")
                            {
                                state = (State)entry.Value;
                                return state;
                            }
                        }
                    }
                }
            }
            return state;
        }

    }
}
