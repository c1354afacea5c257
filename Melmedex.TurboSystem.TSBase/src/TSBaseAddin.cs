/*
 * TSBaseAddin is the add-in entry point: Load registers commands, queries, migration handlers,
 * translations, system templates filtered by shouldSystemTemplateBeRegistered, file types and
 * application descriptors. On Win32 and Win64 it then fails the load if the solver DLLs are
 * missing, loads preferences and subscribes to design point events. Those events make every
 * VistaToolsDataObject in the project save and quit. Containers are created as
 * CFXDataObjectContainer and re-keyed on load with the shared static ContainerKey, which the event
 * handler, migrator and remap observer also use. Unload undoes the observer, command and event
 * registrations made by Load.
 */
using System;

using System.IO;
using System.Reflection;
using System.Xml;

using Melmedex.Core.Commands;
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Utilities;

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Addins.Infrastructure.DesignPoints;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;


using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.App;
using Melmedex.CFX.Foundation.Data;
using static Melmedex.CFX.Foundation.FoundationAddin;

using Melmedex.TurboSystem.TSBase.App;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.TurboSystem.TSBase.Commands;
using Melmedex.TurboSystem.TSBase.Migration;
using Melmedex.Core.Preference.Commands;
using Melmedex.ProjectSchematic;

namespace Melmedex.TurboSystem.TSBase
{
  public class TSBaseAddin : PersistableAddinBase
  {
    /// <summary>
    /// One migrator instance serves both phases: Load registers its handlers and Migrate runs its
    /// post-step migration with this add-in and ContainerKey.
    /// </summary>
    Melmedex.TurboSystem.TSBase.Migration.AddinMigrator migrator = new AddinMigrator();
    /// <summary>
    /// Shared key for every container of this add-in. OnContainerLoad re-keys containers with it,
    /// and SaveAndQuitVistaTools must pass the same key to read them back.
    /// </summary>
    static internal ContainerKey ContainerKey = new ContainerKey();
    static public Version TSversion = ApplicationConfiguration.DefaultConfiguration.VersionInfo.FrameworkBuildVersion;// Retrieve framework version (TurboSystem's version)
    /// <summary>
    /// Created near the end of Load and unsubscribed in Unload, so it stays null if Load throws
    /// before that point.
    /// </summary>
    private DesignPointFileRemapObserver obs;

    /// <summary>
    /// Both paths stay null until Load runs, and Load sets both to the directory that holds this
    /// assembly.
    /// </summary>
    static String _sc90Path;
    static String _ccmPath;  
    
    internal const string AddinType = "Melmedex.TurboSystem.TSBase.TSBaseAddin";
    internal const string CommandNamespace = "Turbo";

    internal const string TurboGeometryImplementationType = "TurboGeometryProperties"; //defined in the .xml file (the same)
    internal const string TurboMeshImplementationType = "TurboMeshProperties";

    internal const string VistaRTDImplementationType = "VistaRTDBladeDesign";
    /// <summary>
    /// Each container type is AddinType plus a suffix, e.g.
    /// "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD".
    /// </summary>
    internal const string VistaRTDContainerType = AddinType + ":TS VistaRTD";// defined in TSAddinTemplates.xml (ContainerType) - modified

    internal const string VistaCCDImplementationType = "VistaCCDBladeDesign";
    internal const string VistaCCDContainerType = AddinType + ":TS VistaCCD";// defined in TSAddinTemplates.xml (ContainerType) - modified
    internal const string VistaCCDBladeDesignProviderType = "VistaCCDBladeDesignProvider";

    internal const string VistaCCMImplementationType = "VistaCCMBladeDesign";
    internal const string VistaCCMContainerType = AddinType + ":TS VistaCCM";// defined in TSAddinTemplates.xml (ContainerType) - modified

    internal const string VistaCPDImplementationType = "VistaCPDBladeDesign";
    internal const string VistaCPDContainerType = AddinType + ":TS VistaCPD";// defined in TSAddinTemplates.xml (ContainerType) - modified
    
    internal const string VistaAFDMeanlineImplementationType = "VistaAFDMeanline";
    internal const string VistaAFDDesignImplementationType = "VistaAFDDesign";
    internal const string VistaAFDAnalysisImplementationType = "VistaAFDAnalysis";

    internal const string VistaAFDMeanlineContainerType = AddinType + ":TS VistaAFDMeanline";// defined in TSAddinTemplates.xml (ContainerType) - modified
    internal const string VistaAFDDesignContainerType = AddinType + ":TS VistaAFDDesign";// defined in TSAddinTemplates.xml (ContainerType) - modified
    internal const string VistaAFDAnalysisContainerType = AddinType + ":TS VistaAFDAnalysis";// defined in TSAddinTemplates.xml (ContainerType) - modified

    internal const string VistaAFDMeanlineProviderType = "VistaAFDMeanlineProvider";
    internal const string VistaAFDDesignProviderType = "VistaAFDDesignProvider";
    internal const string TSDirectory = "TS";
 
    internal const string TurboSetupContainerType = AddinType + ":TS Setup";
    internal const string TurboSetupImplementationType = "TurboSetupProperties";
    internal const int TurboSetupMaxSpeedlines = 15;
    internal const int TurboSetupMaxFlowrates = 15;

    /// <summary>
    /// This type and TurboSetupContainerType are the only two that GetContainerPersistenceScope
    /// maps to PersistenceScope.File.
    /// </summary>
    internal const string PerformanceMapContainerType = AddinType + ":TS PerformanceMap";
    internal const string PerformanceMapImplementationType = "PerformanceMapProperties";

    internal static String Sc90Path
    {
      get { return _sc90Path; }
    }

    internal static String CCMPath
    {
        get { return _ccmPath; }
    }

    /// <summary>
    /// Captured once in Load. Reading BGAppInstalled before Load returns false.
    /// </summary>
    private Boolean _bgAppInstalled;

    internal Boolean BGAppInstalled
    {
        get { return _bgAppInstalled; }
    }

    /// <summary>
    /// The bitmask test passes whenever the Instance flag is set, even if the scope also has other
    /// flags. For any other scope nothing migrates.
    /// </summary>
    public override void Migrate(PersistenceContext context, PersistenceScope scope)
    {
      if ((scope & PersistenceScope.Instance) == PersistenceScope.Instance)
      {
        //AddinMigrator takes in context and addin and migrates (excluding metadata obviously) TurboSystem specific containers

        migrator.PostStepMigration(context, scope, this, ContainerKey);
      }
      
    }
    
    // Called when the TSBase TurboSystem Framework extension is loaded.  
    // Use this method to register the commands used by TurboSystem.  
    public override void Load(AddinLoadContext context)
    {
      // 1) Load Commands into commands system

      System.Console.WriteLine("Melmedex.TurboSystem.TSBase: Load Started");

      // Unload removes these registrations with UnregisterAllFromAssembly on the same assembly.
      context.CommandManager.RegisterAllFromExecutingAssembly();

      LoadTimeInitializer.RegisterCommandsAndQueries(context);
      LoadTimeInitializer.LoadTranslation();
      
      migrator.RegisterMigrationHandlers(context);
      
      // The import callback is registered only when the migration manager exists; otherwise
      // WBProjectItemImport is never called from here.
      if (Melmedex.WBDBMigrate.Addin.Manager != null)
        Melmedex.WBDBMigrate.Addin.Manager.RegisterCallback(WBProjectItemImport);

      TranslationFile.LoadTranslation(@"Addins/TurboSystem");

      // Must be read before template loading and file type setup, because
      // shouldSystemTemplateBeRegistered and the BladeGen import command both depend on it.
      _bgAppInstalled = Melmedex.CFX.Foundation.Utils.BGApp.Installed;

      #region Xml Processing

      #region Templates
      // registers all of the systems defined in the TSAddinTemplates.xml file
      TemplatesLoader.TemplatesProcessor.LoadAndRegisterTemplatesFromFileWithoutSchemaValidation(context,
                                                                                                Path.Combine(
                                                                                                  ApplicationConfiguration.
                                                                                                    DefaultConfiguration.
                                                                                                    GetModuleRoot(
                                                                                                      @"Addins/TurboSystem/Xml"),
                                                                                                  "TSAddinTemplates.xml"),
                                                                                                      new TemplatesLoader.
                                                                                                      SystemTemplateRegistrationPredicate
                                                                                                      (
                                                                                                        shouldSystemTemplateBeRegistered));
      #endregion

      #endregion

      // On Win32 or Win64 only, the foreach is the body of this unbraced if. It gives the
      // duplicate command to the first template named "TSGeometryTemplate" and then stops.
      if (ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" || ApplicationConfiguration.DefaultConfiguration.Platform == "Win64")
      foreach (ComponentTemplateRecord record in context.TemplateRepository.ComponentTemplates)
      {
        if (record.Name == "TSGeometryTemplate")
        {
          record.SetDuplicateContainerCommand(typeof(DuplicateTSBaseContainerCommand));
          break;
        }
      }

      // 1.6 Register my application descriptors (required for proxy generator to find it)
      AppManager.RegisterApplication("ANSYStg", new TGProxy.TGConstructor());
      // Each descriptor is registered under a fixed name with its constructor object, so the
      // application manager can find it by that name.
      AppManager.RegisterApplication("ANSYSbg", new BGProxy.BGConstructor());
      
      // 3) Create the necessary file repository types for the TurboSystem
      Melmedex.Core.FileManagement.FileTypeTemplateRecord bgfile = context.FileTypeRepository.AddFileTypeTemplate("BladeGen");
      bgfile.SetDescription(Message.Format("BladeGen File"));
      bgfile.SetExtensions(new string[] { "bgd" });
      bgfile.SetIcon("BladeGen");
      // The import command is attached only when BGAppInstalled is true, so on other installs
      // files with extension "bgd" can be recognised but not imported.
      if (_bgAppInstalled)
      {
        bgfile.SetImportFileCommand(typeof(ImportBladeGenFileToNewSystemCommand));
      }

      Melmedex.Core.FileManagement.FileTypeTemplateRecord tgfile = context.FileTypeRepository.AddFileTypeTemplate("TurboSystemInfo");
      tgfile.SetDescription(Message.Format("TurboGrid INF File"));
      tgfile.SetExtensions(new string[] { "inf" });
      tgfile.SetIcon("CFXTG");

      // CodeBase is a URI, so LocalPath turns it into a file system path before taking its parent
      // directory.
      Uri assemblyUri = new Uri(Assembly.GetExecutingAssembly().CodeBase);
      _sc90Path = Directory.GetParent(assemblyUri.LocalPath).FullName;
      if (ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" || ApplicationConfiguration.DefaultConfiguration.Platform == "Win64")
      {
        // A missing DLL throws here and aborts the rest of Load: no observer, no preferences and
        // no event subscriptions. Other platforms skip the check.
        if (!File.Exists(_sc90Path + Path.DirectorySeparatorChar + @"sc90c68.dll"))
          throw new UserReadableFailureException(Message.Format(@"TurboSystem: Can't find the VistaAFD throughflow solver."));
      }

      _ccmPath = Directory.GetParent(assemblyUri.LocalPath).FullName;
      if (ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" || ApplicationConfiguration.DefaultConfiguration.Platform == "Win64")
      {
          if (!File.Exists(_ccmPath + Path.DirectorySeparatorChar + @"CCM.dll"))
            throw new UserReadableFailureException(Message.Format(@"TurboSystem: Can't find the VistaCCM solver."));
      }

      // Built with the same AddinType and ContainerKey that identify this add-in's containers.
      obs = new DesignPointFileRemapObserver(AddinType, ContainerKey);

      // 4) Install Preferences
      try
      {
        // If preferences fail to load, the failure is logged and rethrown, so Load fails after
        // every earlier registration is already done.
        LoadPreferencesCommand.InvokeAndWait(context.CommandManager.RootContext, "TurboSystemPreferences");
      }
      catch (CommandFailedException)
      {
        System.Console.WriteLine("Melmedex.TurboSystem.TSBase: Preferences Failed to Load");
        throw;
      }


      // Unload removes these same two handlers, so it must follow a Load that reached this point.
      FrameworkEvents.Instance.DesignPointAboutToChange += FrameworkEventsDPAboutToChange;
      FrameworkEvents.Instance.AboutToUpdateDPs += FrameworkEventsAboutToUpdateDPs;

      System.Console.WriteLine("Melmedex.TurboSystem.TSBase: Load Finished");
    }

    /// <summary>
    /// Computed lazily once and cached. The field is set to false before the lookup, so if the
    /// lookup throws, later reads return false without retrying. An InvalidOperationException also
    /// yields false.
    /// </summary>
    private Boolean TGAppInstalled
    {
      get
      {
        if (!_tgAppInstalled.HasValue)
        {
          _tgAppInstalled = false;
          try
          {
            String tgPath = Environment.ExpandEnvironmentVariables(new TGAppInfoBase(".", "cfxtg").GetExecutablePath(Environment.OSVersion.Platform));
            _tgAppInstalled = File.Exists(tgPath);
          }
          catch (InvalidOperationException)
          {
            _tgAppInstalled = false;
          }
        }
        return _tgAppInstalled.Value;
      }
    }
    private Boolean? _tgAppInstalled;

    /// <summary>
    /// Same lazy, cache-once pattern as TGAppInstalled, but it checks the executable path built
    /// from CFXAppInfo.
    /// </summary>
    private Boolean CFXAppInstalled
    {
      get
      {
        if (!_cfxAppInstalled.HasValue)
        {
          _cfxAppInstalled = false;
          try
          {
            String cfxPath = Environment.ExpandEnvironmentVariables(new Melmedex.CFX.Foundation.Utils.CFXAppInfo(".", "cfx5pre").GetExecutablePath(Environment.OSVersion.Platform));
            _cfxAppInstalled = File.Exists(cfxPath);
          }
          catch (InvalidOperationException)
          {
            _cfxAppInstalled = false;
          }
        }
        return _cfxAppInstalled.Value;
      }
    }
    private Boolean? _cfxAppInstalled;

    /// <summary>
    /// Called once per system template while the templates file loads. Vista, TurboSetup and
    /// PerformanceMap templates need Win32 or Win64, and the others need the matching applications.
    /// For example, "TurboFlowBG" with CFXAppInstalled true but BGAppInstalled false returns false.
    /// An Id not listed here returns true, so new templates are registered by default.
    /// </summary>
    private Boolean shouldSystemTemplateBeRegistered(TemplatesLoader.SystemClass currentSystemTemplate)
    {
      if (currentSystemTemplate.Id == "BladeGen")
        return BGAppInstalled;

      if (currentSystemTemplate.Id == "TurboGrid")
        return TGAppInstalled;

      if (currentSystemTemplate.Id == "VistaRTD")
        return ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" ||
               ApplicationConfiguration.DefaultConfiguration.Platform == "Win64";

      if (currentSystemTemplate.Id == "VistaCCD")
          return ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" ||
                     ApplicationConfiguration.DefaultConfiguration.Platform == "Win64";

      if (currentSystemTemplate.Id == "VistaCCD (with CCM)")
        return ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" ||
               ApplicationConfiguration.DefaultConfiguration.Platform == "Win64";

      if (currentSystemTemplate.Id == "VistaCPD")
          return ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" ||
                 ApplicationConfiguration.DefaultConfiguration.Platform == "Win64";

      if (currentSystemTemplate.Id == "VistaAFD")
          return ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" ||
                 ApplicationConfiguration.DefaultConfiguration.Platform == "Win64";
      
      if (currentSystemTemplate.Id == "TurboSetup")
        return ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" ||
               ApplicationConfiguration.DefaultConfiguration.Platform == "Win64";

      if (currentSystemTemplate.Id == "PerformanceMap")
        return ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" ||
               ApplicationConfiguration.DefaultConfiguration.Platform == "Win64";

      if (currentSystemTemplate.Id == "TurboFlow")
        return CFXAppInstalled;

      if (currentSystemTemplate.Id == "TurboFlowBG")
        return BGAppInstalled && CFXAppInstalled;
        
      if (currentSystemTemplate.Id == "TurboFluidFlow")
        return CFXAppInstalled;

      return true;
    }
    /// <summary>
    /// Only a base design point change triggers save-and-quit. The event data value is unboxed
    /// directly to Boolean.
    /// </summary>
    void FrameworkEventsDPAboutToChange(object sender, FrameworkEventArgs e)
    {
      if((Boolean)e.EventInformation.GetData("ChangeBaseDesignPoint"))
      {
        SaveAndQuitVistaTools(e);
      }
    }

    /// <summary>
    /// Unlike the design point change handler, this one always saves and quits.
    /// </summary>
    void FrameworkEventsAboutToUpdateDPs(object sender, FrameworkEventArgs e)
    {
      SaveAndQuitVistaTools(e);
    }

    /// <summary>
    /// Does nothing when not running interactively. Otherwise it visits every project container
    /// under a read lock, and skips a container when its lookup with ContainerKey throws
    /// ArgumentException. It then calls SaveAndQuit on each VistaToolsDataObject the container
    /// holds.
    /// </summary>
    void SaveAndQuitVistaTools(FrameworkEventArgs e)
    {
      DataObjectContainer container = null;
      if (UI.UIManager.IsRunningInteractively)
      {
        foreach (DataContainerReference containerRef in e.Context.Project.GetContainers())
        {
          using (e.Context.ContainerReadLock(containerRef))
          {
            bool error = false;
            try
            {
              container = (DataObjectContainer)e.Context.Project.GetContainerObject(containerRef, TSBaseAddin.ContainerKey);
            }
            catch (ArgumentException)
            {
              error = true;
            }
            if (!error)
            {
              foreach (DataObject data in container.GetAllDataObjects())
              {
                if (data is VistaToolsDataObject)
                  ((VistaToolsDataObject)data).SaveAndQuit();
              }
            }            
          }
        }
      }
    }

    // Returns the version of the TSBase framework extension.
    public override Version Version
    {
      get { return TSversion; }
    }

    // Get TurboSystem's release string
    public static String Release
    {
      // Reads the externalID attribute of the manifest root in relinfo.xml, found four directories
      // above the assembly under commonfiles/globalsettings. Any exception, such as a missing file
      // or node, falls back to "Major.Minor" from TSversion, e.g. version 19.2.0 gives "19.2".
      get
      {
        try
        {
          // The relinfo.xml file is according to V14.
          String relInfoDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"/../../../../commonfiles/globalsettings";
          XmlDocument xd = new XmlDocument();
          xd.Load(Path.Combine(relInfoDir, "relinfo.xml"));

          return xd.SelectSingleNode("/manifest/@externalID").Value;
        }
        catch
        {
          return TSversion.Major + "." + TSversion.Minor;
        }
      }
    }


    /// <summary>
    /// Generic method for adding a file to a TS project.
    /// </summary>
    /// <param name="context">The context to protect commands with.  Required to be an IProtectedContext</param>
    /// <param name="p_filename">The file to add to the TS project.</param>
    /// <param name="p_filetype">The file type for the file being added.</param>
    public static void addFile(IProtectedContext context, String p_filename, String p_filetype)
    {
      // The file type name is first resolved to a data reference, then the file is registered with
      // that type and null as its second argument.
      DataReference filetypeRef = GetFileTypeQuery.InvokeAndWait(context, p_filetype);
      RegisterFileCommand.InvokeAndWait(context, p_filename, null, filetypeRef);
    }

    /// <summary>
    /// Files are matched by extension, and the comparison is case-sensitive, so ".BGD" is not
    /// matched. ".tst", ".bgd" and ".inf" are registered under the file types "TurboSystemState",
    /// "BladeGen" and "TurboSystemInfo" and marked migrated. ".bgi" is only marked migrated, and
    /// all other files are left unchanged. Project items whose applet is "TurboGrid" or "BladeGen"
    /// are then marked migrated.
    /// </summary>
    public static void WBProjectItemImport(Melmedex.WBDBMigrate.DataModel.WBDB wbdb, IProtectedContext commandContext)
    {

      foreach (Melmedex.WBDBMigrate.DataModel.WBFile file in wbdb.FileList)
      {
        string filePath = file.Path;
        string fileExt = Path.GetExtension(filePath);
        if (fileExt == ".tst")
        {
          addFile(commandContext, filePath, "TurboSystemState");
          file.MigrationInformation.IsMigrated = true;
        }
        else if (fileExt == ".bgd")
        {
          addFile(commandContext, filePath, "BladeGen");
          file.MigrationInformation.IsMigrated = true;
        }
        else if(fileExt==".inf")
        {
          addFile(commandContext, filePath, "TurboSystemInfo");
          file.MigrationInformation.IsMigrated = true;
        }
        else if(fileExt == ".bgi")
        {
          file.MigrationInformation.IsMigrated = true;
        }
      }

      foreach (Melmedex.WBDBMigrate.DataModel.WBProjectItem projItem in wbdb.ProjectItems)
      {
        if (projItem.AssociatedApplet == "TurboGrid" || projItem.AssociatedApplet == "BladeGen")
          projItem.MigrationInformation.IsMigrated = true;
      }
    }
    /// <summary>
    /// Reverses Load: first the remap observer, then the command registrations, then the two design
    /// point event handlers.
    /// </summary>
    public override void Unload(AddinUnloadContext context)
    {
      obs.Unsubscribe();
      // Unregister all commands that were registered by this add-in. 
      context.CommandManager.UnregisterAllFromAssembly(Assembly.GetExecutingAssembly());
      FrameworkEvents.Instance.DesignPointAboutToChange -= FrameworkEventsDPAboutToChange;
      FrameworkEvents.Instance.AboutToUpdateDPs -= FrameworkEventsAboutToUpdateDPs;
    }

    public override IDataContainer CreateContainer(String typeToCreate)
    {
      // The container is created from this add-in's assembly, with the requested type name passed
      // through unchanged.
      return new CFXDataObjectContainer(Assembly.GetAssembly(typeof(TSBaseAddin)), typeToCreate);
    }
    /// <summary>
    /// Exact string match, so only the setup and performance map container types get File scope;
    /// every other type, including unknown names, gets Instance.
    /// </summary>
    public override PersistenceScope GetContainerPersistenceScope(String container)
    {
      if (container == TurboSetupContainerType || container == PerformanceMapContainerType)
        return PersistenceScope.File;
      else
        return PersistenceScope.Instance;
    }
    public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context)
    {
      // Re-keying each loaded container lets later GetContainerObject calls with ContainerKey find
      // it.
      context.ReKeyContainer(reference, ContainerKey);
    }
    }
}
