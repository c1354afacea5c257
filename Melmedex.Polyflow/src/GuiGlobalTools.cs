/*
 * Declares the context-menu operations for Polyflow setup and solution containers. Each class
 * pairs Invoke, which runs the chosen action, with GuiItemCallBack, which decides whether the menu
 * item is shown. Each callback first hides the item, then walks a chain of guards over the
 * selected container, its attached objects, their running state, upstream source references or
 * files on disk. Only a callback that passes every guard makes the item visible. Invoke looks up
 * the selected container again and keeps no state from the callback; it then starts a tool
 * asynchronously, or shows a modal dialog and writes the user's choice synchronously.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Menu item that opens the listing viewer on the optimization listing,
    /// Outputs/optimization.lst, under the working directory of the selected solution container.
    /// The callback shows the item only when that file already exists on disk.
    /// </summary>
    [GuiOperation("Listing Viewer (optimization)...", ImageName = "Polyflow", AllowNestedOperations = true, IsNestableOperation = true)]
    [ContextMenuEntry(Priority = 2.0f, IsDefault = false)]
    [Visibility(AttributeOptions.InStandard | AttributeOptions.InXBeam | AttributeOptions.InAqwa | AttributeOptions.InOptiSlang)]
    public class OpenListingViewerGuiForOptimization : IGuiOperation, IGuiOperationContainer
    {
        #region Methods
        /// <summary>
        /// Builds the listing path the same way the callback does, but does not check that the file
        /// exists. That check happens only in GuiItemCallBack, so calling Invoke directly skips it.
        /// </summary>
        public void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            // The selection lookup is filtered by the fully qualified entity type string. A null
            // result means the selection is not a solution container, and the operation ends
            // without any message.
            DataContainerReference polyflowDataContainerRef = context.View.GetSelectedContainerByEntityType(context.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (polyflowDataContainerRef == null) return;

            // The direct cast throws InvalidCastException if the helper returns an object of
            // another type. Only a null return is handled, by returning early.
            PolyflowRc polyflowRcObj = (PolyflowRc)Utilities.GetPolyflowRcObject(polyflowDataContainerRef, CurrentContext.AsQueryContext);
            if (polyflowRcObj == null) return;
            //------------------------------------------------
            string workingDir = polyflowRcObj.GetWorkingDirectory(CurrentContext.AsQueryContext);
            // Example: a working directory of C:\run gives C:\run\Outputs, and the listing path
            // becomes C:\run\Outputs\optimization.lst.
            string output_folder = Path.Combine(workingDir, "Outputs");
            string projectFilePath = Path.Combine(output_folder, "optimization.lst");
            //------------------------------------------------
            Console.WriteLine("Starting listing viewer ..");
            // InvokeAsync queues the viewer start and returns at once. Invoke therefore finishes
            // before the viewer has opened the file.
            StartListingViewer.InvokeAsync(context.CommandContext, polyflowDataContainerRef, projectFilePath);
        }

        /// <summary>
        /// Decides visibility by hiding the item first and then testing, in order: a solution
        /// container is selected, its Rc object exists, its solution object exists, the working
        /// directory is non-empty and exists, the Outputs folder exists, and the listing file
        /// exists. The first failing test returns with the item still hidden.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // Hiding the item up front means every early return below leaves it hidden. Only the
            // last line of the method can show it.
            guiInformation.Visible = false;
            DataContainerReference polyflowDataContainerRef = guiInformation.View.GetSelectedContainerByEntityType(guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (polyflowDataContainerRef == null) return;
            //------------------------------------------------
            PolyflowRc polyRc_Obj = (PolyflowRc)Utilities.GetPolyflowRcObject(polyflowDataContainerRef, CurrentContext.AsQueryContext);
            if (polyRc_Obj == null) return;
            //------------------------------------------------
            PolyflowSolution polyflowResObj = (PolyflowSolution)Utilities.GetPolyflowResObject(polyflowDataContainerRef, CurrentContext.AsQueryContext);
            if (polyflowResObj == null) return;
            //------------------------------------------------
            string workingDirectory = polyRc_Obj.GetWorkingDirectory(CurrentContext.AsQueryContext);
            // An empty or null working directory ends the checks here, before Directory.Exists or
            // Path.Combine sees it.
            if (string.IsNullOrEmpty(workingDirectory)) return;
            //------------------------------------------------
            if (!Directory.Exists(workingDirectory)) return;
            //------------------------------------------------
            string output_folder = Path.Combine(workingDirectory, "Outputs");
            // Directory.Exists returns false both for a missing folder and for a path the process
            // cannot access. Either case hides the item.
            if (!Directory.Exists(output_folder)) return;
            //------------------------------------------------
            bool foundListing = false;
            string listing_filename = Path.Combine(output_folder, "optimization.lst");
            if (!string.IsNullOrEmpty(listing_filename))
            {
                // File.Exists returns false when a directory, rather than a file, has this name.
                // It also returns false when the caller lacks permission, so those cases hide the
                // item as well.
                if (File.Exists(listing_filename))
                {
                    foundListing = true;
                }

            }
            if (!foundListing)
            {
                // The missing-file case writes only to the console. The user sees no dialog, only
                // the absent menu item.
                Console.WriteLine("Listing file for optimization not found.");
                return;
            }
            //------------------------------------------------
            guiInformation.Visible = true;
        }
        #endregion Methods
    }

    /// <summary>
    /// Menu item that starts the curve tool on a selected solution container. It is hidden while a
    /// Polycurve run reported by the solution object is in progress.
    /// </summary>
    [GuiOperation("Polycurve", ImageName = "Polyflow")]
    [ContextMenuEntry(Priority = 4.2f, IsDefault = false)]
    [Visibility(AttributeOptions.InStandard | AttributeOptions.InXBeam | AttributeOptions.InAqwa | AttributeOptions.InOptiSlang)]
    public class OpenPolycurveGui : IGuiOperation, IGuiOperationContainer
    {
        #region Methods
        /// <summary>
        /// Only checks that a solution container is selected. The Rc, solution and running checks
        /// made by the callback are not repeated here.
        /// </summary>
        public void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            DataContainerReference polyflowDataContainerRef = context.View.GetSelectedContainerByEntityType(context.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (polyflowDataContainerRef == null) return;
            //------------------------------------------------
            StartCurveTool.InvokeAsync(context.CommandContext, polyflowDataContainerRef);
        }

        /// <summary>
        /// The item is visible only when the selected solution container has both an Rc object and
        /// a solution object, and isPolycurveRunning reports false.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            guiInformation.Visible = false;
            DataContainerReference polyflowDataContainerRef = guiInformation.View.GetSelectedContainerByEntityType(guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (polyflowDataContainerRef == null) return;
            //------------------------------------------------
            PolyflowRc polyRc_Obj = (PolyflowRc)Utilities.GetPolyflowRcObject(polyflowDataContainerRef, guiInformation.QueryContext);
            if (polyRc_Obj == null) return;
            //------------------------------------------------
            PolyflowSolution polyflowResObj = (PolyflowSolution)Utilities.GetPolyflowResObject(polyflowDataContainerRef, CurrentContext.AsQueryContext);
            if (polyflowResObj == null) return;
            //------------------------------------------------
            if (polyflowResObj.isPolycurveRunning()) return;
            //------------------------------------------------
            guiInformation.Visible = true;
        }
        #endregion Methods
    }

    /// <summary>
    /// Menu item that starts the fuse tool on a selected setup container rather than a solution
    /// container. The callback hides it once the mesh has any of several upstream source kinds,
    /// when the system name contains PFL-EX, or while a fuse setup is running.
    /// </summary>
    [GuiOperation("Polyfuse", ImageName = "Polyflow")]
    [ContextMenuEntry(Priority = 2f, IsDefault = false)]
    [Visibility(AttributeOptions.InStandard | AttributeOptions.InXBeam | AttributeOptions.InAqwa | AttributeOptions.InOptiSlang)]
    public class OpenPolyfuseGui : IGuiOperation, IGuiOperationContainer
    {
        #region Methods

        public void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            // Unlike the solution-based items, this lookup filters on the PolyflowSetup entity
            // type. Selecting a solution container therefore returns null here.
            DataContainerReference polyflowDataContainerRef = context.View.GetSelectedContainerByEntityType(context.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
            //------------------------------------------------
            if (polyflowDataContainerRef == null) return;
            //------------------------------------------------
            StartFuseTool.InvokeAsync(context.CommandContext, polyflowDataContainerRef);
        }

        /// <summary>
        /// The item is hidden unless the setup container has a mesh object and a PolydataRc object.
        /// The mesh must also reference none of the listed source kinds, the system name must not
        /// contain PFL-EX, and any existing fuse setup must be idle.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            guiInformation.Visible = false;
            DataContainerReference polyflowDataContainerRef = guiInformation.View.GetSelectedContainerByEntityType(guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
            //------------------------------------------------
            if (polyflowDataContainerRef == null) return;
            //------------------------------------------------
            PolyflowMesh polyflowMeshObj = (PolyflowMesh)Utilities.GetMyObject(polyflowDataContainerRef, "PolyflowMesh", CurrentContext.AsQueryContext, Addin.polyflowDatContainerKey);
            if (polyflowMeshObj == null) return;
            //------------------------------------------------
            PolydataRc polydataRcObj = (PolydataRc)Utilities.GetPolydataRcObject(polyflowDataContainerRef, CurrentContext.AsQueryContext);
            if (polydataRcObj == null) return;
            //------------------------------------------------
            if (polyflowMeshObj.existSourceReferences("SimulationGeneratedMesh", CurrentContext.AsCommandContext)) return;
            // The single | evaluates both existSourceReferences calls. The outcome equals a
            // logical OR: a transfer-mesh source, a solution source, or both hide the item.
            if (polyflowMeshObj.existSourceReferences("PolyflowTransferMesh", CurrentContext.AsCommandContext) | polyflowMeshObj.existSourceReferences("PolyflowSolution", CurrentContext.AsCommandContext)) return;
            //------------------------------------------------
            // This version doesn't support already run cases. Thus we need to disable the GUI operation.
            //
            if (polyflowMeshObj.existSourceReferences("FluentTGridMesh", CurrentContext.AsCommandContext)) return;
            // The system name is looked up with the callback's query context. string.Contains is
            // ordinal and case-sensitive, so only the exact substring PFL-EX hides the item.
            string systemType = Addin.GetSystemName(guiInformation.QueryContext, polyflowDataContainerRef);
            if (systemType.Contains("PFL-EX")) return;
            //------------------------------------------------
            PolyfuseSetup polyfuseObj = (PolyfuseSetup)Utilities.GetMyObject(polyflowDataContainerRef, "PolyfuseSetup", CurrentContext.AsQueryContext, Addin.polyflowDatContainerKey);
            if (polyfuseObj != null)
            {
                if (polyfuseObj.isRunning()) return;
            }
            //------------------------------------------------
            guiInformation.Visible = true;
        }
        #endregion Methods
    }

    /// <summary>
    /// Menu item that starts the materials tool on a selected setup container. It needs a
    /// PolydataRc object and is hidden while an existing materials setup is running.
    /// </summary>
    [GuiOperation("Polymat", ImageName = "Polyflow")]
    [ContextMenuEntry(Priority = 2f, IsDefault = false)]
    [Visibility(AttributeOptions.InStandard | AttributeOptions.InXBeam | AttributeOptions.InAqwa | AttributeOptions.InOptiSlang)]
    public class OpenPolymatGui : IGuiOperation, IGuiOperationContainer
    {
        #region Methods
        /// <summary>
        /// Starts the tool after a null check on the selection only. The PolydataRc requirement is
        /// enforced in the callback alone.
        /// </summary>
        public void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            DataContainerReference polyflowDataContainerRef = context.View.GetSelectedContainerByEntityType(context.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
            if (polyflowDataContainerRef == null) return;
            //------------------------------------------------
            StartMaterialsTool.InvokeAsync(context.CommandContext, polyflowDataContainerRef);
        }

        /// <summary>
        /// The item is visible when the setup container has a PolydataRc object and either no
        /// materials setup object or one that is not running.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            guiInformation.Visible = false;
            DataContainerReference polyflowDataContainerRef = guiInformation.View.GetSelectedContainerByEntityType(guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
            if (polyflowDataContainerRef == null) return;
            //------------------------------------------------
            PolydataRc polydataRcObj = (PolydataRc)Utilities.GetPolydataRcObject(polyflowDataContainerRef, CurrentContext.AsQueryContext);
            if (polydataRcObj == null) return;
            //------------------------------------------------
            PolymatSetup polymatObj = (PolymatSetup)Utilities.GetPolymatSetupObject(polyflowDataContainerRef, CurrentContext.AsQueryContext);
            if (polymatObj != null)
            {
                if (polymatObj.isRunning()) return;
            }
            //------------------------------------------------
            guiInformation.Visible = true;
        }
        #endregion Methods
    }

    /// <summary>
    /// Menu item that starts the statistics tool on a selected solution container. It is hidden for
    /// systems whose name contains PFL-BM and while a Polystat run is in progress.
    /// </summary>
    [GuiOperation("Polystat", ImageName = "Polyflow")]
    [ContextMenuEntry(Priority = 4.3f, IsDefault = false)]
    [Visibility(AttributeOptions.InStandard | AttributeOptions.InXBeam | AttributeOptions.InAqwa | AttributeOptions.InOptiSlang)]
    public class OpenPolystatGui : IGuiOperation, IGuiOperationContainer
    {
        #region Methods
        /// <summary>
        /// Invoke checks only the selection. The system-name and running checks live in the
        /// callback.
        /// </summary>
        public void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            DataContainerReference polyflowDataContainerRef = context.View.GetSelectedContainerByEntityType(context.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (polyflowDataContainerRef == null) return;
            //------------------------------------------------
            StartStatisticsTool.InvokeAsync(context.CommandContext, polyflowDataContainerRef);
        }

        /// <summary>
        /// Requires an Rc object and a solution object. The item is then shown unless the system
        /// name contains PFL-BM or isPolystatRunning is true.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            guiInformation.Visible = false;
            DataContainerReference polyflowDataContainerRef = guiInformation.View.GetSelectedContainerByEntityType(guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (polyflowDataContainerRef == null) return;
            //------------------------------------------------
            PolyflowRc polyRc_Obj = (PolyflowRc)Utilities.GetPolyflowRcObject(polyflowDataContainerRef, guiInformation.QueryContext);
            if (polyRc_Obj == null) return;
            //------------------------------------------------
            PolyflowSolution polyflowResObj = (PolyflowSolution)Utilities.GetPolyflowResObject(polyflowDataContainerRef, CurrentContext.AsQueryContext);
            if (polyflowResObj == null) return;
            //------------------------------------------------
            if (Addin.GetSystemName(guiInformation.QueryContext, polyflowDataContainerRef).Contains("PFL-BM")) return;
            //------------------------------------------------
            if (polyflowResObj.isPolystatRunning()) return;
            //------------------------------------------------
            guiInformation.Visible = true;
        }
        #endregion Methods
    }

    /// <summary>
    /// Preferences submenu entry for setup containers. It launches the same StartPreferences
    /// command as OpenPrefsPolyflowGui, but with a setup container reference instead of a solution
    /// container reference.
    /// </summary>
    [GuiOperation("Polydata", ImageName = "Polyflow")]
    [ContextMenuEntry(MenuLocationString = "Preferences...", Priority = 5f, IsDefault = false)]
    [Visibility(AttributeOptions.InStandard | AttributeOptions.InXBeam | AttributeOptions.InAqwa | AttributeOptions.InOptiSlang)]
    public class OpenPrefsPolydataGui : IGuiOperation, IGuiOperationContainer
    {
        #region Methods
        /// <summary>
        /// The container reference passed to StartPreferences is what distinguishes this entry from
        /// the solution-side Polyflow preferences entry.
        /// </summary>
        public void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            DataContainerReference polyflowDataContainerRef = context.View.GetSelectedContainerByEntityType(context.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
            //------------------------------------------------
            if (polyflowDataContainerRef == null) return;
            //------------------------------------------------
            StartPreferences.InvokeAsync(context.CommandContext, polyflowDataContainerRef);
        }

        /// <summary>
        /// Both the setup object and the PolydataRc object must exist and report not running.
        /// Either one running hides the entry.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            guiInformation.Visible = false;
            DataContainerReference polyflowDataContainerRef = guiInformation.View.GetSelectedContainerByEntityType(guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
            if (polyflowDataContainerRef == null) return;
            //------------------------------------------------
            PolyflowSetup polyflowSetupObj = (PolyflowSetup)Utilities.GetPolyflowDatObject(polyflowDataContainerRef, CurrentContext.AsQueryContext);
            if (polyflowSetupObj == null) return;
            // This running check comes before the PolydataRc lookup, so a running setup hides the
            // item without that second lookup.
            if (polyflowSetupObj.isRunning()) return;
            //------------------------------------------------
            PolydataRc polydataRcObj = (PolydataRc)Utilities.GetPolydataRcObject(polyflowDataContainerRef, CurrentContext.AsQueryContext);
            if (polydataRcObj == null) return;
            if (polydataRcObj.isRunning()) return;
            //------------------------------------------------
            guiInformation.Visible = true;
        }
        #endregion Methods
    }

    /// <summary>
    /// Preferences submenu entry that lets the user choose which upstream mesh a setup container
    /// uses and how it restarts. The choice is made in a modal dialog and stored through
    /// SetMeshPreferences.
    /// </summary>
    [GuiOperation("mesh transfer", ImageName = "Polyflow")]
    [ContextMenuEntry(MenuLocationString = "Preferences...", Priority = 5.1f, IsDefault = false)]
    [Visibility(AttributeOptions.InStandard | AttributeOptions.InXBeam | AttributeOptions.InAqwa | AttributeOptions.InOptiSlang)]
    public class OpenMeshSelectorGui : IGuiOperation, IGuiOperationContainer
    {
        #region Methods
        /// <summary>
        /// Collects the upstream mesh keys, the previously used key and the current restart mode,
        /// and rejects an empty choice list. It then shows the dialog and, on OK, writes the
        /// selected mode and key before returning.
        /// </summary>
        public void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            DataContainerReference polyflowDataContainerRef = context.View.GetSelectedContainerByEntityType(context.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
            //------------------------------------------------
            if (polyflowDataContainerRef == null) return;
            //--------------------------------
            PolyflowMesh polyflowMeshObj = (PolyflowMesh)Utilities.GetPolyflowMshObject(polyflowDataContainerRef, context.CommandContext);
            if (polyflowMeshObj == null) return;
            //--------------------------------
            // From this point, the current restart mode does play a role.
            List<string> inputMeshFileKeyChoices;
            // The upstream list is filled through an out parameter using the add-in's shared
            // context, not the operation's context.
            polyflowMeshObj.GetUpstreamMeshList(Addin.Context, out inputMeshFileKeyChoices);
            // An empty or null previous key is replaced by the "<undefined>" sentinel. The dialog
            // then always receives a non-empty preselection, spelled the same as the sentinel an
            // upstream list can contain.
            string oldInputMeshFileKey = polyflowMeshObj.OldMeshFileKey;
            if (string.IsNullOrEmpty(oldInputMeshFileKey))
                    oldInputMeshFileKey = "<undefined>";
            //
            PolyflowMesh.MeshRestartModeEnum currentRestartMode = polyflowMeshObj.MeshRestartMode;
            //
            //--------------------------------
            // We need to check if there's anything to be selected.
            // Either upstream sources does not provide meshes or, if they do, the provided list is empty (= <undefined>).
            if (inputMeshFileKeyChoices.Count == 0) throw new ApplicationBusyException(Message.Format("No mesh provided by upstream source! Please, check connections and/or upstream sources"));
            // Example: a list holding only "<undefined>" throws here, while ["<undefined>",
            // "meshA"] passes. Both throws leave Invoke with an ApplicationBusyException carrying
            // the formatted message, and nothing is written.
            if (inputMeshFileKeyChoices.Count == 1 && inputMeshFileKeyChoices[0] == "<undefined>") throw new ApplicationBusyException(Message.Format("No mesh provided by upstream source! Please, check connections and/or upstream sources"));
            //--------------------------------
            // Preparation for user selection: either select <undefined> or input list.
            MeshSetupBox userSetup = new MeshSetupBox(inputMeshFileKeyChoices, oldInputMeshFileKey, currentRestartMode);
            // ShowDialog is modal with the workspace frame window as owner. Execution waits here
            // until the user closes the box.
            userSetup.ShowDialog(context.Workspace.FrameWindow.Window);
            //
            //--------------------------------
            // Write new mesh restart mode (and input file key) to mesh setup
            if (userSetup.DialogResult == Melmedex.UI.Toolkit.DialogResult.OK)
            {
                // InvokeAndWait runs the command synchronously, unlike the InvokeAsync launches
                // elsewhere in this file. The new preferences are therefore stored before Invoke
                // returns.
                SetMeshPreferences.InvokeAndWait(context.CommandContext, polyflowDataContainerRef, userSetup.restartMode, userSetup.currentMeshKey);
            }
        }

        /// <summary>
        /// The mirror image of the Polyfuse check. The item is shown only when the mesh has a
        /// transfer-mesh or solution source, and the setup is idle with no simulation-generated or
        /// FluentTGridMesh source.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            guiInformation.Visible = false;
            DataContainerReference polyflowDataContainerRef = guiInformation.View.GetSelectedContainerByEntityType(guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
            if (polyflowDataContainerRef == null) return;
            //--------------------------------
            // Check if there's non-sense to run, now or never
            PolyflowSetup polyflowSetupObj = (PolyflowSetup)Utilities.GetPolyflowDatObject(polyflowDataContainerRef, CurrentContext.AsQueryContext);
            // A missing setup object or one that reports running hides the entry before any mesh
            // checks run.
            if (polyflowSetupObj == null) return;
            if (polyflowSetupObj.isRunning()) return;
            //-------------------------------- 
            PolyflowMesh polyflowMeshObj = (PolyflowMesh)Utilities.GetMyObject(polyflowDataContainerRef, "PolyflowMesh", CurrentContext.AsQueryContext, Addin.polyflowDatContainerKey);
            if (polyflowMeshObj == null) return;
            //--------------------------------
            if (polyflowMeshObj.existSourceReferences("SimulationGeneratedMesh", CurrentContext.AsCommandContext)) return;
            // As this version doesn't support already run cases, we need to disable the GUI operation.
            //
            if (polyflowMeshObj.existSourceReferences("FluentTGridMesh", CurrentContext.AsCommandContext)) return;
            // The single | evaluates both source checks. Either source type alone sets
            // restartPossible.
            bool restartPossible = (polyflowMeshObj.existSourceReferences("PolyflowTransferMesh", CurrentContext.AsCommandContext) | polyflowMeshObj.existSourceReferences("PolyflowSolution", CurrentContext.AsCommandContext));
            // For the same setup container, OpenPolyfuseGui is hidden whenever one of these two
            // sources exists. So that item and this one are never visible together.
            if (restartPossible)
                guiInformation.Visible = true;
        }
        #endregion Methods
    }

    /// <summary>
    /// Preferences submenu entry for solution containers. It launches StartPreferences with the
    /// solution container reference.
    /// </summary>
    [GuiOperation("Polyflow", ImageName = "Polyflow")]
    [ContextMenuEntry(MenuLocationString = "Preferences...", Priority = 5f, IsDefault = false)]
    [Visibility(AttributeOptions.InStandard | AttributeOptions.InXBeam | AttributeOptions.InAqwa | AttributeOptions.InOptiSlang)]
    public class OpenPrefsPolyflowGui : IGuiOperation, IGuiOperationContainer
    {
        #region Methods
        /// <summary>
        /// Only the selection is checked before StartPreferences is queued. The callback's running
        /// checks are not repeated.
        /// </summary>
        public void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            DataContainerReference polyflowDataContainerRef = context.View.GetSelectedContainerByEntityType(context.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            //------------------------------------------------
            if (polyflowDataContainerRef == null) return;
            //------------------------------------------------
            StartPreferences.InvokeAsync(context.CommandContext, polyflowDataContainerRef);
        }

        /// <summary>
        /// Both the Rc object and the solution object must exist and report not running before the
        /// entry is shown.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            guiInformation.Visible = false;
            DataContainerReference polyflowDataContainerRef = guiInformation.View.GetSelectedContainerByEntityType(guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (polyflowDataContainerRef == null) return;
            //------------------------------------------------
            PolyflowRc polyflowRcObj = (PolyflowRc)Utilities.GetPolyflowRcObject(polyflowDataContainerRef, CurrentContext.AsQueryContext);
            if (polyflowRcObj == null) return;
            if (polyflowRcObj.isRunning()) return;
            //------------------------------------------------
            PolyflowSolution polyflowRes = (PolyflowSolution)Utilities.GetPolyflowResObject(polyflowDataContainerRef, CurrentContext.AsQueryContext);
            if (polyflowRes == null) return;
            if (polyflowRes.isRunning()) return;
            //------------------------------------------------
            guiInformation.Visible = true;
        }
        #endregion Methods
    }

    /// <summary>
    /// Preferences submenu entry that lets the user choose upstream result, restart and csv keys
    /// and a solver restart mode for a solution container. The choice is stored through
    /// SetResultsPreferences.
    /// </summary>
    [GuiOperation("results transfer", ImageName = "Polyflow")]
    [ContextMenuEntry(MenuLocationString = "Preferences...", Priority = 5.1f, IsDefault = false)]
    [Visibility(AttributeOptions.InStandard | AttributeOptions.InXBeam | AttributeOptions.InAqwa | AttributeOptions.InOptiSlang)]
    public class OpenResultsSelectorGui : IGuiOperation, IGuiOperationContainer
    {
        #region Methods
        /// <summary>
        /// Mirrors the mesh-transfer flow with three key lists instead of one. The result, restart
        /// and csv keys and the restart mode are collected, shown in a modal dialog and written
        /// synchronously on OK.
        /// </summary>
        public void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            DataContainerReference polyflowDataContainerRef = context.View.GetSelectedContainerByEntityType(context.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (polyflowDataContainerRef == null) return;
            //--------------------------------
            PolyflowSolution polyflowResObj = (PolyflowSolution)Utilities.GetPolyflowResObject(polyflowDataContainerRef, CurrentContext.AsQueryContext);
            if (polyflowResObj == null) return;
            //--------------------------------
            // From this point, the current restart mode does play a role.
            List<string> inputResultFileKeyChoices, inputRestartFileKeyChoices, inputCsvFileKeyChoices;
            // All three lists are filled in one call through out parameters, using the add-in's
            // shared context.
            polyflowResObj.GetUpstreamResultList(Addin.Context, out inputResultFileKeyChoices, out inputRestartFileKeyChoices, out inputCsvFileKeyChoices);
            // Each empty or null previous key is replaced by the "<undefined>" sentinel
            // independently, so each of the three dialog selectors gets its own non-empty
            // preselection.
            string oldInputResultFileKey = polyflowResObj.OldResultFileKey;
            if (string.IsNullOrEmpty(oldInputResultFileKey))
                oldInputResultFileKey = "<undefined>";
            string oldInputRestartFileKey = polyflowResObj.OldRestartFileKey;
            if (string.IsNullOrEmpty(oldInputRestartFileKey))
                oldInputRestartFileKey = "<undefined>";
            string oldInputCsvFileKey = polyflowResObj.OldCsvFileKey;
            if (string.IsNullOrEmpty(oldInputCsvFileKey))
                oldInputCsvFileKey = "<undefined>";
            PolyflowSolution.SolverRestartModeEnum currentRestartMode = polyflowResObj.SolverRestartMode;
            //
            //--------------------------------
            // We need to check if there's anything to be selected.
            // Either upstream sources does not provide results or, if they do, the provided list is empty (= <undefined>).
            if (inputResultFileKeyChoices.Count + inputRestartFileKeyChoices.Count + inputCsvFileKeyChoices.Count == 0)
                throw new ApplicationBusyException(Message.Format("No results provided by upstream source! Please, check connections and/or upstream sources"));
            //
            //--------------------------------
            // Preparation for user selection: either select <undefined> or input list.
            ResultsSetupBox userSetup = new ResultsSetupBox(inputResultFileKeyChoices, inputRestartFileKeyChoices, inputCsvFileKeyChoices, oldInputResultFileKey, oldInputRestartFileKey, oldInputCsvFileKey, currentRestartMode);
            userSetup.ShowDialog(context.Workspace.FrameWindow.Window);
            //
            //--------------------------------
            // Write new results restart mode (in solution setup), result file key (in results setup), restart file key (in results setup)
            if (userSetup.DialogResult == Melmedex.UI.Toolkit.DialogResult.OK)
            {
                // Runs synchronously, so all four chosen values are stored before Invoke returns.
                // This happens only for the OK result.
                SetResultsPreferences.InvokeAndWait(context.CommandContext, polyflowDataContainerRef, userSetup.restartMode, userSetup.currentResultKey, userSetup.currentRestartKey, userSetup.currentCsvKey);
            }
        }

        /// <summary>
        /// The entry is shown only when the setup found from the solution container and the
        /// solution object both exist, both report not running, and the solution references an
        /// upstream PolyflowSolution source.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            guiInformation.Visible = false;
            DataContainerReference polyflowDataContainerRef = guiInformation.View.GetSelectedContainerByEntityType(guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (polyflowDataContainerRef == null) return;
            //--------------------------------
            // Check if there's non-sense to run, now or never
            PolyflowSetup polyflowSetupObj = (PolyflowSetup)Utilities.findPolyflowSetup(polyflowDataContainerRef, CurrentContext.AsQueryContext);
            if (polyflowSetupObj == null) return;
            if (polyflowSetupObj.isRunning()) return;
            //------------------------------------------------
            PolyflowSolution polyflowResObj = (PolyflowSolution)Utilities.GetPolyflowResObject(polyflowDataContainerRef, CurrentContext.AsQueryContext);
            if (polyflowResObj == null) return;
            if (polyflowResObj.isRunning()) return;
            //------------------------------------------------
            if (polyflowResObj.existSourceReferences("PolyflowSolution", CurrentContext.AsCommandContext))
                guiInformation.Visible = true;
        }
        #endregion Methods
    }

    /// <summary>
    /// Development menu item that writes a text description of the selected system to
    /// system_content.txt in the working directory and opens that file in the listing viewer. It is
    /// shown only when the development environment variable checked in the callback is set.
    /// </summary>
    [GuiOperation("Info System Content... (Development)", ImageName = "Polyflow")]
    [ContextMenuEntry(Priority = 1.1f, IsDefault = false)]
    [Visibility(AttributeOptions.InCommon | AttributeOptions.InXBeam | AttributeOptions.InAqwa | AttributeOptions.InOptiSlang)]
    public class InfoContent : IGuiOperation, IGuiOperationContainer
    {
        /// @name Methods
        /// @{
        public void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            DataContainerReference polyflowDataContainerRef = context.View.GetSelectedContainerByEntityType(context.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (polyflowDataContainerRef == null) return;

            // Here the Rc object and working directory are read with the command context. The
            // callback reads them with the query context.
            PolyflowRc polyflowRcObj = (PolyflowRc)Utilities.GetPolyflowRcObject(polyflowDataContainerRef, context.CommandContext);
            if (polyflowRcObj == null) return;
            //------------------------------------------------
            string workingDir = polyflowRcObj.GetWorkingDirectory(context.CommandContext);
            if (string.IsNullOrEmpty(workingDir)) return;
            //------------------------------------------------
            String systemDisplayName = Addin.GetSystemDisplayName(context.CommandContext, polyflowDataContainerRef);
            //
            DataReference dataRef = Addin.findComponentIncludingObject(context.CommandContext, polyflowDataContainerRef);
            DataReference systemRef = GetSystemForComponentQuery.InvokeAndWait(context.CommandContext, dataRef);
            List<string> systemContentInfo = Addin.printSystemContent(context.CommandContext, systemRef, systemDisplayName);
            //------------------------------------------------
            string projectFilePath = Path.Combine(workingDir, "system_content.txt");
            // The StreamWriter constructor without an append flag overwrites any existing
            // system_content.txt and writes UTF-8.
            StreamWriter swOut = new StreamWriter(projectFilePath);
            foreach (string singleLine in systemContentInfo)
            {
                swOut.WriteLine(singleLine);
            }
            // The writer is closed before the viewer is started, so the file content is flushed to
            // disk when the viewer opens it.
            swOut.Close();
            //------------------------------------------------
            Console.WriteLine("Starting listing viewer ..");
            StartListingViewer.InvokeAsync(context.CommandContext, polyflowDataContainerRef, projectFilePath);
        }

        /// @}
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // Requires an Rc object and a non-empty working directory, the same inputs Invoke
            // needs to build the output path.
            guiInformation.Visible = false;
            DataContainerReference polyflowDataContainerRef = guiInformation.View.GetSelectedContainerByEntityType(guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (polyflowDataContainerRef == null) return;
            //------------------------------------------------
            PolyflowRc polyflowRcObj = (PolyflowRc)Utilities.GetPolyflowRcObject(polyflowDataContainerRef, guiInformation.QueryContext);
            if (polyflowRcObj == null) return;
            //------------------------------------------------
            string workingDir = polyflowRcObj.GetWorkingDirectory(guiInformation.QueryContext);
            if (string.IsNullOrEmpty(workingDir)) return;
            //------------------------------------------------
            if (Environment.GetEnvironmentVariable("MELMEDEX_FRAMEWORK_DEVELOPMENT") != null)
                guiInformation.Visible = true;
            //------------------------------------------------
        }
    }

    /// <summary>
    /// Development menu item like InfoContent, except the written text covers all systems of the
    /// project. It goes to all_systems_content.txt, which is then opened in the listing viewer.
    /// </summary>
    [GuiOperation("Info All Systems Content... (Development)", ImageName = "Polyflow")]
    [ContextMenuEntry(Priority = 1.2f, IsDefault = false)]
    [Visibility(AttributeOptions.InCommon | AttributeOptions.InXBeam | AttributeOptions.InAqwa | AttributeOptions.InOptiSlang)]
    public class InfoAllContent : IGuiOperation, IGuiOperationContainer
    {
        /// @name Methods
        /// @{
        public void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            DataContainerReference polyflowDataContainerRef = context.View.GetSelectedContainerByEntityType(context.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (polyflowDataContainerRef == null) return;

            PolyflowRc polyflowRcObj = (PolyflowRc)Utilities.GetPolyflowRcObject(polyflowDataContainerRef, context.CommandContext);
            if (polyflowRcObj == null) return;

            //------------------------------------------------
            string workingDir = polyflowRcObj.GetWorkingDirectory(context.CommandContext);
            if (string.IsNullOrEmpty(workingDir)) return;
            //------------------------------------------------
            String systemDisplayName = Addin.GetSystemDisplayName(context.CommandContext, polyflowDataContainerRef);
            //
            DataReference dataRef = Addin.findComponentIncludingObject(context.CommandContext, polyflowDataContainerRef);
            DataReference systemRef = GetSystemForComponentQuery.InvokeAndWait(context.CommandContext, dataRef);
            // printAllSystemsContent takes only the command context, so the output does not depend
            // on which system is selected. The selection only supplies the working directory and
            // the container for the viewer.
            List<string> systemContentInfo = Addin.printAllSystemsContent(context.CommandContext);
            //------------------------------------------------
            string projectFilePath = Path.Combine(workingDir, "all_systems_content.txt");
            // Opening the writer overwrites an existing all_systems_content.txt. Close below
            // flushes it before the viewer starts.
            StreamWriter swOut = new StreamWriter(projectFilePath);
            foreach (string singleLine in systemContentInfo)
            {
                swOut.WriteLine(singleLine);
            }
            swOut.Close();
            //------------------------------------------------
            Console.WriteLine("Starting listing viewer ..");
            StartListingViewer.InvokeAsync(context.CommandContext, polyflowDataContainerRef, projectFilePath);
        }

        /// @}
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // Uses the same gating as InfoContent: an Rc object, a non-empty working directory and
            // the development environment variable being set.
            guiInformation.Visible = false;
            DataContainerReference polyflowDataContainerRef = guiInformation.View.GetSelectedContainerByEntityType(guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (polyflowDataContainerRef == null) return;
            //------------------------------------------------
            PolyflowRc polyflowRcObj = (PolyflowRc)Utilities.GetPolyflowRcObject(polyflowDataContainerRef, guiInformation.QueryContext);
            if (polyflowRcObj == null) return;
            //------------------------------------------------
            string workingDir = polyflowRcObj.GetWorkingDirectory(guiInformation.QueryContext);
            if (string.IsNullOrEmpty(workingDir)) return;
            //------------------------------------------------
            if (Environment.GetEnvironmentVariable("MELMEDEX_FRAMEWORK_DEVELOPMENT") != null)
                guiInformation.Visible = true;
            //------------------------------------------------
        }
    }
}
