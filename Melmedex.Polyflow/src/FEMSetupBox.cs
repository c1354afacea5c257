/*
 * A dialog that shows a step count and an upper time/evolution limit in editable text boxes and,
 * on OK, captures both texts for the caller. The constructor fills the boxes through the MaxStep
 * and Smax setters. The getters, however, return only what btnOK_Click copied, so values read
 * before any OK are null. Both values remain strings; any parsing is up to the caller.
 */
using System;

using Melmedex.Core.Locale;

using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;


namespace Melmedex.Polyflow
{
    class FEMSetupBox : Dialog
    {
        #region fields

        // Some text fields to monitor users inputs
        TextBox _nbStepValueText, _SmaxValueText;

        /// <summary>
        /// Snapshots of the two text boxes, taken only when OK is clicked.
        /// </summary>
        string _nbstepvalue;
        string _smaxvalue;

        #endregion

        #region constructors

        public FEMSetupBox(String tasktype, Int32 nbStep, Double smax)
        {

            /*
             * Init field:
             * 
             * Sets modif for input file.
             * 
             */
            Text = Message.Format("Enter Setup Values for this {0} Task", tasktype);
            Size = new Size(325, 160);

            Style = DialogStyle.CloseButton | DialogStyle.Resizeable;

            // 0) Create and configure layout and add it to dialog
            TableLayoutPanel layout = new TableLayoutPanel();
            layout.Columns.Add(TableLayoutSizeType.Pixel, 200);
            layout.Columns.Add(TableLayoutSizeType.Pixel, 50);
            layout.Columns.Add(TableLayoutSizeType.Pixel, 50);
            layout.Rows.Add(TableLayoutSizeType.Percent, 25);
            layout.Rows.Add(TableLayoutSizeType.Percent, 25);
            layout.Rows.Add(TableLayoutSizeType.Percent, 25);
            layout.Rows.Add(TableLayoutSizeType.Percent, 25);

            // 1) Max step info
            Label _stepLabel = new Label(Message.Format("Maximum number of steps:"));
            layout.Controls.Add(_stepLabel, 0, 0);
            _nbStepValueText = new TextBox();
            layout.Controls.Add(_nbStepValueText, 0, 1, 1, 2);

            // 2)  Upper time/evolution limit
            Label _slimitLabel = new Label(Message.Format("Upper time/evolution limit:"));
            layout.Controls.Add(_slimitLabel, 1, 0);
            _SmaxValueText = new TextBox();
            layout.Controls.Add(_SmaxValueText, 1, 1, 1, 2);

            // 3) Continuation?
            Label continueLabel = new Label(Message.Format("Do you want to continue the calculation with this new setup?"));
            layout.Controls.Add(continueLabel, 2, 0);

            // 4) Button Ok
            Button okButton = new Button("&OK");
            okButton.Click += new EventDelegate(btnOK_Click);
            layout.Controls.Add(okButton, 3, 1);

            // 5) Button Cancel
            Button cancelButton = new Button("&Cancel");
            cancelButton.Click += new EventDelegate(btnCancel_Click);
            layout.Controls.Add(cancelButton, 3, 2);

            // add TextBox for input
            this.MaxStep = nbStep.ToString();
            this.Smax = smax.ToString(); 

            SetControl(layout);
        }
        #endregion

        #region properties

        /// <summary>
        /// The setter and getter use different storage: setting fills the text box, while getting
        /// returns the text captured on OK. A value that is set is therefore not read back until OK
        /// is clicked.
        /// </summary>
        public String MaxStep
        {
            get { return _nbstepvalue; }
            set { _nbStepValueText.Text = value; }
        }

        public String Smax
        {
            get { return _smaxvalue; }
            set { _SmaxValueText.Text = value; }
        }

        #endregion

        #region events

        void btnOK_Click(object sender, EventArgs args)
        {
            DialogResult = DialogResult.OK;

            // The texts are copied exactly as typed, with no validation.
            _nbstepvalue = _nbStepValueText.Text;
            _smaxvalue = _SmaxValueText.Text;
            Hide();
        }

        void btnCancel_Click(object sender, EventArgs args)
        {
            // Cancel leaves the captured fields untouched, so the getters keep returning null or
            // the values from an earlier OK.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void OnBeforeClose(WindowCloseEventArgs args)
        {
            base.OnBeforeClose(args);
        }

        protected override void OnClosed(EventArgs args)
        {
            base.OnClosed(args);
        }
        #endregion
    }
}
