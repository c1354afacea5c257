/*
 * Registers the TSBase addin's project migrations and defines three of the post-migration steps it
 * uses. RegisterMigrationHandlers builds each handler, sets its target framework and persistable
 * model versions, and registers it with context.MigrationManager. Handlers of the addin's own
 * classes are also added to the inherited MigrationHandlers collection. The generic framework
 * handlers rename entity types, rename or delete stored properties, or move a container's
 * persistence scope. The three IPostMigrationStep classes below walk the project's containers of
 * one type and change loaded data directly, taking container read or write locks through the
 * command context around each read or write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;



using Melmedex.CFX.Foundation;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.Core.DataModel;
using Melmedex.CFX.Foundation.Data;
using Melviren.CCL;

using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Migration;



namespace Melmedex.TurboSystem.TSBase.Migration
{
    /// <summary>
    /// Only the inherited RegisterMigrationHandlers is overridden; the handler collection it fills
    /// belongs to AddinMigratorBase.
    /// </summary>
    class AddinMigrator : AddinMigratorBase
    {
        /// <summary>
        /// Builds every migration handler for the TSBase addin and registers each one with
        /// context.MigrationManager. Generic handlers (entity type renames, property renames and
        /// deletes, the scope change) are only registered with the manager. Instances of the
        /// addin-specific handler classes are registered and also added to MigrationHandlers.
        /// </summary>
        public override void RegisterMigrationHandlers(Melmedex.Core.Addins.AddinLoadContext context)
        {
            // If we drop migration support for v18.1 it will be possible to remove the
            // assembly-level migration handler and implement this registration
            // as a SolutionHandler that marks TurboSetup objects dirty.

            var registeredFileHandler1 = new RegisteredFilesMigrationHandler("Melmedex.TurboSystem.TSBase.TSBaseAddin:TurboMeshRegisteredFileHandler.18.2.0.0", "Migrate v18.1 TurboMesh external file registrations");
            // This handler is registered with the manager and also kept in MigrationHandlers, like
            // every other addin-specific handler further down.
            context.MigrationManager.RegisterMigrationHandler(registeredFileHandler1);
            // Only instances of the addin's own handler classes go into MigrationHandlers; the
            // generic handlers registered below do not.
            MigrationHandlers.Add(registeredFileHandler1);

            // Changes the persistence scope of "TS Setup" containers to PersistenceScope.Project,
            // as the handler's description states.
            ContainerPersistenceScopeMigrationHandler standAloneToProject = new ContainerPersistenceScopeMigrationHandler(
    "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup - ChangeContainerPersisitenceScope",
    "Moving Turbo Setup container from design point to project file.", PersistenceScope.Project, "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup");
            // These are the same target versions (17.0.361 and 17.0) as migrationHandler6, the
            // other TS Setup handler below.
            standAloneToProject.TargetFrameworkVersion = new Version(17, 0, 361, 0);
            standAloneToProject.TargetPersistableModelVersion = new Version(17, 0, 0, 0);
            context.MigrationManager.RegisterMigrationHandler(standAloneToProject);




            // Renames the stored entity type TurboGeometryData to TurboGeometryProperties, but
            // only inside "TS Geometry" containers.
            EntityTypeMigrationHandlerBase turbogeommig = new MigrationHandlerForEntityTypeRename("Melmedex.TurboSystem.TSBase.TSBaseAddin:TurboGeometryPropertiesHandler.12.1.0.0", "Migrate v120 TurboGeometryData entity name to v121 TurboGeometryProperties",
                                            PersistenceScope.Project, new string[] { "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Geometry" }, "TurboGeometryData", "TurboGeometryProperties");
            // Both entity-type renames target framework 12.1.106 and model 12.1.
            turbogeommig.TargetFrameworkVersion = new Version(12, 1, 106, 0);
            turbogeommig.TargetPersistableModelVersion = new Version(12, 1, 0, 0);
            context.MigrationManager.RegisterMigrationHandler(turbogeommig);

            // Renames TurboMeshImplementation to TurboMeshProperties in "TS Mesh" containers. The
            // ExternalFileMap and OpeningBlock post steps later look mesh objects up by the new
            // name, TurboMeshProperties.
            EntityTypeMigrationHandlerBase turbomeshmig = new MigrationHandlerForEntityTypeRename("Melmedex.TurboSystem.TSBase.TSBaseAddin:TurboMeshPropertiesHandler.12.1.0.0", "Migrate v120 turboMeshImplementation entity name to v121 TurboMeshProperties",
                                            PersistenceScope.Project, new string[] { "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh" }, "TurboMeshImplementation", "TurboMeshProperties");
            turbomeshmig.TargetFrameworkVersion = new Version(12, 1, 106, 0);
            turbomeshmig.TargetPersistableModelVersion = new Version(12, 1, 0, 0);
            context.MigrationManager.RegisterMigrationHandler(turbomeshmig);

            // Unlike the other handlers, this one takes its identity from Owned.By<TSBaseAddin>
            // rather than from a "Melmedex.TurboSystem.TSBase.TSBaseAddin:..." name string.
            TurboGeometryMigrationHandler turboGeomHand = new TurboGeometryMigrationHandler(Owned.By<TSBaseAddin>("TurboGeometryHandler_21_2"), PersistenceScope.Project);
            // This handler has the highest target versions in the method: model 21.2 and framework
            // 21.2.163.
            turboGeomHand.TargetPersistableModelVersion = new Version(21, 2, 0, 0);
            turboGeomHand.TargetFrameworkVersion = new Version(21, 2, 163, 0);
            context.MigrationManager.RegisterMigrationHandler(turboGeomHand);

            // Applies property renames and deletes to VistaCCDBladeDesign objects in "TS VistaCCD"
            // containers. All edits are collected with AddPropertyToRename and AddPropertyToDelete
            // before the handler is registered.
            EntityPropertyMigrationHandler migrationHandler = new EntityPropertyMigrationHandler("Melmedex.TurboSystem.TSBase.TSBaseAddin:RenamePropertiesOfVistaCCDBladeDesign15.0"
                , "Migrate v14.5 VistaCCDBladeDesign property names to 15.0", PersistenceScope.Project, ListOperations.Create("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD"), "VistaCCDBladeDesign");

            migrationHandler.TargetFrameworkVersion = new Version(15, 0, 111, 0);
            migrationHandler.TargetPersistableModelVersion = new Version(15, 0, 0, 0);
            // Most renames in this handler move a station-3 name to an LE name. For example,
            // Vw3hub becomes VwLEhub and Beta3rms becomes BetaLErms. The hub, rms and shr variants
            // each follow this pattern.
            migrationHandler.AddPropertyToRename("Lambda3", "LEInclinationUser");
            migrationHandler.AddPropertyToRename("Vw3Ratio", "VwRatioLE");
            migrationHandler.AddPropertyToRename("M3rms", "MrmsLE");
            migrationHandler.AddPropertyToRename("V3rms", "VrmsLE");
            migrationHandler.AddPropertyToRename("ThroatArea", "ThroatAreaLE");
            migrationHandler.AddPropertyToRename("H03", "H0LE");
            migrationHandler.AddPropertyToRename("S3", "SLE");
            migrationHandler.AddPropertyToRename("Vw3hub", "VwLEhub");
            migrationHandler.AddPropertyToRename("Vm3hub", "VmLEhub");
            migrationHandler.AddPropertyToRename("M3relhub", "MrelLEhub");
            migrationHandler.AddPropertyToRename("Beta3hub", "BetaLEhub");
            migrationHandler.AddPropertyToRename("IncHub", "IncLEhub");
            migrationHandler.AddPropertyToRename("BetaBlade3hub", "BetaBladeLEhub");
            migrationHandler.AddPropertyToRename("D3rms", "DLErms");
            migrationHandler.AddPropertyToRename("Vw3rms", "VwLErms");
            migrationHandler.AddPropertyToRename("Vm3rms", "VmLErms");
            migrationHandler.AddPropertyToRename("M3relrms", "MrelLErms");
            migrationHandler.AddPropertyToRename("Beta3rms", "BetaLErms");
            migrationHandler.AddPropertyToRename("IncRms", "IncLErms");
            migrationHandler.AddPropertyToRename("BetaBlade3rms", "BetaBladeLErms");
            migrationHandler.AddPropertyToRename("D3shr", "DLEshr");
            migrationHandler.AddPropertyToRename("Vw3shr", "VwLEshr");
            migrationHandler.AddPropertyToRename("Vm3shr", "VmLEshr");
            migrationHandler.AddPropertyToRename("M3relshr", "MrelLEshr");
            migrationHandler.AddPropertyToRename("Beta3shr", "BetaLEshr");
            migrationHandler.AddPropertyToRename("IncShr", "IncLEshr");
            migrationHandler.AddPropertyToRename("BetaBlade3shr", "BetaBladeLEshr");
            // ViscosityOption is not renamed to a new concept. Its value is kept under the
            // suffixed name ViscosityOptionR145.
            migrationHandler.AddPropertyToRename("ViscosityOption", "ViscosityOptionR145");
            // These four material-related properties are removed from the stored
            // VistaCCDBladeDesign, not renamed.
            migrationHandler.AddPropertyToDelete("Materials");
            migrationHandler.AddPropertyToDelete("MaterialName");
            migrationHandler.AddPropertyToDelete("MatUserOpt");
            migrationHandler.AddPropertyToDelete("NuUserOpt");

            context.MigrationManager.RegisterMigrationHandler(migrationHandler);

            //VistaCCDBladeDesignProvider
            EntityPropertyMigrationHandler migrationHandler2 = new EntityPropertyMigrationHandler("Melmedex.TurboSystem.TSBase.TSBaseAddin:RenamePropertiesOfVistaCCDBladeDesignProvider15.0"
                , "Migrate v14.5 VistaCCDBladeDesignProvider property names to 15.0", PersistenceScope.Project, ListOperations.Create("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD"), "VistaCCDBladeDesignProvider");
            // The four 15.0 handlers for VistaCCD, VistaCCM and VistaRTD all target framework
            // 15.0.111 and model 15.0.
            migrationHandler2.TargetFrameworkVersion = new Version(15, 0, 111, 0);
            migrationHandler2.TargetPersistableModelVersion = new Version(15, 0, 0, 0);
            // The same four hub and shroud renames are applied here to VistaCCDBladeDesignProvider
            // and, in the next handler, to VistaCCMBladeDesign.
            migrationHandler2.AddPropertyToRename("D3Hub", "DLEhub");
            migrationHandler2.AddPropertyToRename("D3Shr", "DLEshr");
            migrationHandler2.AddPropertyToRename("BetaBlade3Hub", "BetaBladeLEhub");
            migrationHandler2.AddPropertyToRename("BetaBlade3Shr", "BetaBladeLEshr");
            context.MigrationManager.RegisterMigrationHandler(migrationHandler2);

            EntityPropertyMigrationHandler migrationHandler3 = new EntityPropertyMigrationHandler("Melmedex.TurboSystem.TSBase.TSBaseAddin:RenamePropertiesOfVistaCCMBladeDesign15.0"
                , "Migrate v14.5 VistaCCMBladeDesign property names to 15.0", PersistenceScope.Project, ListOperations.Create("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCM"), "VistaCCMBladeDesign");
            // This handler matches migrationHandler2, but it works on VistaCCMBladeDesign objects
            // in "TS VistaCCM" containers.
            migrationHandler3.TargetFrameworkVersion = new Version(15, 0, 111, 0);
            migrationHandler3.TargetPersistableModelVersion = new Version(15, 0, 0, 0);
            migrationHandler3.AddPropertyToRename("D3Hub", "DLEhub");
            migrationHandler3.AddPropertyToRename("D3Shr", "DLEshr");
            migrationHandler3.AddPropertyToRename("BetaBlade3Hub", "BetaBladeLEhub");
            migrationHandler3.AddPropertyToRename("BetaBlade3Shr", "BetaBladeLEshr");
            context.MigrationManager.RegisterMigrationHandler(migrationHandler3);

            EntityPropertyMigrationHandler migrationHandler4 = new EntityPropertyMigrationHandler("Melmedex.TurboSystem.TSBase.TSBaseAddin:RenamePropertiesOfVistaRTDBladeDesign15.0"
                , "Migrate v14.5 VistaRTDBladeDesign property names to 15.0", PersistenceScope.Project, ListOperations.Create("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD"), "VistaRTDBladeDesign");
            migrationHandler4.TargetFrameworkVersion = new Version(15, 0, 111, 0);
            migrationHandler4.TargetPersistableModelVersion = new Version(15, 0, 0, 0);
            // Only one property changes for VistaRTDBladeDesign at 15.0; ImpellerLength is renamed
            // to ImpellerLengthUser.
            migrationHandler4.AddPropertyToRename("ImpellerLength", "ImpellerLengthUser");
            context.MigrationManager.RegisterMigrationHandler(migrationHandler4);

            //v15.0 version VistaRTDBladeDesign migration handler
            EntityPropertyMigrationHandler migrationHandler5 = new EntityPropertyMigrationHandler("Melmedex.TurboSystem.TSBase.TSBaseAddin:ModifyPropertiesOfVistaRTDBladeDesign16.0"
                , "Migrate v15.0 VistaRTDBladeDesign property names to 16.0", PersistenceScope.Project, ListOperations.Create("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD"), "VistaRTDBladeDesign");
            // This is a second handler for the same VistaRTDBladeDesign type. It targets the 16.0
            // step, so one handler exists per release step.
            migrationHandler5.TargetFrameworkVersion = new Version(16, 0, 31, 0);
            migrationHandler5.TargetPersistableModelVersion = new Version(16, 0, 0, 0);
            // Six inlet and nozzle properties are deleted outright; no values are carried over.
            migrationHandler5.AddPropertyToDelete("CalcInletAlphaOption");
            migrationHandler5.AddPropertyToDelete("CalcInletAlpha");
            migrationHandler5.AddPropertyToDelete("HighSpeed");
            migrationHandler5.AddPropertyToDelete("NozzleThickness");
            migrationHandler5.AddPropertyToDelete("NozzleNumber");
            migrationHandler5.AddPropertyToDelete("NozzleArea");
            context.MigrationManager.RegisterMigrationHandler(migrationHandler5);

            //v16.0 version TurboSetup migration handler
            EntityPropertyMigrationHandler migrationHandler6 = new EntityPropertyMigrationHandler("Melmedex.TurboSystem.TSBase.TSBaseAddin:ModifyPropertiesOfTurboSetup17.0"
                , "Migrate v16.0 TurboSetup property names to 17.0", PersistenceScope.Project, ListOperations.Create("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup"), "TurboSetupProperties");
            // This works on TurboSetupProperties objects in "TS Setup" containers, with the same
            // target versions as the scope-change handler above.
            migrationHandler6.TargetFrameworkVersion = new Version(17, 0, 361, 0);
            migrationHandler6.TargetPersistableModelVersion = new Version(17, 0, 0, 0);
            // All ten InputMethod properties, InputMethod1 through InputMethod10, are deleted.
            migrationHandler6.AddPropertyToDelete("InputMethod1");
            migrationHandler6.AddPropertyToDelete("InputMethod2");
            migrationHandler6.AddPropertyToDelete("InputMethod3");
            migrationHandler6.AddPropertyToDelete("InputMethod4");
            migrationHandler6.AddPropertyToDelete("InputMethod5");
            migrationHandler6.AddPropertyToDelete("InputMethod6");
            migrationHandler6.AddPropertyToDelete("InputMethod7");
            migrationHandler6.AddPropertyToDelete("InputMethod8");
            migrationHandler6.AddPropertyToDelete("InputMethod9");
            migrationHandler6.AddPropertyToDelete("InputMethod10");

            // The old flow and speed counts are kept under R160_ names for backwards compatibility
            migrationHandler6.AddPropertyToRename("NSpeeds", "R160_NSpeeds");
            // NFlow1 through NFlow10 each get the R160_ prefix, in the same way as NSpeeds.
            migrationHandler6.AddPropertyToRename("NFlow1", "R160_NFlow1");
            migrationHandler6.AddPropertyToRename("NFlow2", "R160_NFlow2");
            migrationHandler6.AddPropertyToRename("NFlow3", "R160_NFlow3");
            migrationHandler6.AddPropertyToRename("NFlow4", "R160_NFlow4");
            migrationHandler6.AddPropertyToRename("NFlow5", "R160_NFlow5");
            migrationHandler6.AddPropertyToRename("NFlow6", "R160_NFlow6");
            migrationHandler6.AddPropertyToRename("NFlow7", "R160_NFlow7");
            migrationHandler6.AddPropertyToRename("NFlow8", "R160_NFlow8");
            migrationHandler6.AddPropertyToRename("NFlow9", "R160_NFlow9");
            migrationHandler6.AddPropertyToRename("NFlow10", "R160_NFlow10");
            context.MigrationManager.RegisterMigrationHandler(migrationHandler6);



            //ExternalFilesMap Migration handler
            // If we drop migration support for v12.1, it will be possible to implement 
            // this registration as a SolutionHandler that registers the entity type handler.
            // No assembly-level migration handler will be needed in that case.
            ExternalFileMapMigrationHandler extfilehandler = new ExternalFileMapMigrationHandler("Melmedex.TurboSystem.TSBase.TSBaseAddin:ExternalFilesHandler.12.1.1.0",
                                                       "Migrate v121 ExternalFilesMap to v130");
            // This is the first of the post-step handlers defined in this file. Its constructor
            // sets targets of framework 13.0.93 and model 12.1.1.
            context.MigrationManager.RegisterMigrationHandler(extfilehandler);
            MigrationHandlers.Add(extfilehandler);

            // Field export option has been added to TS VistaCCD.
            AddVistaCCDBladeDesignProviderMigrationHandler vistaccdprovider = new AddVistaCCDBladeDesignProviderMigrationHandler("Melmedex.TurboSystem.TSBase.TSBaseAddin:CCDProviderHandler",
                                                                                  "Add VistaCCDBladeDesignProvider to VistaToolsDataObject");
            // The target versions (14.0.135 and 14.0) are set inside this class's constructor, not
            // here.
            context.MigrationManager.RegisterMigrationHandler(vistaccdprovider);
            MigrationHandlers.Add(vistaccdprovider);

            //  Post migration for the TurboMesh topology and mesh state:
            //  reads the inlet/outlet block settings from the topology data
            //  and removes mesh statistics from the mesh state.
            OpeningBlockMigrationHandler openingblockhandler = new OpeningBlockMigrationHandler("Melmedex.TurboSystem.TSBase.TSBaseAddin:TurboMeshOpeningBlcoksHandler.14.0.0.0",
                                           "Migrate v14 TurboMesh topology state to v145");
            // This handler is defined below; it targets framework 14.5.303 and model 14.5.
            context.MigrationManager.RegisterMigrationHandler(openingblockhandler);
            MigrationHandlers.Add(openingblockhandler);

            //  Need a post migration for VistaRTD and VistaCCD.
            //  This will call update post migration to update any missing cells based on the new blade_cell_file
            //  and may result in rebuild of the meridional contour and warnings about invalid profile sections.
            VistaRTD_R15MigrationHandler _vistartdhandler_r15 = new VistaRTD_R15MigrationHandler("Melmedex.TurboSystem.TSBase.TSBaseAddin:VistaRTDHandler.15.0.0.0",
                                            "Migrate v14.5 RTD cells to v15.0");
            // The R15 handlers for RTD and CCD are registered one after the other, and both are
            // kept in MigrationHandlers.
            context.MigrationManager.RegisterMigrationHandler(_vistartdhandler_r15);
            MigrationHandlers.Add(_vistartdhandler_r15);
            VistaCCD_R15MigrationHandler _vistaccdhandler_r15 = new VistaCCD_R15MigrationHandler("Melmedex.TurboSystem.TSBase.TSBaseAddin:VistaCCDHandler.15.0.0.0",
                                                "Migrate v14.5 CCD cells to v15.0");
            context.MigrationManager.RegisterMigrationHandler(_vistaccdhandler_r15);
            MigrationHandlers.Add(_vistaccdhandler_r15);

            // Need to add the Provider to TurboGeometry Container
            TurboGeometry_PostMigrationHandler turboGeomHandler = new TurboGeometry_PostMigrationHandler("Melmedex.TurboSystem.TSBase.TSBaseAddin:TurboGeometryHandler",
                                            "Add the necessary Providers to TurboGeometry Container");
            // TurboGeometry_PostMigrationHandler is a separate class from
            // TurboGeometryMigrationHandler, which was registered earlier with its own 21.2
            // targets.
            context.MigrationManager.RegisterMigrationHandler(turboGeomHandler);
            MigrationHandlers.Add(turboGeomHandler);


            // This is the 16.0 RTD cell step; the separate VistaRTDBladeDesign property handler
            // for 16.0 is registered above.
            VistaRTD_R16MigrationHandler _vistartdhandler_r16 = new VistaRTD_R16MigrationHandler("Melmedex.TurboSystem.TSBase.TSBaseAddin:VistaRTDHandler.16.0.0.0",
                                            "Migrate v15.0 RTD cells to v16.0");
            context.MigrationManager.RegisterMigrationHandler(_vistartdhandler_r16);
            MigrationHandlers.Add(_vistartdhandler_r16);

            // This is the last registration. The 17.0 Turbo Setup cell handler is registered and
            // kept in MigrationHandlers like the other addin-specific handlers.
            TurboSetup_R17MigrationHandler _turboSetuphandler_r17 = new TurboSetup_R17MigrationHandler("Melmedex.TurboSystem.TSBase.TSBaseAddin:TurboSetupHandler.17.0.0.0",
                                            "Migrate v16.0 Turbo Setup cells to v17.0");
            context.MigrationManager.RegisterMigrationHandler(_turboSetuphandler_r17);
            MigrationHandlers.Add(_turboSetuphandler_r17);
        }
    }


    /// <summary>
    /// A post-migration step that gives each VistaCCD container a VistaCCDBladeDesignProvider if it
    /// has none. It works only in Project scope, and its targets are fixed in the constructor.
    /// </summary>
    public class AddVistaCCDBladeDesignProviderMigrationHandler : MigrationHandlerBase, IPostMigrationStep
    {
        public AddVistaCCDBladeDesignProviderMigrationHandler(string name, string description)
            : base(name, description, PersistenceScope.Project)
        {
            // The constructor fixes the targets, so callers pass only a name and a description.
            TargetFrameworkVersion = new Version(14, 0, 135, 0);
            TargetPersistableModelVersion = new Version(14, 0, 0, 0);
        }
        /// <summary>
        /// Implemented explicitly, so the step can be called only through IPostMigrationStep. The
        /// scope and persistableAddin arguments are not read here.
        /// </summary>
        void IPostMigrationStep.Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            // Visits every "TS VistaCCD" container in the project, one at a time.
            foreach (var vistaCCDContRef in context.Project.GetContainersByType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD"))
            {
                // The write lock covers both the check and the creation, so the count and the new
                // provider refer to the same container state.
                using (context.CommandContext.ContainerWriteLock(vistaCCDContRef))
                {
                    var vistaCCDCont = context.Project.GetContainerObject(vistaCCDContRef, containerKey) as DataObjectContainer;
                    // Both branches of the conditional give "VistaCCDBladeDesignProvider", so this
                    // checks whether the container holds zero provider objects.
                    if (vistaCCDCont.GetDataObjectsByType("VistaCCDBladeDesign".Length > 0 ? "VistaCCDBladeDesignProvider" : "VistaCCDBladeDesignProvider").Count == 0)
                    {
                        // The new provider gets the container and the data reference of the first
                        // VistaCCDBladeDesign in that container. First() throws if the container
                        // holds no VistaCCDBladeDesign.
                        var vistaCCDBladeDesignProvider = new VistaCCDBladeDesignProvider((vistaCCDCont.GetDataObjectsByType("VistaCCDBladeDesign").First() as VistaToolsDataObject).GetDataReference(), vistaCCDCont);
                    }
                }
            }
        }
    }





    /// <summary>
    /// A post-migration step that replaces each raw ExternalFileMap reference on a TS Mesh
    /// container's TurboMeshProperties object. Each reference is replaced with a reference to a new
    /// ExternalFileDataObject that wraps the old one.
    /// </summary>
    public class ExternalFileMapMigrationHandler : MigrationHandlerBase, IPostMigrationStep
    {
        public ExternalFileMapMigrationHandler(string name, string description)
            : base(name, description, PersistenceScope.Project)
        {
            // Here the model target (12.1.1) is lower than the framework target's 13.0 release.
            TargetFrameworkVersion = new Version(13, 0, 93, 0);
            TargetPersistableModelVersion = new Version(12, 1, 1, 0);
        }
        /// <summary>
        /// The scope and persistableAddin arguments are not read. Each mesh container is handled on
        /// its own.
        /// </summary>
        void IPostMigrationStep.Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            // Takes a copy of the container list, so the enumeration does not run over the
            // project's live collection while new data objects are created inside the loop.
            foreach (var turboMeshRef in new List<DataContainerReference>(context.Project.GetContainersByType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh")))
            {
                var turboMeshCont = context.Project.GetContainerObject(turboMeshRef, containerKey) as DataObjectContainer;
                // Uses the renamed type TurboMeshProperties. First() throws if the container has
                // none, and the cast requires the object to be a CUESourceDataObject.
                CUESourceDataObject cueSource = (CUESourceDataObject)turboMeshCont.GetDataObjectsByType("TurboMeshProperties").First();
                // The keys are copied because the map's values are reassigned at the bottom of
                // this loop.
                foreach (var key in new List<String>(cueSource.ExternalFileMap.Keys))
                {
                    var dRef = cueSource.ExternalFileMap[key];
                    // The read lock is taken on the container that the mapped reference points to,
                    // which may differ from the mesh container.
                    using (context.CommandContext.ContainerReadLock(dRef.Container))
                    {
                        // This checks whether the entry already refers to an
                        // ExternalFileDataObject or an ExternalDirectoryDataObject.
                        if (context.CommandContext.Project.Implements<ExternalFileDataObject>(dRef) ||
                            context.CommandContext.Project.Implements<ExternalDirectoryDataObject>(dRef))
                        {
                            // break leaves the key loop for this mesh container, so none of its
                            // remaining keys are processed. The outer loop then moves on to the
                            // next mesh container.
                            break;
                        }
                    }

                    // Declared outside the lock so that the new object's reference can be stored
                    // after the write lock is released.
                    ExternalFileDataObject externalFile = null;
                    using (context.CommandContext.ContainerWriteLock(turboMeshCont.ContainerReference))
                    {
                        // The new object is created in the mesh container, named "External File",
                        // and wraps the old reference with DoNotArchive. The old reference is read
                        // from the map again here.
                        externalFile = new ExternalFileDataObject("External File", turboMeshCont, cueSource.ExternalFileMap[key], ExternalPathArchiveOption.DoNotArchive, false);
                    }
                    // The map entry now points at the wrapper. For a key whose old reference was
                    // X, the entry holds the new object's data reference and X sits inside the
                    // wrapper.
                    cueSource.ExternalFileMap[key] = externalFile.GetDataReference();
                }
            }
        }
    }












    /// <summary>
    /// A post-migration step for TS Mesh containers. It sets InletBlock and OutletBlock from the
    /// topology CCL and removes MESH STATISTICS from the stored mesh state.
    /// </summary>
    class OpeningBlockMigrationHandler : MigrationHandlerBase, IPostMigrationStep
    {
        public OpeningBlockMigrationHandler(string name, string description)
            : base(name, description, PersistenceScope.Project)
        {
            // With 14.5 targets, this runs on the topology and mesh state produced by the earlier
            // 12.1 and 13.0 steps.
            TargetFrameworkVersion = new Version(14, 5, 303, 0);    //303 build includes 305 PBO2 for ST2
            TargetPersistableModelVersion = new Version(14, 5, 0, 0);
        }
        /// <summary>
        /// Declared public rather than as an explicit interface method, so it can also be called
        /// directly. The scope and persistableAddin arguments are not used.
        /// </summary>
        public void Migrate(Melmedex.Core.Persistence.PersistenceContext context, Melmedex.Core.Persistence.PersistenceScope scope, Melmedex.Core.Addins.PersistableAddinBase persistableAddin, Melmedex.Core.DataModel.ProjectSystem.ContainerKey containerKey)
        {
            foreach (var turboMeshRef in new List<DataContainerReference>(context.Project.GetContainersByType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh")))
            {
                var turboMeshCont = context.Project.GetContainerObject(turboMeshRef, containerKey) as DataObjectContainer;
                // Casts the TurboMeshProperties object to TurboMesh; the cast throws if it is
                // another type, and First() throws if there is none.
                TurboMesh turboMesh = (TurboMesh)turboMeshCont.GetDataObjectsByType("TurboMeshProperties").First();
                string topology = "";
                string mesh_state = "";
                // Preference defaults are applied before the state strings are read and before the
                // block flags are overwritten below.
                turboMesh.InitPropertiesFromPreferences(context.CommandContext);
                // Both strings are copied under one read lock; all parsing afterwards works on
                // these local copies.
                using (context.CommandContext.ContainerReadLock(turboMeshRef))
                {
                    topology = turboMesh.TopologyState;
                    mesh_state = turboMesh.MeshState;
                }
                // An empty or null topology leaves InletBlock and OutletBlock as they are.
                if (!string.IsNullOrEmpty(topology))
                {
                    // Each flag stays false unless its path exists in the topology. For example, a
                    // topology with Inlet Domain set true and no Outlet Domain object gives
                    // InletBlock true and OutletBlock false.
                    bool inlet_blocked = false, outlet_blocked = false;
                    // A new CCLAPI instance is used for each container and each CCL string, so
                    // parsed data never carries over.
                    CCLAPI CCL = new CCLAPI();
                    try
                    {
                        CCL.LoadCCLData(topology);
                        if (CCL.HavePath(@"/MESH DATA/Inlet Domain"))

                            inlet_blocked = CCL.GetLogicalValue(@"/MESH DATA/Inlet Domain");

                        if (CCL.HavePath(@"/MESH DATA/Outlet Domain"))

                            outlet_blocked = CCL.GetLogicalValue(@"/MESH DATA/Outlet Domain");

                        // The write lock is taken only after parsing has succeeded, so a
                        // CCLAPIException never leaves a lock open or writes partial values.
                        using (context.CommandContext.ContainerWriteLock(turboMeshRef))
                        {
                            Dictionary<string, object> values = new Dictionary<string, object>();
                            values.Add("InletBlock", inlet_blocked);
                            values.Add("OutletBlock", outlet_blocked);
                            // Both flags are written in a single SetProperties call on the mesh
                            // object's data reference.
                            context.Project.SetProperties(turboMesh.GetDataReference(), values);
                        }
                    }
                    catch (CCLAPIException)
                    {
                    }
                }
                // The mesh state is handled independently, whether or not the topology step above
                // ran or failed.
                if (!string.IsNullOrEmpty(mesh_state))
                {
                    // delete MESH STATISTICS CCL obj if it is present in the mesh state
                    CCLAPI CCL = new CCLAPI();
                    try
                    {
                        CCL.LoadCCLData(mesh_state);
                        // MeshState is rewritten only when MESH STATISTICS is present. Otherwise
                        // the stored string is not touched.
                        if (CCL.HavePath(@"/MESH ANALYSIS/MESH STATISTICS"))
                        {
                            // The object is deleted from the parsed copy first, and GetExpandedCCL
                            // then produces the text that replaces the stored MeshState.
                            CCL.DeleteObj(@"/MESH ANALYSIS/MESH STATISTICS");
                            using (context.CommandContext.ContainerWriteLock(turboMeshRef))
                            {
                                // A CCLAPIException at any point before this write leaves
                                // MeshState unchanged, and the loop continues with the next
                                // container.
                                context.Project.SetProperty(turboMesh.GetDataReference(), "MeshState", CCL.GetExpandedCCL());
                            }
                        }
                    }
                    catch (CCLAPIException)
                    {
                    }
                }
            }
        }
    }
}
