/*
 * Builds a new throughflow system on the project schematic from an existing Vista blade design and
 * drives it through to results. Under a read lock it finds the design's export object, derives a
 * machine type and units, writes either a BladeGen input file or a geometry script into the
 * system's TS add-in directory, and collects the throughflow inputs. It then creates the system
 * from a template, checks that exactly four new cells with expected names appeared, and builds
 * geometry with the BladeBatch tool or DesignModeler. Finally it copies the inputs into the setup
 * cell and updates setup, solution and results in that order, reporting progress along the way.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation.Utils.AppData.VistaTF;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Messaging;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.Utilities;

namespace Melmedex.TurboSystem.TSBase.Commands
{
  /// <summary>
  /// <para>
  /// This command class creates a new throughflow system.
  /// The system, comprising Geometry, Setup, Solution and Results cells, is created on the project schematic and is updated performing the throughflow analysis automatically.
  /// </para>
  /// </summary>
  [Command("CreateThroughflowFromVistaTools", Namespace = "Turbo", Exposure = ExposureLevel.Public)]
  [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD", "CreateThroughflow")]
  [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCPD", "CreateThroughflow")]
  [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD", "CreateThroughflow")]
  public partial class CreateThroughflowFromVistaToolsCommand : ICommand
  {
    /// <summary>
    /// Container representing the BladeDesign cell.
    /// </summary>
    [Parameter]
    public DataContainerReference Container;

    /// <summary>
    /// Indicates whether to use a Bladegen cell or a BladeEditor(Geometry) cell
    /// </summary>
    [Parameter(IsOptional = true, Default = false)]
    public bool UseBladegen;

    /// <summary>
    /// Execute the command.
    /// </summary>
    public void Execute(IFullContext context)
    {
      // Only Win32 and Win64 platforms proceed; the failure carries the source container reference
      // so the message is tied to that cell.
      if (ApplicationConfiguration.DefaultConfiguration.Platform != "Win32" && ApplicationConfiguration.DefaultConfiguration.Platform != "Win64")
      {
        UserReadableFailureException uRFEx = new UserReadableFailureException(Melmedex.Core.Locale.Message.Format("This command is only available on Windows platforms."));
        uRFEx.SetDataContainerReference(Container);
        throw uRFEx;
      }

      SourceDataObject dataObject = null;
      IVistaToolsExport exportInterface = null;
      Char sep = Path.DirectorySeparatorChar;
      // fileDir and jsFile are set inside the read lock and reused after it to run the external
      // tools and to delete their temporary files.
      String fileDir = null, jsFile = null;

      Dictionary<String, object> args = new Dictionary<string, object>();
      MachineType machineType;
      VistaCommonTools.VistaCommonTypes.BMunitsType bmUnits;
      // Everything later steps need from the source design (machine type, units, paths, setup
      // arguments) is captured into locals while this read lock is held, so the source container
      // need not be locked again while other containers are created and updated.
      using (context.ContainerReadLock(Container))
      {
        // The first data object implementing IVistaToolsExport is used; exportInterface and
        // dataObject refer to that same object viewed through two types.
        foreach (DataObject obj in ((DataObjectContainer)context.Project.GetContainerObject(Container, TSBaseAddin.ContainerKey)).GetAllDataObjects())
        {
          if (obj is IVistaToolsExport)
          {
            exportInterface = obj as IVistaToolsExport;
            dataObject = obj as SourceDataObject;
            break;
          }
        }

        // Maps the design type string to a MachineType; any unrecognised type falls back to
        // VISTA_TOOLS. CCD designs also get an obsolescence warning, but the command still
        // continues. machineType is only consumed in the BladeGen branch.
        switch (dataObject.TypeString)
        {
          case "VistaCCDBladeDesign":
            CFX.Foundation.Utils.ErrorMessage.showMessage(MessageType.Warning, "VistaCCD", Melmedex.Core.Locale.Message.Format("The 'CreateThroughflow' command is now obsolete for Vista CCD blade designs.\n\nPlease adjust your scripts to use the 'CreateTF' command instead."));
            machineType = MachineType.VISTA_CCD;
            break;
          case "VistaRTDBladeDesign":
            machineType = MachineType.VISTA_RTD;
            break;
          case "VistaCPDBladeDesign":
            machineType = MachineType.VISTA_CPD;
            break;
          default:
            machineType = MachineType.VISTA_TOOLS;
            break;
        }

        // The stored property value is cast to the units enum; in the BladeGen branch it is
        // written to the ModelUnits property of the new geometry.
        bmUnits = (VistaCommonTools.VistaCommonTypes.BMunitsType)context.Project.GetProperty(dataObject.GetDataReference(), "BMunitsOption");
        // With a directory D, jsFile becomes D, the platform separator, then Blade.js; the
        // BladeGen files Blade.bgi and Blade.bgd are built the same way in D.
        fileDir = context.Project.FileManager.GetActiveAddinDirectoryPath(dataObject.GetSystemID(context), "TS");
        jsFile = fileDir + sep.ToString() + "Blade.js";
        
        // Only the file for the chosen geometry route is written: Blade.bgi for BladeGen, or
        // Blade.js for DesignModeler.
        if (UseBladegen)
        {
          exportInterface.WriteBGIFile(context, fileDir + sep.ToString() + "Blade.bgi");
        }
        else
        {
          exportInterface.WriteJScript(context, jsFile);
        }
        // This dictionary is applied later, as property values, to the VistaTFSetup object in the
        // new setup cell.
        args = exportInterface.TFInputData();
      }

      // The task is sized at 100; the amounts passed to UpdateTask below total 98.1.
      context.ProgressMonitor.BeginTask(Core.Locale.Message.Format("Creating throughflow system"), 100);
      context.ProgressMonitor.UpdateTask(0.1);
      context.ProgressMonitor.TaskStatus = Core.Locale.Message.Format("Busy");
      context.ProgressMonitor.TaskDetails = Core.Locale.Message.Format("Creating Throughflow system");

      // This snapshot is taken before the template runs, so the new cells are found as the
      // containers present afterwards but absent here.
      ReadOnlyCollection<DataContainerReference> preExistingContainers = context.Project.GetContainers();

      // The template name decides whether the system holds a Blade Design cell or a Geometry cell.
      if (UseBladegen)
      {
        DataReference template = FoundationAddin.GetSystemTemplateByName(context, "ThroughflowBG");
        CreateSystemFromTemplateCommand.InvokeAndWait(context, template, "ThroughflowBG");
      }
      else
      {
        DataReference template = FoundationAddin.GetSystemTemplateByName(context, "Throughflow");
        CreateSystemFromTemplateCommand.InvokeAndWait(context, template, "Throughflow");
      }

      // Ensure the right number of containers have been created.
      ReadOnlyCollection<DataContainerReference> currentContainers = context.Project.GetContainers();
      List<DataContainerReference> newContainers = new List<DataContainerReference>();
      foreach (DataContainerReference container in currentContainers)
      {
        if (!preExistingContainers.Contains(container))
        {
          newContainers.Add(container);
        }
      }

      // Any count other than four aborts before any cell is touched; for example, five new cells
      // fail here even if all four expected ones are among them.
      if (newContainers.Count != 4)
      {
        throw new ApplicationException("Error creating throughflow system. Wrong number of cells created when creating throughflow template");
      }

      // Now, test that the correct cells have bee created
      DataContainerReference geometryContainer = null;
      DataContainerReference bladeDesignContainer = null;
      DataContainerReference setupContainer = null;
      DataContainerReference solutionContainer = null;
      DataContainerReference resultsContainer = null;
      foreach (DataContainerReference container in newContainers)
      {
        // Cells are matched by BaseName. Geometry and Blade Design are both accepted whichever
        // route is chosen; only the one that route uses is required below. A repeated name
        // overwrites the earlier match, so a different expected cell then fails its null check.
        switch (container.BaseName)
        {
          case "Geometry":
            geometryContainer = container;
            break;
          case "Blade Design":
            bladeDesignContainer = container;
            break;
          case "Setup":
            setupContainer = container;
            break;
          case "Solution":
            solutionContainer = container;
            break;
          case "Results":
            resultsContainer = container;
            break;
          default:
            throw new ApplicationException("Error creating throughflow system. Unrecognised cell when creating throughflow template");
        }
      }

      if (!UseBladegen && geometryContainer == null)
      {
        throw new ApplicationException("Error creating throughflow system. No geometry cell found when creating throughflow template");
      }
      if (UseBladegen && bladeDesignContainer == null)
      {
        throw new ApplicationException("Error creating turbomachinery fluid flow system. No 'BladeGen' cell found when creating template");
      }
      if (setupContainer == null)
      {
        throw new ApplicationException("Error creating throughflow system. No setup cell found when creating throughflow template");
      }
      if (solutionContainer == null)
      {
        throw new ApplicationException("Error creating throughflow system. No solution cell found when creating throughflow template");
      }
      if (resultsContainer == null)
      {
        throw new ApplicationException("Error creating throughflow system. No results cell found when creating throughflow template");
      }

      // Now, we need a component for each cell, so we can update them
      DataReference geometryComponent = null, bgComponent = null;
      // The first component of each container is taken; only the geometry cell used by the chosen
      // route is queried.
      if (UseBladegen)
      {
        bgComponent = GetComponentsForContainerQuery.InvokeAndWait(bladeDesignContainer, false)[0];
      }
      else
      {
        geometryComponent = GetComponentsForContainerQuery.InvokeAndWait(geometryContainer, false)[0];
      }
      
      DataReference setupComponent = GetComponentsForContainerQuery.InvokeAndWait(setupContainer, false)[0];
      DataReference solutionComponent = GetComponentsForContainerQuery.InvokeAndWait(solutionContainer, false)[0];
      DataReference resultsComponent = GetComponentsForContainerQuery.InvokeAndWait(resultsContainer, false)[0];

      context.ProgressMonitor.UpdateTask(2);
      context.ProgressMonitor.TaskDetails = Core.Locale.Message.Format("Creating blade geometry");

      ArgumentDictionary cueArgDictionary = new ArgumentDictionary();
      if (UseBladegen)
      {
        // BladeBatch runs in fileDir with quoted Blade.bgi and Blade.bgd arguments; the given
        // message and source container are passed in for failure reporting.
        BGAppInfo bgApp = new BGAppInfo(fileDir, "BladeBatch");
        CUEAppArgList args1 = new CUEAppArgList();
        args1.addArg("\"Blade.bgi\"");
        args1.addArg("\"Blade.bgd\"");
        bgApp.RunApp(args1, "Error occurred while writing BladeGen file.", Container);
        // The generated Blade.bgd is imported into the Blade Design cell, then both intermediate
        // files are deleted.
        ImportBladeGenCaseCommand.InvokeAndWait(bladeDesignContainer, fileDir + sep.ToString() + "Blade.bgd");
        DeleteFileCommand.InvokeAndWait(null, fileDir + sep.ToString() + "Blade.bgd", true, false, false);
        DeleteFileCommand.InvokeAndWait(null, fileDir + sep.ToString() + "Blade.bgi", true, false, false);

        DataReference geometryProperties = null;
        // MachineType and ModelUnits from the source design are set under a write lock before the
        // BladeGen component is updated, so the update uses them.
        using (context.ContainerWriteLock(bladeDesignContainer))
        {
            geometryProperties = context.Project.GetDataReferencesByType(bladeDesignContainer, "TurboGeometryProperties")[0];
            context.Project.SetProperty(geometryProperties, "MachineType", machineType);
            context.Project.SetProperty(geometryProperties, "ModelUnits", bmUnits);
        }

        UpdateComponentCommand.InvokeAndWait(bgComponent);
      }
      else
      {
        // The DesignModeler calls run strictly in sequence, each awaited: start in batch mode with
        // the unit box suppressed, exit, edit the geometry non-interactively, run Blade.js as a
        // macro, then exit again.
        cueArgDictionary.Clear();
        cueArgDictionary.Add("GeometryContainer", geometryContainer);
        cueArgDictionary.Add("startInBatchMode", true);
        cueArgDictionary.Add("suppressUnitBox", true);
        context.InvokeWithValidArgs("DesignModeler.Start", cueArgDictionary).Wait();
        cueArgDictionary.Clear();
        cueArgDictionary.Add("GeometryContainer", geometryContainer);
        context.InvokeWithValidArgs("DesignModeler.Exit", cueArgDictionary).Wait();
        cueArgDictionary.Clear();
        cueArgDictionary.Add("GeometryContainer", geometryContainer);
        cueArgDictionary.Add("Interactive", false);
        context.InvokeWithValidArgs("DesignModeler.EditGeometry", cueArgDictionary).Wait();

        cueArgDictionary.Clear();
        cueArgDictionary.Add("GeometryContainer", geometryContainer);
        cueArgDictionary.Add("ScriptFile", jsFile);
        cueArgDictionary.Add("useAsMacro", true);
        context.InvokeWithValidArgs("DesignModeler.RunScript", cueArgDictionary).Wait();
        cueArgDictionary.Clear();
        cueArgDictionary.Add("GeometryContainer", geometryContainer);
        context.InvokeWithValidArgs("DesignModeler.Exit", cueArgDictionary).Wait();
        // The geometry component is updated once DesignModeler has exited, then the generated
        // script is deleted from fileDir.
        UpdateComponentCommand.InvokeAndWait(geometryComponent);
        File.Delete(jsFile);
      }

      context.ProgressMonitor.UpdateTask(63);
      context.ProgressMonitor.TaskDetails = Core.Locale.Message.Format("Applying the throughflow operating conditions");

      DataReference setupDataRef = null;
      // The setup object is found under a read lock; its properties are then set in a separate
      // write lock.
      using (context.ContainerReadLock(setupContainer))
      {
          setupDataRef = context.Project.GetDataReferencesByType(setupContainer, "VistaTFSetup")[0];
      }

      using (context.ContainerWriteLock(setupContainer))
      {
          context.Project.SetProperties(setupDataRef, args);
      }

      // Setup, solution and results are updated one after another, each call waiting for
      // completion, so each downstream cell runs after the cell that feeds it.
      UpdateComponentCommand.InvokeAndWait(setupComponent);

      context.ProgressMonitor.UpdateTask(26);
      context.ProgressMonitor.TaskDetails = Core.Locale.Message.Format("Solving the throughflow calculation");
      UpdateComponentCommand.InvokeAndWait(solutionComponent);
      context.ProgressMonitor.UpdateTask(7);
      context.ProgressMonitor.TaskDetails = Core.Locale.Message.Format("Updating the results");
      UpdateComponentCommand.InvokeAndWait(resultsComponent);

      context.ProgressMonitor.TaskStatus = Core.Locale.Message.Format("Ready");
      context.ProgressMonitor.EndTask();
    }
  }
}
