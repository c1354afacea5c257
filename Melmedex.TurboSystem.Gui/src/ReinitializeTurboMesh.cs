/*
 * Reinitializes a TS Mesh component on the project schematic from its stored initialization
 * instructions. GuiItemCallBack shows and enables the entry only for a TS Mesh container whose
 * first CUESourceDataObject has a non-empty "InitCCL" property. Invoke refuses non-schematic views
 * and sharing slaves. It shows a busy status keyed by ToString(), runs
 * ReinitializeTurboGridMeshCommand, and clears that status in a finally block.
 */
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.View;
using Melmedex.TurboSystem.TSBase.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.TurboSystem.Gui.Gui
{
    /// <summary>
    /// Class for the Gui object - Re-Initializing Turbo Mesh (Beta)
    /// </summary>
    [GuiOperation("Reinitialize", ImageName = "clear", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 100f, IsDefault = false)]
    [Visibility(AttributeOptions.IsContextMenuSelected | AttributeOptions.IsHiddenFromGUI), ApplicableView("ProjectSchematic")]
    public class ReinitializeTurboMesh : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Invoke Reinitializing of Turbo Mesh
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            // The "as" cast yields null for any other view type, which ends Invoke below.
            ProjectSchematicView schematicView = context.View as ProjectSchematicView;
            // Short-circuit evaluation means the component selection is queried only when the view
            // is a ProjectSchematicView.
            if ((schematicView == null) || context.View.GetSingleUISelection<IComponentSelection>().IsSharingSlave())
            {
                return;
            }

            DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();
            if (container == null)
                return;

            // The status is set under the key ToString(), which is the same key the finally block
            // clears.
            schematicView.Workspace.SetStatus(ToString(), Message.Format("Reinitializing Turbo Mesh component..."), schematicView.Images["busy"]);
            try
            {
                // no reason for a progress monitor, because this command should be sufficiently fast.
                ReinitializeTurboGridMeshCommand.InvokeAndWait(context.CommandContext, container);
            }
            finally
            {
                // Because this is in a finally block, the busy status is removed even when the
                // command throws.
                schematicView.Workspace.ClearStatus(ToString());
            }
        }

        /// <summary>
        /// Declares whether the Reinitializing of Turbo Mesh is to be made available.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Both flags start false, so a missing or non-mesh selection leaves the entry hidden
            // and disabled.
            context.Visible = false;
            context.Enabled = false;

            DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();
            if (container == null)
                return;

            DataReference component = context.View.GetSingleUISelection<DataReference>();
            if (((IExecutionContext)context.QueryContext).Project.GetContainerType(container) == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh")
            {
                // we want to check whether there are any initialization instructions. If not, we want the Reinitialize option to be disabled.
                bool hasInit = false;
                CUESourceDataObject info = null;
                // The data references and the InitCCL property are read inside one read lock on
                // the container.
                using (((IReadLockContainer)context.QueryContext).ContainerReadLock(container))
                {
                    // The scan stops at the first reference implementing CUESourceDataObject, and
                    // any later ones are ignored.
                    foreach (DataReference dataRef in ((IExecutionContext)context.QueryContext).Project.GetAllDataReferences(container))
                    {
                        if (((IExecutionContext)context.QueryContext).Project.Implements<CUESourceDataObject>(dataRef))
                        {
                            info = ((IExecutionContext)context.QueryContext).Project.Bind<CUESourceDataObject>(dataRef);
                            break;
                        }
                    }

                    // With no such object, hasInit stays false; an InitCCL of null or "" also
                    // gives false.
                    if (info != null)
                        hasInit = !string.IsNullOrEmpty((string)(((IExecutionContext)context.QueryContext).Project.GetProperty(info.GetDataReference(), "InitCCL")));
                }

                // Visibility and enabling move together, so a mesh without init instructions hides
                // the entry entirely.
                context.Visible = context.Enabled = hasInit;
            }
        }
    }
}
