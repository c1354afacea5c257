/*
 * Provides two "Edit..." entries for TS Mesh containers. They differ only in whether topology is
 * suspended, and both go through the shared base EditTurboMeshBase. Invoke opens the mesh with
 * EditMeshCommand, passing true and the subclass's SuspendTopology flag. GuiItemCallBack shows and
 * enables an entry only when the mesh holds a TurboMeshProperties object. The entry is also gated
 * by the BetaOnly flag against the ShowBetaOptions preference. For a component that reports
 * IsSharingSlave, the entry is shown but disabled.
 */
using Melmedex.UI.Interfaces;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.TurboSystem.TSBase.Commands;
using Melmedex.Core.Preference.Queries;
using Melmedex.Core.Locale;
using Melmedex.UI.Views;
using Melmedex.ProjectSchematic;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;

namespace Melmedex.TurboSystem.Gui.Gui
{
    /// <summary>
    /// Gui Operation that appears in the GUI.
    /// </summary>
    [GuiOperation("Edit...",ImageName="CFXTG",AllowNestedOperations=true)]
    [ContextMenuEntry(Priority = 50, IsDefault = true)]
    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.ContainerType)]
    public class EditTurboMesh : EditTurboMeshBase
	{
        /// <summary>
        /// Plain edit: topology is not suspended.
        /// </summary>
        internal override bool SuspendTopology
        {get { return false; }}

        internal override bool BetaOnly
        { get { return false; } }
    }

    /// <summary>
    /// Gui Operation that appears in the GUI.
    /// </summary>
    [GuiOperation("Edit with Topology Suspended...", ImageName = "CFXTG", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 50.5f, IsDefault = false)]
    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.ContainerType)]
    public class EditTurboMeshSuspended : EditTurboMeshBase
    {
        /// <summary>
        /// This entry passes true as the last argument of EditMeshCommand.
        /// </summary>
        internal override bool SuspendTopology
        { get { return true; } }

        internal override bool BetaOnly
        { get { return false; } }
    }

    /// <summary>
    /// Base class for the turbo mesh
    /// </summary>
    public abstract class EditTurboMeshBase : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members

        /// <summary>
        /// The logic is shared by both subclasses. It returns quietly unless the view is the
        /// project schematic, the component does not report IsSharingSlave, and a TS Mesh container
        /// is selected.
        /// </summary>
        public void Invoke(GuiOperationContext operationContext)
        {
            var view = operationContext.View as ProjectSchematic.View.ProjectSchematicView;
            if (view == null)
                return;

            if (operationContext.View.GetSingleUISelection<IComponentSelection>().IsSharingSlave())
                return;

            // find the mesh
            var mesh = GuiAddin.GetSelectedContainerByEntityType(operationContext.View, operationContext.Project, "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh");

            if (null == mesh)
                return;

            view.Workspace.SetStatus(ToString(), Message.Format("Starting {0}...", "TurboGrid"), view.Images["busy"]);
            try
            {
                // SuspendTopology is the only value that differs between the two entries. The
                // status set just above is cleared in finally under the ToString() key.
                EditMeshCommand.InvokeAndWait(operationContext.CommandContext, mesh, true, SuspendTopology);
            }
            finally
            {
                view.Workspace.ClearStatus(ToString());
            }
        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // Hidden and disabled by default, so a selection without a mesh container leaves the
            // entry off.
            guiInformation.Visible = guiInformation.Enabled = false;
            // find the mesh
            var mesh = GuiAddin.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh");
            if (mesh != null)
            {
                var singleCompSelection = guiInformation.View.GetSelection<IComponentSelection>();
                // The first selected component decides. A reported IsSharingSlave shows the entry
                // greyed out before any preference or property is read.
                if (singleCompSelection.Count > 0 && singleCompSelection.Items.TryFirst().IsSharingSlave())
                {
                    guiInformation.Visible = true;
                    guiInformation.Enabled = false;
                    return;
                }
                // The preference value is cast straight to bool.
                var showBetaOptions = (bool)GetPreferenceValueQuery.InvokeAndWait(guiInformation.QueryContext, "ShowBetaOptions");
                // see if a turbomesh exists
                DataReference meshProperties = null;
                using (guiInformation.QueryContext.ContainerReadLock(mesh))
                {
                    // Only the first TurboMeshProperties reference counts. The lookup runs under
                    // the mesh container's read lock.
                    foreach (var l_mesh in guiInformation.QueryContext.Project.GetDataReferencesByType(mesh, "TurboMeshProperties"))
                    {
                        meshProperties = l_mesh;
                        break;
                    }
                    // Visible and Enabled always match here. For example, with properties present
                    // and BetaOnly false, the entry is on whatever ShowBetaOptions holds. If
                    // BetaOnly were true, the entry would need ShowBetaOptions to be true.
                    guiInformation.Visible = guiInformation.Enabled = (meshProperties != null) && (!BetaOnly || showBetaOptions);
                }
            }
        }

        #endregion

        /// <summary>
        /// This value is passed as the last argument of EditMeshCommand.
        /// </summary>
        internal abstract bool SuspendTopology
        { get;}

        /// <summary>
        /// When true, the entry also requires the ShowBetaOptions preference.
        /// </summary>
        internal abstract bool BetaOnly
        { get; }
    }
}
