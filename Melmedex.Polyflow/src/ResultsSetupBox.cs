/*
 * Modal dialog for choosing how a Polyflow solution restarts and which upstream results, restart
 * and CSV files it uses. The constructor builds the import-option list from only those modes whose
 * file kinds exist. It also fills one combo per file kind and preselects the current mode and
 * keys. Changing the option calls HideOrShow, which shows just the combos that mode needs. OK
 * copies the option text and the needed file names into private fields and sets the rest to
 * "<undefined>". Callers read restartMode and the current key properties afterwards; until OK is
 * clicked these return SingleResultFile and null.
 */
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;
using Melmedex.Core;
using Melmedex.Core.Locale;

namespace Melmedex.Polyflow
{
    class ResultsSetupBox : Dialog
    {

        //-------------
        // INITIALIZING
        //-------------

        private ComboBox _optValueList;
        /// <summary>
        /// Set only in btnOK_Click, and restartMode maps it back to an enum by exact text
        /// comparison. Any change to an option string must therefore be made in AddItem,
        /// HideOrShow, btnOK_Click and restartMode together.
        /// </summary>
        private string _optValue;

        private ComboBox _resfileValueList;
        private string _resfileValue;
        /// <summary>
        /// Each _has flag is false when the first entry of the matching list is the
        /// "&lt;undefined&gt;" marker, meaning no file of that kind exists upstream.
        /// </summary>
        private bool _hasResult;

        private ComboBox _rstfileValueList;
        private string _rstfileValue;
        private bool _hasRestart;

        private ComboBox _csvfileValueList;
        private string _csvfileValue;
        private bool _hasCsv;
        /// <summary>
        /// Each of the three lists must hold at least one entry, because element 0 is read; a list
        /// whose first entry is "&lt;undefined&gt;" counts as empty. The three current keys
        /// preselect matching combo entries, and restartMode preselects the initial import option.
        /// </summary>
        public ResultsSetupBox(List<string> resultList, List<string> restartList, List<string> csvList, string currentResultKey , string currentRestartKey, string currentCsvKey, PolyflowSolution.SolverRestartModeEnum restartMode)
        {
            // Dialog creation
            //
            this.Text = Message.Format("Select results in the following lists");
            this.Size = new Melmedex.UI.Toolkit.Drawing.Size(600, 200);

            Style = DialogStyle.Modal;

            // Setup variables
            //
            _hasRestart = restartList[0] != "<undefined>";
            _hasResult = resultList[0] != "<undefined>";
            _hasCsv = csvList[0] != "<undefined>";

            //Tables creation
            //
            TableLayoutPanel meltTablePanel = new TableLayoutPanel();
            meltTablePanel.Columns.Add(TableLayoutSizeType.Percent, 150);
            meltTablePanel.Columns.Add(TableLayoutSizeType.Absolute, 30);
            meltTablePanel.Columns.Add(TableLayoutSizeType.Absolute, 30);

            // Five rows are added, matching the first placement index, 0 to 4, used for the
            // controls below.
            meltTablePanel.Rows.Add(TableLayoutSizeType.Absolute, (float)20);
            meltTablePanel.Rows.Add(TableLayoutSizeType.Absolute, (float)20);
            meltTablePanel.Rows.Add(TableLayoutSizeType.Absolute, (float)20);
            meltTablePanel.Rows.Add(TableLayoutSizeType.Absolute, (float)20);
            meltTablePanel.Rows.Add(TableLayoutSizeType.Absolute, (float)20);


            Label label1 = new Label(Message.Format("Import option:"));

            meltTablePanel.Controls.Add(label1, 0, 0);

            // indexData counts the options added so far, so an option's position depends on which
            // file kinds exist. For example, results and restart files without CSV give single
            // results file at 0, results plus restart at 1 and list of results at 2. A restartMode
            // of CombineResultRestartFiles then selects index 1. If restartMode matches no added
            // option, no index is set here.
            int indexData = -1;
            _optValueList = new ComboBox();

            // Restart with a single Polyflow results file
            //
            if (_hasResult)
            {
                _optValueList.AddItem("Restart with a single Polyflow results file");
                indexData++;
                // NONE also maps to this option, so a solution with no prior restart mode defaults
                // to a single results file when one exists.
                if (restartMode == PolyflowSolution.SolverRestartModeEnum.NONE || restartMode == PolyflowSolution.SolverRestartModeEnum.SingleResultFile)
                    _optValueList.SelectedIndex = indexData;
            }

            // Restart with a single Polyflow CSV file
            //
            if (_hasCsv)
            {
                _optValueList.AddItem("Restart with a single Polyflow CSV file");
                indexData++;
                if (restartMode == PolyflowSolution.SolverRestartModeEnum.SingleCsvFile)
                    _optValueList.SelectedIndex = indexData;
            }

            // Restart with a single Polyflow results file and an Melmedex restart file
            // 
            if (_hasResult && _hasRestart)
            {
                // Combined modes are offered only when both of their file kinds exist.
                _optValueList.AddItem("Restart with Polyflow results and restart files");
                indexData++;
                if (restartMode == PolyflowSolution.SolverRestartModeEnum.CombineResultRestartFiles)
                    _optValueList.SelectedIndex = indexData;
            }

            // Restart with a single Polyflow CSV file and an Melmedex restart file
            // 
            if (_hasCsv && _hasRestart)
            {
                _optValueList.AddItem("Restart with Polyflow CSV and restart files");
                indexData++;
                if (restartMode == PolyflowSolution.SolverRestartModeEnum.CombineCsvRestartFiles)
                    _optValueList.SelectedIndex = indexData;
            }


            // Restart with a list of Polyflow results files
            // 
            if (_hasResult)
            {
                _optValueList.AddItem("Restart with a list of Polyflow results files (for transient mixing tasks only!)");
                indexData++;
                if (restartMode == PolyflowSolution.SolverRestartModeEnum.ManyResultFiles)
                    _optValueList.SelectedIndex = indexData;
            }

            // Restart with a list of Polyflow CSV files
            // 
            if (_hasCsv )
            {
                _optValueList.AddItem("Restart with a list of Polyflow CSV files (for conversion of a list of Polyflow CSV files)");
                indexData++;
                if (restartMode == PolyflowSolution.SolverRestartModeEnum.ManyCsvFiles)
                    _optValueList.SelectedIndex = indexData;
            }

            // Initialize the fields from CSV files
            // 
            if (_hasCsv)
            {
                // Offered only when CSV files exist, although on OK this option records no file
                // name at all.
                _optValueList.AddItem("Initialize fields from CSV file(s)");
                indexData++;
                if (restartMode == PolyflowSolution.SolverRestartModeEnum.InitializationFromCsvFiles)
                    _optValueList.SelectedIndex = indexData;
            }


            // Attached after the initial selection is set; the first layout comes from the
            // explicit HideOrShow call at the end of the constructor.
            _optValueList.SelectionChanged += new ComboBoxSelectionChangedEventDelegate(_opt_CurrentSelectionChanged);

            meltTablePanel.Controls.Add(_optValueList, 0, 1, 1, 2);
            //
            //------------------------
            // Restart file table panel
            //-------------------------
            //

            Label rstLabel1 = new Label(Message.Format("Select restart file:"));

            meltTablePanel.Controls.Add(rstLabel1, 1, 0);

            _rstfileValueList = new ComboBox();

            // With no restart files the combo still gets a single "<undefined>" entry but is not
            // placed in the panel. A label is shown instead, and OK then reads "<undefined>" from
            // the combo.
            if (restartList[0] == "<undefined>")
            {
                Label rstLabel2 = new Label(Message.Format("no restart file found upstream"));
                meltTablePanel.Controls.Add(rstLabel2, 1, 1);
                _rstfileValueList.AddItem("<undefined>");
                _rstfileValueList.SelectedIndex = 0;
            }
            else
            {
                int index = 0;
                foreach (string value in restartList)
                {
                    _rstfileValueList.AddItem(value);
                    // If several entries equal currentRestartKey the last one wins; if none match,
                    // no entry is preselected.
                    if (value == currentRestartKey) _rstfileValueList.SelectedIndex = index;

                    index++;
                }
                meltTablePanel.Controls.Add(_rstfileValueList, 1, 1, 1, 2);
            }

            //
            //------------------------
            // Results File panel
            //------------------------
            //

            Label resLabel1 = new Label(Message.Format("Select results file:"));

            meltTablePanel.Controls.Add(resLabel1, 2, 0);

            _resfileValueList = new ComboBox();

            // Same pattern as for restart files: an unplaced combo holding a placeholder entry,
            // plus a label, when nothing exists upstream.
            if (resultList[0] == "<undefined>")
            {
                Label resLabel2 = new Label(Message.Format("no results file found upstream"));
                meltTablePanel.Controls.Add(resLabel2, 2, 1);
                _resfileValueList.AddItem("<undefined>");
                _resfileValueList.SelectedIndex = 0;
            }
            else
            {
                int index = 0;
                foreach (string value in resultList)
                {
                    _resfileValueList.AddItem(value);
                    // Preselects the entry equal to currentResultKey, taking the last one when
                    // there are duplicates.
                    if (value == currentResultKey) _resfileValueList.SelectedIndex = index;
                    index++;
                }

                meltTablePanel.Controls.Add(_resfileValueList, 2, 1, 1, 2);
            }


            //
            //------------------------
            // CSV File panel
            //------------------------
            //

            Label csvLabel1 = new Label(Message.Format("Select CSV file:"));

            meltTablePanel.Controls.Add(csvLabel1, 3, 0);

            _csvfileValueList = new ComboBox();

            // Same pattern again for CSV files, keyed by currentCsvKey.
            if (csvList[0] == "<undefined>")
            {
                Label csvLabel2 = new Label(Message.Format("no csv file found upstream"));
                meltTablePanel.Controls.Add(csvLabel2, 3, 1);
                _csvfileValueList.AddItem("<undefined>");
                _csvfileValueList.SelectedIndex = 0;
            }
            else
            {
                int index = 0;
                foreach (string value in csvList)
                {
                    _csvfileValueList.AddItem(value);
                    if (value == currentCsvKey) _csvfileValueList.SelectedIndex = index;
                    index++;
                }

                meltTablePanel.Controls.Add(_csvfileValueList, 3, 1, 1, 2);
            }

            //
            //------------------------
            // OK/Cancel button panel
            //------------------------
            //
            Button okButton = new Button("&OK");
            // The OK and Cancel handlers are the only places in this class that set DialogResult.
            okButton.Click += new EventDelegate(btnOK_Click);
            meltTablePanel.Controls.Add(okButton, 4, 1);

            Button cancelButton = new Button("&Cancel");
            cancelButton.Click += new EventDelegate(btnCancel_Click);
            meltTablePanel.Controls.Add(cancelButton, 4, 2);

            // Applies the visibility for the preselected option before the panel becomes the
            // dialog's content.
            HideOrShow();
            SetControl(meltTablePanel);

        }



        //-------------
        // RESULT HANDLING
        //-------------
        public PolyflowSolution.SolverRestartModeEnum restartMode
        {
            get
            {

                // Compares against the same texts used when the options were added. Anything
                // unmatched, including null before OK and the single-results text itself, falls
                // through to SingleResultFile.
                if (_optValue ==  "Restart with a single Polyflow CSV file")
                    return PolyflowSolution.SolverRestartModeEnum.SingleCsvFile;
                else if (_optValue ==  "Restart with Polyflow results and restart files")
                    return PolyflowSolution.SolverRestartModeEnum.CombineResultRestartFiles;
                else if (_optValue ==  "Restart with Polyflow CSV and restart files")
                    return PolyflowSolution.SolverRestartModeEnum.CombineCsvRestartFiles;
                else if (_optValue ==  "Restart with a list of Polyflow CSV files (for conversion of a list of Polyflow CSV files)")
                    return PolyflowSolution.SolverRestartModeEnum.ManyCsvFiles;
                else if (_optValue ==  "Restart with a list of Polyflow results files (for transient mixing tasks only!)")
                    return PolyflowSolution.SolverRestartModeEnum.ManyResultFiles;
                else if (_optValue == "Initialize fields from CSV file(s)")
                    return PolyflowSolution.SolverRestartModeEnum.InitializationFromCsvFiles;

                return PolyflowSolution.SolverRestartModeEnum.SingleResultFile;
            }
            
        }

        /// <summary>
        /// Results file chosen at OK; it is "&lt;undefined&gt;" when the chosen mode uses no
        /// results file, and null before OK.
        /// </summary>
        public string currentResultKey
        {
            get { return _resfileValue; }
        }
          
         /// <summary>
         /// Restart file chosen at OK; it is set only for the two combined modes and is
         /// "&lt;undefined&gt;" otherwise.
         /// </summary>
         public string currentRestartKey
        {
            get { return _rstfileValue; }
        }
        /// <summary>
        /// CSV file chosen at OK; it is "&lt;undefined&gt;" for the result-only modes and for field
        /// initialization.
        /// </summary>
        public string currentCsvKey
        {
            get { return _csvfileValue; }
        }

        /// <summary>
        /// Shows only the file combos that btnOK_Click reads for the selected option, and field
        /// initialization hides all three. An option text that matches no branch leaves visibility
        /// unchanged.
        /// </summary>
        private void HideOrShow()
        {
            if (_optValueList.SelectedText == "Initialize fields from CSV file(s)")
            {
                _resfileValueList.Visible = false;
                _csvfileValueList.Visible = false;
                _rstfileValueList.Visible = false;
            }
            else if (_optValueList.SelectedText == "Restart with a single Polyflow results file" || _optValueList.SelectedText == "Restart with a list of Polyflow results files (for transient mixing tasks only!)")
            {
                _csvfileValueList.Visible = false;
                _rstfileValueList.Visible = false;
                _resfileValueList.Visible = true;
            }
            else if (_optValueList.SelectedText ==  "Restart with a single Polyflow CSV file" || _optValueList.SelectedText == "Restart with a list of Polyflow CSV files (for conversion of a list of Polyflow CSV files)")
            {
                _resfileValueList.Visible = false;
                _rstfileValueList.Visible = false;
                _csvfileValueList.Visible = true;
            }
            else if (_optValueList.SelectedText ==  "Restart with Polyflow results and restart files")
            {
                _csvfileValueList.Visible = false;
                _rstfileValueList.Visible = true;
                _resfileValueList.Visible = true;
            }
            else if (_optValueList.SelectedText == "Restart with Polyflow CSV and restart files")
            {
                _resfileValueList.Visible = false;
                _rstfileValueList.Visible = true;
                _csvfileValueList.Visible = true;
            }

        }

        //-------------
        // EVENT HANDLING
        //-------------

       
        private void _opt_CurrentSelectionChanged(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
             // Recomputes combo visibility each time the import option changes.
             HideOrShow();
        }

        /// <summary>
        /// Stores the option text and, per option, the selected file names or "&lt;undefined&gt;",
        /// using the same branch order as HideOrShow. If the text matches no branch, the three file
        /// fields keep their previous values, which are null on a first OK.
        /// </summary>
        private void btnOK_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            DialogResult = DialogResult.OK;

            _optValue = _optValueList.SelectedText;
            if (_optValueList.SelectedText == "Initialize fields from CSV file(s)")
            {
                _resfileValue = "<undefined>";
                _rstfileValue = "<undefined>";
                _csvfileValue = "<undefined>";
            }
            else if (_optValueList.SelectedText == "Restart with a single Polyflow results file" || _optValueList.SelectedText == "Restart with a list of Polyflow results files (for transient mixing tasks only!)")
            {
                _resfileValue = _resfileValueList.SelectedText;
                _rstfileValue = "<undefined>";
                _csvfileValue = "<undefined>";

            }
            else if (_optValueList.SelectedText == "Restart with a single Polyflow CSV file" || _optValueList.SelectedText == "Restart with a list of Polyflow CSV files (for conversion of a list of Polyflow CSV files)")
            {
                _resfileValue = "<undefined>";
                _rstfileValue = "<undefined>";
                _csvfileValue = _csvfileValueList.SelectedText;

            }
            else if (_optValueList.SelectedText ==  "Restart with Polyflow results and restart files")
            {
                _resfileValue = _resfileValueList.SelectedText;
                _rstfileValue = _rstfileValueList.SelectedText;
                _csvfileValue = "<undefined>";

            }
            else if (_optValueList.SelectedText ==  "Restart with Polyflow CSV and restart files")
            {
                _resfileValue = "<undefined>";
                _rstfileValue = _rstfileValueList.SelectedText;
                _csvfileValue = _csvfileValueList.SelectedText;

            }



            
            // OK hides the dialog while Cancel closes it; in both cases the stored fields remain
            // available to the caller.
            Hide();
        }

        private void btnCancel_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            // Cancel leaves the stored fields untouched, so restartMode and the keys still reflect
            // the last OK or their initial fallback values.
            DialogResult = DialogResult.Cancelled;
            Close();
        }

        /// <summary>
        /// Only defers to the base Dialog; nothing extra happens on close.
        /// </summary>
        protected override void OnBeforeClose(Melmedex.UI.Toolkit.WindowCloseEventArgs args)
        {
            base.OnBeforeClose(args);
        }

        protected override void OnClosed(Melmedex.UI.Toolkit.EventArgs args)
        {
            base.OnClosed(args);
        }
    }
}
