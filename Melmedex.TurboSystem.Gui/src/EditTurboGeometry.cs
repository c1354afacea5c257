/*
 * Adds the default "Edit..." entry, with the BladeGen image, for TS Geometry containers. It opens
 * the geometry through EditBladeDesignCommand. GuiItemCallBack finds the geometry with
 * GuiAddin.GetSelectedContainerByEntityType and shows the entry only on Windows. For a component
 * that reports IsSharingSlave, the entry is shown but disabled. Otherwise visibility depends on
 * the geometry's first TurboGeometryProperties object. Invoke blocks on the command while a busy
 * status is shown.
 */
using Melmedex.UI.Interfaces;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.TurboSystem.TSBase.Commands;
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
    [GuiOperation("Edit...",ImageName = "BladeGen",AllowNestedOperations=true)]
    [ContextMenuEntry(Priority = 50, IsDefault = true)]
    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.ContainerType)]
    public class EditTurboGeometry : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members

        /// <summary>
        /// Returns quietly unless the view is the project schematic, the component does not report
        /// IsSharingSlave, and a selected container has the TS Geometry type.
        /// </summary>
        public void Invoke(GuiOperationContext operationContext)
        {
            var view = operationContext.View as ProjectSchematic.View.ProjectSchematicView;
            if (view == null)
                return;

            if (operationContext.View.GetSingleUISelection<IComponentSelection>().IsSharingSlave())
                return;

            // find the geometry
            var geometry = GuiAddin.GetSelectedContainerByEntityType(operationContext.View, operationContext.Project, "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Geometry");

            if (null == geometry)
                return;

            // The status reads "Starting BladeGen..." and is keyed by ToString(). The finally
            // block clears it even if the command throws.
            view.Workspace.SetStatus(ToString(), Message.Format("Starting {0}...", "BladeGen"), view.Images["busy"]);
            try
            {
                EditBladeDesignCommand.InvokeAndWait(operationContext.CommandContext, geometry);
            }
            finally
            {
                view.Workspace.ClearStatus(ToString());
            }
        }

        /// <summary>
        /// Enabled is set only in the IsSharingSlave branch. In every other path it keeps its
        /// incoming value.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // find the geometry
            var geometry = GuiAddin.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Geometry");
            var isOnWindows = ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" || ApplicationConfiguration.DefaultConfiguration.Platform == "Win64";
            if (geometry != null && isOnWindows)
            {
                var singleCompSelection = guiInformation.View.GetSelection<IComponentSelection>();
                // The first selected component is checked even when several are selected. A
                // reported IsSharingSlave shows the entry greyed out and skips the property
                // checks.
                if (singleCompSelection.Count > 0 && singleCompSelection.Items.TryFirst().IsSharingSlave())
                {
                    guiInformation.Visible = true;
                    guiInformation.Enabled = false;
                    return;
                }
                // see if geometry properties exist
                DataReference geometryProperties = null;
                // Both the properties lookup and the property reads happen under the geometry's
                // read lock.
                using (guiInformation.QueryContext.ContainerReadLock(geometry))
                {
                    // get the container read lock on the geometry
                    foreach (var l_geometryProperties in guiInformation.QueryContext.Project.GetDataReferencesByType(geometry, "TurboGeometryProperties"))
                    {
                        // Only the first TurboGeometryProperties reference is examined.
                        geometryProperties = l_geometryProperties;
                        break;
                    }
                    // The entry is visible when properties exist and either BGCaseFile is set or
                    // FileName is null. For example, BGCaseFile null and FileName set hide it.
                    // BGCaseFile null and FileName null show it. With no properties object, the
                    // entry is hidden.
                    guiInformation.Visible = (geometryProperties != null &&
                        ((guiInformation.QueryContext.Project.GetProperty(geometryProperties, "BGCaseFile") != null)
                            || (guiInformation.QueryContext.Project.GetProperty(geometryProperties, "FileName") == null)));
                }
            }
            else
            {
                guiInformation.Visible = false;
            }
        }

        #endregion

    }
}
