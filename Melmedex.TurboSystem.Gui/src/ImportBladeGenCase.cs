using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;
using Melmedex.TurboSystem.TSBase.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.IO;

namespace Melmedex.TurboSystem.Gui.Gui
{
    /// <summary>
    /// Class for the Gui object - Read Case File
    /// </summary>
    [GuiOperation("Import Existing Case...", ImageName = "BladeGen")]
    [ContextMenuEntry(Priority = 50.5f, IsDefault = false)]
    [Visibility(AttributeOptions.IsMenuSelected | AttributeOptions.IsToolbarSelected | AttributeOptions.IsContextMenuSelected)]
    public class ImportBladeGenCase : IGuiOperation, IGuiOperationContainer
    {

        /// <summary>
        /// Invoke the Read Case File
        /// </summary>
        public void Invoke(GuiOperationContext operationContext)
        {
            // there shouldn't be any way to invoke this when the TurboGridGeometry component isn't selected.  But there's no harm in checking...
            DataContainerReference container = GuiAddin.GetSelectedContainerByEntityType(operationContext.View, operationContext.Project, "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Geometry");
            // A null container means nothing usable is selected, so the action quietly does
            // nothing.
            if (container == null)
                return;

            // Get file name to load
            System.String fileName;
            if (FileDialog.ShowOpenDialog(
                    operationContext.Workspace.FrameWindow.Window,
                    RecentlyUsedFilesManager.GetLastDirectory(GetType().ToString()),
                    Message.Format("BladeGen Files (*.bgd)|*.bgd|Neutral Data Files (*.ndf)|*.ndf|All Files (*)|*"),
                    FileDialogFlags.None,
                    out fileName) == DialogResult.OK)
            {
                // The file is recorded before the import runs, so the next dialog opens in this
                // folder even when the import returns no rows.
                RecentlyUsedFilesManager.AddFile(fileName, GetType().ToString());

                // The command returns one name per blade row it wrote out; an empty array means
                // nothing was written and there is nothing to pick or clean up.
                String[] bladerows = ImportBladeGenCaseCommand.InvokeAndWait(operationContext.CommandContext, container, fileName);
                if (bladerows.Length > 0)
                {
                    // We'll need the full case file name without extension for the bgd file names
                    String caseName = Path.GetFileNameWithoutExtension(fileName);

                    // The dialog selects the first row up front, so its name is always a valid
                    // choice even if the user just clicks OK.
                    BladerowNamesDialog blade_name_dlg = new BladerowNamesDialog(bladerows);
                    if (blade_name_dlg.ShowDialog(operationContext.Workspace.FrameWindow.Window) == DialogResult.OK)
                    {
                        // Okay was clicked - the name here is the case name plus the chosen row name - this is the durable UI file
                        String bgdFile = caseName + "_" + blade_name_dlg.BladerowName + ".bgd";

                        // All the rest of the temporaries - get rid of them
                        List<String> bgdToDelete = new List<string>();
                        // Every per-row file except the chosen one is queued for deletion; the
                        // names are built with the same case-name pattern as the kept file, so
                        // they match exactly.
                        for (int i = 0; i < bladerows.Length; i++)
                        {
                            String test_file = caseName + "_" + bladerows[i] + ".bgd";
                            // If two rows share a name they map to the same file, and neither copy
                            // is deleted.
                            if (test_file != bgdFile)
                                bgdToDelete.Add(test_file);
                        }

                        // Load the selected row
                        ImportSelectedBladerowCommand.InvokeAndWait(operationContext.CommandContext, container, bgdFile);

                        // Delete the extra files that we made
                        DeleteBGDFilesCommand.InvokeAndWait(operationContext.CommandContext, container, bgdToDelete);
                    }
                    else
                    {
                        // Cancel - delete all of the bgd files we temporarily wrote
                        List<String> bgdToDelete = new List<string>();
                        // On cancel, nothing is loaded and every per-row file written by the
                        // import is removed.
                        for (int i = 0; i < bladerows.Length; i++)
                            bgdToDelete.Add(caseName + "_" + bladerows[i] + ".bgd");

                        // Deletion goes through a command on the container rather than the file
                        // system directly, the same way as on the OK path.
                        DeleteBGDFilesCommand.InvokeAndWait(operationContext.CommandContext, container, bgdToDelete);
                    }
                }
            }
        }

        /// <summary>
        /// Declares whether the Read Case File is to be made available.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // The action is visible only for a TS Geometry container that has a properties object,
            // is not up to date, and runs on Windows.
            DataContainerReference container = GuiAddin.GetSelectedContainerByEntityType(guiInformation.View, ((IExecutionContext)guiInformation.QueryContext).Project, "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Geometry");
            if (container != null)
            {
                DataReference turboLicenserIndi = null;
                DataReference turboMarker = null;

                // If the solution is uptodate, disable
                bool upToDate = false;

                // The properties lookup and the property read both happen inside one read lock on
                // the geometry container.
                using (((IReadLockContainer)guiInformation.QueryContext).ContainerReadLock(container))
                {
                    // Find disabled license indicator
                    IEnumerable<DataReference> propRefIter = ((IExecutionContext)guiInformation.QueryContext).Project.GetDataReferencesByType(container, "TurboGeometryProperties");
                    foreach (DataReference prop in propRefIter)
                    {
                        turboLicenserIndi = prop;
                        // Only the first TurboGeometryProperties reference is used; if there is
                        // none, this stays null and the action ends up hidden.
                        break; // there is only one
                    }

                    // Find turbo geometry up to date marker
                    if (turboLicenserIndi != null)
                        turboMarker = (DataReference)((IExecutionContext)guiInformation.QueryContext).Project.GetProperty(turboLicenserIndi, "BGCaseFile");
                }

                // Look for result file
                if (turboMarker != null)
                {
                    // The case-file reference can live in a different container, so that container
                    // is locked before reading Exists.
                    using (((IReadLockContainer)guiInformation.QueryContext).ContainerReadLock(turboMarker.Container))
                    {
                        // An existing case file counts as up to date, and that hides the import.
                        upToDate = (bool)((IExecutionContext)guiInformation.QueryContext).Project.GetProperty(turboMarker, "Exists");
                    }
                }

                // Turbo Geometry is not supported on Linux based operating systems
                bool isTurboGeo = true;
                // Any platform string other than Win32 or Win64 is treated as unsupported.
                if (ApplicationConfiguration.DefaultConfiguration.Platform != "Win32" && ApplicationConfiguration.DefaultConfiguration.Platform != "Win64")
                {
                    isTurboGeo = false; // architecture is linux
                }

                guiInformation.Visible = (((turboLicenserIndi != null) && !upToDate) && isTurboGeo);
            }
            else
                guiInformation.Visible = false; // this shouldn't happen because the only way to get here is when the TGC is selected
        }
    }

    /////////////
    //
    // Dialog to choose blade row to import
    //
    /////////////
    public class BladerowNamesDialog : Dialog
    {
        public String BladerowName { get { return _bladerowName; } }

        /// <summary>
        /// The constructor reads index 0, so bladerowNames must not be empty; the caller only opens
        /// this dialog when there is at least one row.
        /// </summary>
        public BladerowNamesDialog(String[] bladerowNames)
        {
            Text = Message.Format("Bladerow Selection");
            Width = 300;
            Height = 200;
            Style = DialogStyle.Title | DialogStyle.OKWithDialogResult | DialogStyle.Resizable;

            _bladerowDropDown = new ComboBox();

            for (int i = 0; i < bladerowNames.Length; i++)
                _bladerowDropDown.AddItem(bladerowNames[i]);

            _bladerowDropDown.SelectedIndex = 0;
            // This preset is the value BladerowName returns if the dialog closes without going
            // through the OK handler.
            _bladerowName = _bladerowDropDown.SelectedText;

            _bladerowDropDown.Location = new UI.Toolkit.Drawing.Point(50, 50);
            _bladerowDropDown.Width = 200;

            Button btnOK = new Button();
            btnOK.Text = Message.Format("OK");
            btnOK.Width = 80;
            btnOK.Location = new Point(110, 130);
            btnOK.Click += BtnOK_Click;

            Label lblDropDown = new Label();
            lblDropDown.Text = Message.Format("Select the blade row to load:");
            lblDropDown.Width = 200;
            lblDropDown.Location = new Point(50, 20);

            Controls.Add(lblDropDown);
            Controls.Add(_bladerowDropDown);
            Controls.Add(btnOK);
        }

        private void BtnOK_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            // The selection is read again at click time so that whatever the user changed in the
            // list takes effect.
            _bladerowName = _bladerowDropDown.SelectedText;
            DialogResult = DialogResult.OK;
            Close();
        }

        private ComboBox _bladerowDropDown;
        private String _bladerowName;
    }
}
