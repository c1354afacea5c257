/*
 * Modal dialog that shows a number of mixing files in a text box and asks whether to continue with
 * that setup. The constructor writes the initial count through the NbFile setter. OK copies the
 * text box contents into _filevalue and hides the dialog; Cancel closes it. NbFile therefore
 * writes to the text box but reads back the value captured at OK, and reads null if OK was never
 * clicked.
 */
using System;
using Melmedex.UI.Toolkit;
using Melmedex.Core.Locale;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Exception = System.Exception;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;

namespace Melmedex.Polyflow
{
    class MixingSetupBox : Dialog {
        TextBox _fileValueText;
        string _filevalue;

        public MixingSetupBox(int nbfile) {
            this.Text = Message.Format("Enter Setup Values for a Mixing task");
            this.Size = new Melmedex.UI.Toolkit.Drawing.Size(275, 135);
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

            Label fileNumberLabel = new Label(Message.Format("Number of mixing files:"));
            tableLayout.Controls.Add(fileNumberLabel, 0, 0);                              

            _fileValueText = new TextBox();
            tableLayout.Controls.Add(_fileValueText, 0, 1, 1, 2);

            Label mixingLabel = new Label(Message.Format("Do you want to continue the calcution with this new setup?"));
            tableLayout.Controls.Add(mixingLabel, 1, 0);
  
            var okButton = new Button("&OK");
            okButton.Click += new EventDelegate(this.btnOK_Click);
            tableLayout.Controls.Add(okButton, 2, 1);            
            
            var cancelButton = new Button("&Cancel");
            cancelButton.Click += new EventDelegate(this.btnCancel_Click);
            tableLayout.Controls.Add(cancelButton, 2, 2);

            // This must run after the text box is created, because the NbFile setter writes
            // straight into _fileValueText. For nbfile 3 the box shows "3". Running it before
            // _fileValueText is assigned would throw a NullReferenceException.
            NbFile = nbfile.ToString();
            this.SetControl(tableLayout);
        }

        /// <summary>
        /// The value is returned as raw text, not parsed. An entry such as "abc" or "" comes back
        /// unchanged, and any conversion to a number is left to the caller.
        /// </summary>
        public string NbFile
        {
            get
            {
                return _filevalue;
            }
            set
            {
                _fileValueText.Text = value;
            }
        }

        private void btnOK_Click(object sender, EventArgs args)
        {
            this.DialogResult = DialogResult.OK;

            // The text is captured before Hide so that it can still be read after the dialog is
            // dismissed.
            _filevalue = _fileValueText.Text;
            this.Hide();
        }

        private void btnCancel_Click(object sender, EventArgs args)
        {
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
