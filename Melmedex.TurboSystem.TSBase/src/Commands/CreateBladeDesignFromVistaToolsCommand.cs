/*
 * Builds a new BladeGen system from the blade design held in a Vista cell, returning the new
 * container's reference through the bgContainer output. Under a read lock, Execute finds the
 * source object that can export to BladeGen, maps its type string to a machine type, reads its
 * units and writes Blade.bgi into the addin directory. BladeBatch then runs with Blade.bgi and
 * Blade.bgd as arguments, and a BladeGen system is created from its template. The new container is
 * found by comparing container lists taken before and after creation; the .bgd is imported into it
 * and both files are deleted. Finally its geometry properties receive the machine type, units and
 * any tip clearance, and its component is updated.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.CFX.Foundation.Utils.AppData.VistaTF;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.Utilities;
using Melmedex.Core.DataModel;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>
    /// <para>
    /// This command class creates a new BladeGen model.
    /// An up-to-date BladeGen cell appears on the project schematic containing the new model.
    /// </para>
    /// </summary>
    /// <param name="Container">Container representing the BladeDesign cell.</param>
    /// <param name="bgContainer">Container representing the BladeGen cell.</param>
	[Command(
		Name="CreateBladeDesignFromVistaTools",
		Exposure=ExposureLevel.Enterprise,
        Namespace="Turbo"
	)]
	[DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD", "CreateBladeDesign")]
	[DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD", "CreateBladeDesign")]
	[DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDDesign", "CreateBladeDesign")]
	[DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDAnalysis", "CreateBladeDesign")]
	[DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCPD", "CreateBladeDesign")]
	public partial class CreateBladeDesignFromVistaToolsCommand : ICommand
	{

        /// <summary>
        /// Source cell container; it is only ever read, always under ContainerReadLock.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Return value, set only at the very end, so it stays unset if any earlier step throws.
        /// </summary>
        [Parameter(IsReturnValue=true,Default=null)]
        public Output<DataContainerReference> bgContainer;

        public void Execute(IFullContext context)
        {
            // Only the Win32 and Win64 platform strings pass; anything else fails before any lock
            // is taken or file is written, with the error tied to Container.
            if (ApplicationConfiguration.DefaultConfiguration.Platform != "Win32" && ApplicationConfiguration.DefaultConfiguration.Platform != "Win64")
            {
                UserReadableFailureException userReadableFailureException = new UserReadableFailureException(Message.Format("This command is only available on Windows platforms."));
                userReadableFailureException.SetDataContainerReference(this.Container);
                throw userReadableFailureException;
            }
            // These are assigned inside the first read lock but used after it is released, so they
            // are declared out here.
            SourceDataObject sourceDataObject = null;
            IVistaToolsExport iVistaToolsExport = null;
            char directorySeparatorChar = System.IO.Path.DirectorySeparatorChar;
            string activeAddinDirectoryPath = null;
            MachineType machineType;
            VistaCommonTypes.BMunitsType modelUnits;
            using (context.ContainerReadLock(this.Container))
            {
                // The first data object implementing IVistaToolsExport is taken and the loop
                // stops; the same object must also be a SourceDataObject, because its type string,
                // units and system ID are read below.
                foreach (DataObject dataObject in ((DataObjectContainer)context.Project.GetContainerObject(this.Container, TSBaseAddin.ContainerKey)).GetAllDataObjects())
                {
                    if (dataObject is IVistaToolsExport)
                    {
                        iVistaToolsExport = (dataObject as IVistaToolsExport);
                        sourceDataObject = (dataObject as SourceDataObject);
                        break;
                    }
                }
                // Three type strings map to specific machines; any other type string falls to
                // General_Turbomachine.
                switch (sourceDataObject.TypeString)
                {
                    case "VistaCCDBladeDesign":
                        machineType = MachineType.Centrifugal_Compressor;
                        break;
                    case "VistaRTDBladeDesign":
                        machineType = MachineType.Radial_Turbine;
                        break;
                    case "VistaCPDBladeDesign":
                        machineType = MachineType.Centrifugal_Pump;
                        break;
                    default:
                        machineType = MachineType.General_Turbomachine;
                        break;
                }
                modelUnits = (VistaCommonTypes.BMunitsType)context.Project.GetProperty(sourceDataObject.GetDataReference(), "BMunitsOption");
                // The .bgi written below and the .bgd imported later are both built from this
                // directory, and BGAppInfo receives the same path.
                activeAddinDirectoryPath = context.Project.FileManager.GetActiveAddinDirectoryPath(sourceDataObject.GetSystemID(context), "TS");
                // For a directory of C:\work this writes C:\work\Blade.bgi.
                iVistaToolsExport.WriteBGIFile(context, activeAddinDirectoryPath + directorySeparatorChar.ToString() + "Blade" + ".bgi");
            }
            BGAppInfo bgAppInfo = new BGAppInfo(activeAddinDirectoryPath, "BladeBatch");
            CUEAppArgList cuearglist = new CUEAppArgList();
            // The quotes keep each file name as a single argument.
            cuearglist.addArg("\"Blade.bgi\"");
            cuearglist.addArg("\"Blade.bgd\"");
            // Runs outside any lock; the message and Container are passed for reporting a failure.
            bgAppInfo.RunApp(cuearglist, "Error occurred while writing BladeGen file.", this.Container);
            // Snapshot taken before template creation so that the containers it adds can be told
            // apart afterwards.
            ReadOnlyCollection<DataContainerReference> containers = context.Project.GetContainers();
            DataReference systemTemplateByName = FoundationAddin.GetSystemTemplateByName(context, "BladeGen");
            CreateSystemFromTemplateCommand.InvokeAndWait(context, systemTemplateByName, "Blade");
            ReadOnlyCollection<DataContainerReference> containersAfterCreate = context.Project.GetContainers();
            List<DataContainerReference> newContainers = new List<DataContainerReference>();
            // Keeps each container absent from the earlier snapshot, in the order of the later
            // list.
            for (int index = 0; index < containersAfterCreate.Count; index++)
            {
                if (!containers.Contains(containersAfterCreate[index]))
                {
                    newContainers.Add(containersAfterCreate[index]);
                }
            }
            // Takes the first new container; template creation must therefore add at least one
            // container, and if it adds several, only the first is used.
            DataContainerReference dataContainerReference = newContainers[0];
            ImportBladeGenCaseCommand.InvokeAndWait(dataContainerReference, activeAddinDirectoryPath + directorySeparatorChar.ToString() + "Blade" + ".bgd");
            // Both temporary files are deleted only after the import succeeds; an exception from
            // the import skips these deletes.
            System.IO.File.Delete(activeAddinDirectoryPath + directorySeparatorChar.ToString() + "Blade" + ".bgd");
            System.IO.File.Delete(activeAddinDirectoryPath + directorySeparatorChar.ToString() + "Blade" + ".bgi");
            // Stays false unless the source container holds a VistaCCDBladeDesign, so other
            // machine types never get a tip clearance.
            bool hasTipClearance = false;
            using (context.ContainerReadLock(this.Container))
            {
                ReadOnlyCollection<DataReference> dataReferencesByType = context.Project.GetDataReferencesByType(this.Container, "VistaCCDBladeDesign");
                if (dataReferencesByType.Count > 0)
                {
                    DataReference dataReference = ListOperations.First<DataReference>(dataReferencesByType);
                    VistaCommonTypes.ImpellerType impellerType = (VistaCommonTypes.ImpellerType)context.Project.GetProperty(dataReference, "Impeller");
                    VistaCommonTypes.ClearanceType clearanceType = (VistaCommonTypes.ClearanceType)context.Project.GetProperty(dataReference, "ClearanceOption");
                    float ratio = (float)context.Project.GetProperty(dataReference, "ClearRatioUser");
                    Melmedex.Core.Units.Quantity quantity = (Melmedex.Core.Units.Quantity)context.Project.GetProperty(dataReference, "ClearUser");

                    // A shrouded impeller never counts as having tip clearance, whatever its
                    // clearance option says.
                    if (impellerType != VistaCommonTypes.ImpellerType.Shrouded)
                    {
                        // Clearance counts as present only for an unshrouded impeller with a positive
                        // relative ratio, or with a positive specified radius checked in
                        // millimetres; a zero value leaves the BladeGen default untouched.
                        if ((clearanceType == VistaCommonTypes.ClearanceType.RelativeLayer && ratio > 0.0f) || (clearanceType == VistaCommonTypes.ClearanceType.SpecifiedRadius && quantity.GetConvertedValue("mm") > 0))
                        {
                            hasTipClearance = true;
                        }
                    }
                }
            }
            DataReference geometryProperties = null;
            // Write lock on the new container, which is the one being changed; the first
            // TurboGeometryProperties object in it is used.
            using (context.ContainerWriteLock(dataContainerReference))
            {
                geometryProperties = context.Project.GetDataReferencesByType(dataContainerReference, "TurboGeometryProperties")[0];
                context.Project.SetProperty(geometryProperties, "MachineType", machineType);
                context.Project.SetProperty(geometryProperties, "ModelUnits", modelUnits);
                // Only the presence of clearance is carried over: the Vista ratio or radius value
                // itself is not copied, and both Vista options become a relative layer with a
                // single layer.
                if (hasTipClearance)
                {
                    context.Project.SetProperty(geometryProperties, "ShroudClearance", TurboGeometry.ClearanceType.RelativeLayer);
                    context.Project.SetProperty(geometryProperties, "LayerNumber", 1);
                }
            }
            // Updates the first component of the new container so that the BladeGen cell becomes
            // up to date.
            UpdateComponentCommand.InvokeAndWait(GetComponentsForContainerQuery.InvokeAndWait(dataContainerReference)[0]);
            using (context.ContainerReadLock(this.Container))
            {
                // Publishes the new container as the command's return value.
                this.bgContainer.Set(dataContainerReference);
            }
        }

    }

}
