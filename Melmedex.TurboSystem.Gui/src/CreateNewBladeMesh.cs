/*
 * Adds a "Create New Blade CFD Mesh" context menu entry for a selected TS Geometry container.
 * GuiItemCallBack shows the entry only on Windows, when the geometry holds a
 * TurboGeometryProperties object whose BGCaseFile reference points at a file with Exists set to
 * true. Invoke finds the same geometry through GuiAddin.GetSelectedContainerByEntityType and runs
 * CreateNewBladeMeshCommand synchronously. A busy status is shown in the workspace while the
 * command runs.
 */
using Melmedex.UI.Interfaces;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.UI.Attributes;
using Melmedex.TurboSystem.TSBase.Commands;
using Melmedex.UI;
using Melmedex.TurboSystem.TSBase;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Utilities;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.TurboSystem.Gui.Gui
{
    /// <summary>
    /// A GUI operation to create new mesh for blade.
    /// </summary>
    [GuiOperation("Create New Blade CFD Mesh", ImageName = "meshobj", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 1.5f, IsDefault = false)]
    [Visibility(AttributeOptions.ContainerType | AttributeOptions.SingleSelection)]
    public class CreateNewBladeMesh : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members

        /// <summary>
        /// Returns quietly unless the view is the project schematic and the selected component does
        /// not report IsSharingSlave.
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

            // No command runs when no selected container has the TS Geometry type.
            if (null == geometry)
                return;

            view.Workspace.SetStatus(ToString(), Message.Format("Creating the blade mesh..."), view.Images["busy"]);
            try
            {
                // The call blocks until the mesh is created. The finally block then clears the
                // status under the same ToString() key.
                CreateNewBladeMeshCommand.InvokeAndWait(operationContext.CommandContext, geometry);
            }
            finally
            {
                view.Workspace.ClearStatus(ToString());
            }
        }

        /// <summary>
        /// Only Visible is set here, never Enabled.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // get the selected design object
            DataContainerReference geometry = GuiAddin.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Geometry");
            bool isOnWindows = ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" || ApplicationConfiguration.DefaultConfiguration.Platform == "Win64";
            // On a non-Windows platform, or without a geometry container, the entry is hidden.
            if (geometry != null && isOnWindows)
            {
                // see if geometry properties exist
                DataReference geometryProperties = null;
                DataReference bgCaseFile = null;
                bool bgCaseFileExists = false;
                // The geometry's read lock covers both the lookup of the properties object and the
                // read of its BGCaseFile property. The lock is released before the file container
                // is locked.
                using (guiInformation.QueryContext.ContainerReadLock(geometry))
                {
                    // get the container read lock on the geometry
                    foreach (var l_geometryProperties in guiInformation.QueryContext.Project.GetDataReferencesByType(geometry, "TurboGeometryProperties"))
                    {
                        // Only the first TurboGeometryProperties reference is used. Any further
                        // ones are ignored.
                        geometryProperties = l_geometryProperties;
                        break;
                    }
                    // BGCaseFile is cast to DataReference, so a null value simply leaves
                    // bgCaseFile null.
                    if (geometryProperties != null)
                        bgCaseFile = (DataReference)guiInformation.QueryContext.Project.GetProperty(geometryProperties, "BGCaseFile");
                }
                if (bgCaseFile != null)
                {
                    // The file's own container is read-locked separately, because the reference
                    // can live outside the geometry container.
                    using (guiInformation.QueryContext.ContainerReadLock(bgCaseFile.Container))
                    {
                        bgCaseFileExists = (bool)guiInformation.QueryContext.Project.GetProperty(bgCaseFile, "Exists");
                    }
                }

                // Both operands are evaluated here. For example, properties present with
                // BGCaseFile null keep bgCaseFileExists false, so the entry is hidden. Properties
                // present with Exists true show the entry.
                guiInformation.Visible = (geometryProperties != null & bgCaseFileExists);
            }
            else
            {
                guiInformation.Visible = false;
            }
        }

        #endregion

    }
}
