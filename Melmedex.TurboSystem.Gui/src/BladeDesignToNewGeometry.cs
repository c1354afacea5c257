/*
 * Adds a "Geometry" entry to the project schematic's "Create New" context menu that builds a new
 * geometry from the selected component. GuiItemCallBack decides whether the entry is shown and
 * enabled. Invoke runs CreateGeometryFromBladeDesignCommand synchronously and shows a busy status
 * in the workspace while it runs.
 */
using Melmedex.UI.Interfaces;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.UI;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI.Attributes;
using Melmedex.TurboSystem.TSBase.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;

namespace Melmedex.TurboSystem.Gui.Gui
{
    /// <summary>
    /// A GUI operation to create a new geometry from a selected blade design.
    /// </summary>
    [GuiOperation("Geometry",ImageName = "generic",AllowNestedOperations=true)]
    [ContextMenuEntry(MenuLocationString = "Create New", Priority = 2.3f)]
    [Visibility(AttributeOptions.ContainerType | AttributeOptions.MultiSelection)]
    [ApplicableView("ProjectSchematic")]
    public class BladeDesignToNewGeometry : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members

        /// <summary>
        /// Returns quietly unless the view is the project schematic and a single container is
        /// selected. The command then blocks until it finishes.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            var view = context.View as ProjectSchematic.View.ProjectSchematicView;
            if (view == null)
                return;

            // When the selected component reports IsSharingSlave, nothing is created.
            if (context.View.GetSingleUISelection<IComponentSelection>().IsSharingSlave())
                return;

            var selectedContainer = context.View.GetSingleUISelection<DataContainerReference>();

            if (null == selectedContainer)
                return;

            view.Workspace.SetStatus(ToString(), Message.Format("Creating new Geometry..."), view.Images["busy"]);
            try
            {
                CreateGeometryFromBladeDesignCommand.InvokeAndWait(context.CommandContext, selectedContainer);
            }
            finally
            {
                view.Workspace.ClearStatus(ToString());
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // The entry starts hidden and disabled, so every early return leaves it that way.
            context.Visible = false;
            context.Enabled = false;

            var selectedContainer = context.View.GetSingleUISelection<DataContainerReference>();

            if (null == selectedContainer)
            {
                return;
            }

            var selection = context.View.GetSingleUISelection<DataReference>();

            // The entry shows only for containers whose type string exactly equals the TS Geometry
            // type. Any other container type leaves it hidden.
            if (context.QueryContext.Project.GetContainerType(selectedContainer) ==
                "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Geometry")
            {
                // The state is queried for the selected data reference, not for the container.
                ProjectSchematic.State state = GetComponentStateQuery.InvokeAndWait(context.QueryContext, selection).State;

                context.Visible = true;

                // The entry becomes clickable only in the Unknown state. In any other state it is
                // shown greyed out.
                if (state == ProjectSchematic.State.Unknown)
                {
                    context.Enabled = true;
                }
            }
        }

        #endregion

    }
}
