/*
 * A dialog that lets the user pick another system and then one of its generated files, and on OK
 * exposes the file's absolute path and a type tag. Choosing a system in the first combo box
 * refills the second from Addin.getGeneratedFiles, and the name-to-reference map is kept in _dict.
 * OK looks the chosen name up in that map, joins the project directory with the file's relative
 * location, and sets currentFile and filetype. Callers read these properties after the dialog
 * returns; Cancel, and OK without a matched file, leave an empty path and "NoFileSelected".
 */
using System;
using System.Collections.Generic;
using System.IO;


using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.Polyflow;


using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;

namespace Melmedex.Polyflow
{
    class CopyFilesBox : Dialog
    {
        #region fields

        /*  Some objects are declared to monitor the user entry :
         * 
         * _optValueList    : Contain the name of all available editors, in an ordered way.
         * 
         * _fileValueList    : Contain the name of all selectable files.
         * 
         * */

        ComboBox _optValueList, _fileValueList;

        /// <summary>
        /// Absolute path of the chosen file. It is null until a selection change or button click
        /// assigns it, and empty unless OK finds a match.
        /// </summary>
        string _fileValue;
        /// <summary>
        /// Type tag returned by filetype: "NoFileSelected", "SelectMeshFile" or "SelectAnyFile".
        /// </summary>
        string _typeSelected;

        IProtectedContext _context;

        /// <summary>
        /// _availableSystems maps display names of the other systems to their references. _dict
        /// maps the generated file names of the last loaded system to their references and is
        /// replaced on each successful system change.
        /// </summary>
        Dictionary<string, DataReference> _availableSystems, _dict;

        #endregion

        #region constructors

        public CopyFilesBox(IProtectedContext context, DataReference system)
        {
            _context = context;

            /*
             * Init field:
             * 
             * Sets text field, layout, and adds Ok and Cancel buttons
             */
            _availableSystems = Addin.GetAllSystemsExceptCurrentOne(context, system);
            // Starts empty, so OK pressed before any system is chosen finds no key and leaves no
            // file selected.
            _dict = new Dictionary<string, DataReference>();
            _typeSelected = "NoFileSelected";

            Text = Message.Format("Copy a file in the following list");
            Size = new Size(600, 135);
            Style = DialogStyle.CloseButton | DialogStyle.Resizeable;

            // 0) Create and configure layout and add it to dialog
            TableLayoutPanel layout = new TableLayoutPanel();
            layout.Columns.Add(TableLayoutSizeType.Pixel, 150);
            layout.Columns.Add(TableLayoutSizeType.Percent, 30);
            layout.Columns.Add(TableLayoutSizeType.Percent, 30);
            layout.Rows.Add(TableLayoutSizeType.Percent, 33);
            layout.Rows.Add(TableLayoutSizeType.Percent, 34);
            layout.Rows.Add(TableLayoutSizeType.Percent, 33);

            // 1) List of available systems
            Label _optLabel = new Label(Message.Format("Select a system:"));
            layout.Controls.Add(_optLabel, 0, 0);
            _optValueList = new ComboBox();
            _optValueList.AddItem("<undefined>");
            _optValueList.SelectedIndex = 0;
            // With no systems, the message is added and selected as item 1. Because it is not a
            // key of _availableSystems, picking it loads no files.
            if (_availableSystems.Count == 0)
            {
                _optValueList.AddItem("No Polyflow system found with generated files!");
                _optValueList.SelectedIndex = 1;
            }
            else
            {
                foreach (KeyValuePair<string, DataReference> keyValue in _availableSystems)
                {
                    _optValueList.AddItem(keyValue.Key);
                }
            }
            _optValueList.SelectionChanged += new ComboBoxSelectionChangedEventDelegate(_opt_CurrentSelectionChanged);
            layout.Controls.Add(_optValueList, 0, 1, 1, 2); 
            
            // 2)  Relative file path
            Label fileLabel = new Label(Message.Format("Select one file:"));
            layout.Controls.Add(fileLabel, 1, 0);
            _fileValueList = new ComboBox();
            string defaultName = "<undefined>";
            _fileValueList.AddItem(defaultName);
            _fileValueList.SelectedIndex = 0;
            layout.Controls.Add(_fileValueList, 1, 1, 1, 2);

            // 3) Button Ok
            Button okButton = new Button("&OK");
            okButton.Click += new EventDelegate(btnOK_Click);
            layout.Controls.Add(okButton, 2, 1);

            // 4) Button Cancel
            Button cancelButton = new Button("&Cancel");
            cancelButton.Click += new EventDelegate(btnCancel_Click);
            layout.Controls.Add(cancelButton, 2, 2);

            SetControl(layout);
        }
        #endregion

        #region properties
        public string currentFile
        {
            get { return _fileValue; }
        }

        public string filetype
        {
            get { return _typeSelected; }
        }

        #endregion

        #region events

        // Update the combox field displaying all proposed files

        void _opt_CurrentSelectionChanged(object sender, EventArgs args)
        {

            // The file list is rebuilt from scratch and the previous choice is reset, so a file
            // chosen under a former system does not carry over into OK.
            _fileValueList.Clear();
            string defaultName = "<undefined>";
            _fileValueList.AddItem(defaultName);
            _fileValueList.SelectedIndex = 0;
            _fileValue = "";
            _typeSelected = "NoFileSelected";

            string currentSelection = _optValueList.SelectedText;

            // The "<undefined>" entry and the no-system message are not keys here, so they skip
            // the lookup and leave only the placeholder in the file list.
            if (_availableSystems.ContainsKey(currentSelection) && !currentSelection.Contains("<undefined>"))
            {
                // We get the selected system reference
                DataReference systemRef = _availableSystems[currentSelection];
                // Replacing _dict makes btnOK_Click resolve names against this system's files
                // only.
                _dict = Addin.getGeneratedFiles(_context, systemRef);

                // We get the list of generated files
                foreach (KeyValuePair<string, DataReference> keyValue in _dict)
                {
                    _fileValueList.AddItem(keyValue.Key);
                }

            }
            _fileValueList.Refresh();
        }



        void btnOK_Click(object sender, EventArgs args)
        {
            // DialogResult is OK even when no file matches; callers tell the cases apart through
            // filetype.
            DialogResult = DialogResult.OK;
            _fileValue = "";
            _typeSelected = "NoFileSelected";

            // We get the file name
            string currentSelectionFl = _fileValueList.SelectedText;

            // The selected text serves as the key. The placeholder is never a key, so OK with it
            // selected keeps the reset values.
            if (_dict.ContainsKey(currentSelectionFl) && !currentSelectionFl.Contains("<undefined>"))
            {
                
                DataReference fileRef = _dict[currentSelectionFl];
             

                if (fileRef != null)
                {
                    string projectDirectory = _context.Project.FileManager.GetProjectDirectoryPath();
                    // The query result is joined to the project directory; for example, D:\proj
                    // and "sys\out.msh" give D:\proj\sys\out.msh.
                    string _relativeFilePath = GetFileRelativeLocationQuery.InvokeAndWait(_context, fileRef);

                    _fileValue = Path.Combine(projectDirectory, _relativeFilePath);

                    // The tag is chosen by name alone. "Mesh1.msh" gives "SelectMeshFile", while
                    // other casings such as "MESH" fall through to "SelectAnyFile".
                    if (currentSelectionFl.Contains("mesh") || currentSelectionFl.Contains("Mesh"))
                        _typeSelected = "SelectMeshFile";
                    else
                        _typeSelected = "SelectAnyFile";
                }
            }
            // OK hides the dialog rather than closing it; the results stay in the fields for the
            // properties to return.
            Hide();
        }


        void btnCancel_Click(object sender, EventArgs args)
        {
            // Cancel resets the results before closing, so a choice from an earlier OK is not
            // reported.
            _fileValue = "";
            _typeSelected = "NoFileSelected";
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
