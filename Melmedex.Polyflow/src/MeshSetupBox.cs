/*
 * Modal mesh picker. The constructor fills a combo box from meshList and preselects the entry
 * equal to meshKey. OK stores the selected text and hides the dialog; Cancel closes it. The caller
 * reads DialogResult and then currentMeshKey, which stays null unless OK was clicked.
 */
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;
using Melmedex.Core.Locale;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;

namespace Melmedex.Polyflow
{
    class MeshSetupBox : Dialog {
        ComboBox _fileValueList;
        string _fileValue;

        public MeshSetupBox(List<String> meshList, string meshKey, PolyflowMesh.MeshRestartModeEnum meshRestartMode) {
            this.Text = Message.Format("Select a mesh in the following list");
            this.Size = new Melmedex.UI.Toolkit.Drawing.Size(600, 135);
            this.Style = DialogStyle.NoResizeSupport | DialogStyle.PositionDisabled;

            var tableLayout = new TableLayoutPanel();
            //3 columns
            tableLayout.Columns.Add(TableLayoutSizeType.Absolute, 150);
            tableLayout.Columns.Add(TableLayoutSizeType.Percent, 30);
            tableLayout.Columns.Add(TableLayoutSizeType.Percent, 30);
            //3 rows
            tableLayout.Rows.Add(TableLayoutSizeType.Percent, 33);
            tableLayout.Rows.Add(TableLayoutSizeType.Percent, 34);
            tableLayout.Rows.Add(TableLayoutSizeType.Percent, 33);

            Label fileLabel = new Label(Message.Format("Select mesh:"));
            tableLayout.Controls.Add(fileLabel, 1, 0); 

            _fileValueList = new ComboBox();
            // indx tracks each item's position as it is added, so SelectedIndex matches the combo
            // order. For meshList ["a", "b", "c"] and meshKey "b", index 1 is selected. If meshKey
            // appears more than once the last match wins; if it is absent, no index is set here.
            int indx = 0;
            foreach(string item in meshList)
            {
                _fileValueList.AddItem(item);
                if (item == meshKey) _fileValueList.SelectedIndex = indx;
                indx++;
            }
            tableLayout.Controls.Add(_fileValueList, 1, 1, 1, 2);

            var okButton = new Button("&OK");
            okButton.Click += new EventDelegate(this.btnOK_Click);
            tableLayout.Controls.Add(okButton, 2, 1);                        

            var cancelButton = new Button("&Cancel");
            cancelButton.Click += new EventDelegate(this.btnCancel_Click);
            tableLayout.Controls.Add(cancelButton, 2, 2);

            this.SetControl(tableLayout);
        }                

        public PolyflowMesh.MeshRestartModeEnum restartMode
        {
            get
            {
                return PolyflowMesh.MeshRestartModeEnum.SingleMeshFile; /* Not used - keep for compatibility*/
            }
        }

        /// <summary>
        /// Returns the combo text captured when OK was clicked, not the live selection.
        /// </summary>
        public string currentMeshKey
        {
            get
            {
                return _fileValue;
            }
        }

        private void btnOK_Click(object sender, EventArgs args)
        {
            this.DialogResult = DialogResult.OK;

            // _fileValue is assigned only here, and before Hide, so the choice is still readable
            // after the dialog is dismissed.
            _fileValue = _fileValueList.SelectedText;
            this.Hide();
        }

        private void btnCancel_Click(object sender, EventArgs args)
        {
            // Cancel leaves _fileValue untouched, so a caller must check DialogResult before using
            // currentMeshKey.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Called before the window is closed.
        /// </summary>
        /// <param name="args">Custom event arguments.</param>
        protected override void OnBeforeClose(WindowCloseEventArgs args) {
            base.OnBeforeClose(args);
        }

        /// <summary>
        /// Called after the window is closed.
        /// </summary>
        /// <param name="args">Custom event arguments.</param>
        protected override void OnClosed(EventArgs args) {
            base.OnClosed(args);
        }
    }
}
