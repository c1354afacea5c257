/*
 * Imports a Fluent mesh file into a Polydata setup by driving the Polydata convert menu in batch.
 * Execute first resolves the setup container and run-control object and runs InitSetupPreferences.
 * It then backs up existing .msh files, copies the source into the Inputs folder and writes a
 * convert.cons answer script. Finally it starts the external process and waits on its mesh and log
 * outputs. A missing object or folder ends the command silently, but InitSetupPreferences has
 * already run by the time the folders are checked.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Polyflow
{
    [CommandAttribute("ConvertFluentFile", Namespace = "Polyflow", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "ConvertFluentFile")]
    public partial class ConvertFluentFile : ICommand
    {
        [ParameterAttribute]
        public DataContainerReference SetupContainer;
        [ParameterAttribute]
        public string FluentFilePath;

        #region ICommand Members

        public void Execute(IFullContext context)
        {
            // Get the container
            PFLContainer data = (Utilities.GetContainerObject(SetupContainer, context, Addin.polyflowDatContainerKey) as PFLContainer);
            if (data == null)
                return;
            PolydataRc rc = (Utilities.GetPolydataRcObject(SetupContainer, context) as PolydataRc);
            if (rc == null)
                return;
            // init the project and create directories and copy files if necessary
            InitSetupPreferences.InvokeAndWait(context, SetupContainer);

            string containerPath = rc.GetWorkingDirectory(context);

            if (!Directory.Exists(containerPath))
                return;
            string polydataPath = Path.Combine(containerPath, "Inputs");
            if (!Directory.Exists(polydataPath))
                return;
            
            // rename and delete all existing files that may confuse the DATA program
            string extension = ".msh";
            Melmedex.Polyflow.Addin.BackupFiles(context, containerPath, extension);
            //get fileName from FluentFile
            string fluentFileName = System.IO.Path.GetFileName(FluentFilePath);
            // if name includes spaces : be reasonable : replace the spaces by _
            string strOld = " ";
            string strNew = "_";
            // For example, "my mesh.cas" is copied as "my_mesh.cas". Only the copy's name changes,
            // and FluentFilePath itself is left as given.
            if (fluentFileName.Contains(strOld))
                fluentFileName = fluentFileName.Replace(strOld, strNew);
            string FileName = Path.Combine(polydataPath, fluentFileName);
            // The copy is skipped when FileEquals reports the two files equal. Otherwise any
            // existing file of that name in Inputs is overwritten.
            bool isSame = Utilities.FileEquals(FluentFilePath, FileName);
            if (!isSame)
                File.Copy(FluentFilePath, FileName, true);
            // The script names the mesh relative to the working directory, which is also where the
            // process is started.
            string ExistingFile = Melmedex.Polyflow.Utilities.Absolute2RelativePath(containerPath, FileName);
            string convert = "convert.cons";
            string convertLog = "convert.log";
            string convertedMsh = "convert.msh";
            string convertMshPath = Path.Combine(containerPath, convertedMsh);
            // Old outputs and script are removed first, so the convert.msh and convert.log handed
            // to JoinConvert can only come from this run.
            if (File.Exists(convertMshPath))
                File.Delete(convertMshPath);
            string convertLogPath = Path.Combine(containerPath, convertLog);
            if (File.Exists(convertLogPath))
                File.Delete(convertLogPath);
            string convertPath = Path.Combine(containerPath, convert);
            if (File.Exists(convertPath))
                File.Delete(convertPath);
            StreamWriter convertWriter = new StreamWriter(convertPath);
            // Each line is read as one answer to the convert menu: two fixed entries, the input
            // path, the output name, a blank line, then four STOP lines.
            convertWriter.WriteLine(4);
            convertWriter.WriteLine(7);
            convertWriter.WriteLine(ExistingFile);
            convertWriter.WriteLine(convertedMsh);
            convertWriter.WriteLine();
            convertWriter.WriteLine("STOP");
            convertWriter.WriteLine("STOP");
            convertWriter.WriteLine("STOP");
            convertWriter.WriteLine("STOP");
            // The writer is closed before the process starts so that the whole script is on disk
            // when the menu reads it.
            convertWriter.Close();
            //launch the convert menu
            List<string> options = new List<string>();
            options.Add("-CONV");
            // The "<" and ">" entries pair convert.cons as the menu's input and convert.log as its
            // output.
            options.Add("<");
            options.Add(convert);
            options.Add(">");
            options.Add(convertLog);
            try
            {
                PolyflowCommunicator comm = new PolyflowCommunicator(data);
                comm.Start("polydata-menus-convert", containerPath, options, context);
                comm.JoinConvert(convertMshPath, convertLogPath, context);
            }
            catch (Exception)
            {
                // Errors from creating the communicator, Start or JoinConvert reach the caller
                // unchanged.
                throw;
            }
        }
        #endregion
    }
}
