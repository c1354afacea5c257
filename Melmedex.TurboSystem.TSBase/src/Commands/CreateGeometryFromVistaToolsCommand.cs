/*
 * Builds a new Geometry cell from a blade design cell by exporting a script from the source data
 * and replaying it in DesignModeler. Under a read lock on the source container, the first data
 * object that implements IVistaToolsExport writes Blade.js into the source system's TS addin
 * directory. A Geometry system is then created from its template, and the one new container is
 * found by comparing container lists from before and after. DesignModeler is driven through a
 * fixed, awaited series of commands that ends by running the script as a macro. The cell is then
 * updated, the script deleted, and the new container returned.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation;
using Melmedex.TurboSystem.TSBase;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Utilities;
using Melmedex.CFX.Foundation.Utils;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>
    /// <para>
    /// This command class creates a new BladeEditor model.
    /// An up-to-date Geometry cell appears on the project schematic containing the new model.
    /// </para>
    /// </summary> 
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD", "CreateGeometry")]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD", "CreateGeometry")]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCPD", "CreateGeometry")]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDDesign", "CreateGeometry")]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDAnalysis", "CreateGeometry")]
    [Command("CreateGeometryFromvistaTools", Namespace = "Turbo", Exposure = ExposureLevel.Public)]
    public partial class CreateGeometryFromVistaToolsCommand : ICommand
    {
        /// <summary>
        /// Container representing the BladeDesign cell.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Container representing the Geometry cell.
        /// </summary>
        [Parameter(Default = null, IsReturnValue = true)]
        public Output<DataContainerReference> geomContainer;

        /// <summary>
        /// Runs synchronously from start to finish: every invoked command is awaited before the
        /// next step, and any failure surfaces as an exception.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // Any platform string other than these two is rejected before any project state is
            // touched, and the error is tied to the source container.
            if (ApplicationConfiguration.DefaultConfiguration.Platform != "Win32" && ApplicationConfiguration.DefaultConfiguration.Platform != "Win64")
            {
                string error = Message.Format("This command is only available on Windows platforms.");
                UserReadableFailureException ex = new UserReadableFailureException(error);
                ex.SetDataContainerReference(this.Container);
                throw ex;
            }
            SourceDataObject DO = null;
            IVistaToolsExport vistaTool = null;
            
            char dirDelim = Path.DirectorySeparatorChar;
            string scriptpath = null;
            // The read lock covers both the scan of data objects and the script export, so the
            // source data is read in one consistent state.
            using (var Container_lock = context.ContainerReadLock(Container))
            {
                // The loop stops at the first match, and that same object serves both as the
                // exporter and as the SourceDataObject that supplies the system ID.
                foreach (var cont in context.Project.GetContainerObject(Container, TSBaseAddin.ContainerKey).GetAllDataObjects())
                {
                    if (cont is IVistaToolsExport)
                    {
                        vistaTool = cont as IVistaToolsExport;
                        DO = cont as SourceDataObject;
                        break;
                    }
                }
                DO.GetDataReference();
                // The path is the source system's TS addin directory, the platform separator, then
                // Blade.js. For a directory D on Windows this gives D\Blade.js.
                scriptpath = context.Project.FileManager.GetActiveAddinDirectoryPath(DO.GetSystemID(context), "TS") + dirDelim + "Blade.js";
                vistaTool.WriteJScript(context, scriptpath);

            }
            // This snapshot is taken before the template is instantiated, so the comparison below
            // can tell which container the template added.
            var oldcontainers = context.Project.GetContainers();
            string nodename = Melmedex.CFX.Foundation.Utils.FileNameUtils.CalculateFileNameFromDisplayName((IProtectedContext)context, this.Container);
            string vistaTFGuid = DO.GetSystemID(context);

            DataReference geomsplustemplate = FoundationAddin.GetSystemTemplateByName(context, "Geometry");
            // InvokeAndWait makes sure the new system exists before the container list is read
            // again.
            CreateSystemFromTemplateCommand.InvokeAndWait(context, geomsplustemplate, "Geometry");
            ReadOnlyCollection<DataContainerReference> newContainers = context.Project.GetContainers();
            System.Collections.Generic.List<DataContainerReference> extraContainers = new System.Collections.Generic.List<DataContainerReference>();
            // Any container that is absent from the earlier snapshot counts as created by the
            // template.
            foreach (DataContainerReference cont in newContainers)
            {
                if (!oldcontainers.Contains(cont))
                {
                    extraContainers.Add(cont);
                }
            }
            // Zero or several new containers leave no single cell to work on, so the command
            // aborts rather than guess.
            if (extraContainers.Count != 1)
            {
                throw new ApplicationException("Error creating geometry. Wrong number of cells created when creating geometry template");
            }
            DataContainerReference dummyContainer = extraContainers[0];
            if (dummyContainer.BaseName != "Geometry")
            {
                throw new ApplicationException("Error creating geometry. Unrecognised cell when creating geometry template");
            }
            // The first component of the new cell is kept so that it can be updated once the
            // script has run.
            DataReference dummycomponent = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(dummyContainer, false)[0];

            // One dictionary is reused for every call, so it is cleared before each one to keep
            // arguments from carrying into the next command.
            var args = new ArgumentDictionary();
            args.Clear();
            args.Add("GeometryContainer", dummyContainer);
            args.Add("startInBatchMode", true);
            args.Add("suppressUnitBox", true);
            
            // Batch mode with the unit box suppressed starts DesignModeler without prompting the
            // user.
            context.InvokeWithValidArgs("DesignModeler.Start", args).Wait();

            args.Clear();
            args.Add("GeometryContainer", dummyContainer);
            context.InvokeWithValidArgs("DesignModeler.Exit", args).Wait();

            args.Clear();
            args.Add("GeometryContainer", dummyContainer);
            args.Add("Interactive", false);
            // Editing with Interactive set to false reopens the geometry so the script can run
            // without a user interface.
            context.InvokeWithValidArgs("DesignModeler.EditGeometry", args).Wait();


            args.Clear();
            args.Add("GeometryContainer", dummyContainer);
            args.Add("ScriptFile", scriptpath);
            args.Add("useAsMacro", true);

            // useAsMacro runs Blade.js as a macro against the new geometry container.
            context.InvokeWithValidArgs("DesignModeler.RunScript", args).Wait();

            args.Clear();

            args.Add("GeometryContainer", dummyContainer);
            context.InvokeWithValidArgs("DesignModeler.Exit", args).Wait();
            // Updating the component after DesignModeler exits brings the new cell up to date.
            UpdateComponentCommand.InvokeAndWait(dummycomponent);
            // The script is deleted only once every earlier step has succeeded; an exception
            // before this line leaves the file on disk.
            File.Delete(scriptpath);

            using (var Container_lock = context.ContainerReadLock(Container))
            {
                // The new container becomes the command's return value through the output
                // parameter.
                geomContainer.Set(dummyContainer);
            }
        }
    }
}
