using System;
using System.IO;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Threading;
using Melmedex.Addins.Infrastructure.Threading.Base;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;

//Type-specific imports
using Melmedex.Core.Locale;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// This class represents the Polydata preference file (RC file) of a system.
    /// </summary>
    [DataEntity("PolydataPreference", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Basic, DeprecatedAlias = "PolydataRc")]
    internal class PolydataRc : RunablePFLDataObject
    {
       
        /// <summary>
        /// The name used when registering this class in the DataEntity attribute.
        /// </summary>
       public const string Type = "PolydataPreference";

        /// <summary>
        /// PA3RC Configuration File
        /// </summary>
        [Spec(Label = "File", Access = SpecAccess.ReadOnly)]
        public DataReference File;


        /// <summary>
        /// Started with the launch-default flag set in both constructors, so every instance can run
        /// polypref before any other setup.
        /// </summary>
        private PolyflowCommunicator _communicator;
        /// <summary>
        /// SHA-1 of the preference file taken when the add-in last wrote or launched an edit of it;
        /// CompareHashCodes tells outside edits apart from the add-in's own.
        /// </summary>
        private string _OldHashCode;
        [Spec(Label="OldHashCode",Exposure=ExposureLevel.Intermediate)]
    public string OldHashCode
    {
      get { return _OldHashCode; }
      set { _OldHashCode = value; }
    }

        public string getPA3RCFileName(IQueryContext context)
        {
            // A null File means InitFile has not run yet or ResetRc cleared it; callers treat a
            // null or empty name as "no preference file".
            if (File == null)
            {
                return null;
            }
            using (context.ContainerReadLock(File.Container))
            {
                return (string)context.Project.GetProperty(File, "Location");
            }
        }

        //*****************
        // CTORS
        //*****************
        //For Journalling
        public PolydataRc(DataObjectContainer container)
            : base(container)
        {
           _communicator = new PolyflowCommunicator(container,true);
        }

        //User CTOR
        public PolydataRc(string name, DataObjectContainer container)
            : base(container)
        {
           _communicator = new PolyflowCommunicator(container,true);
        }

        //*****************
        // Queries
        //*****************
        public string systemID="";
    
        /// <summary>
        /// This method returns the working directory of the system that will be used
        /// for configuration, inputs and outputs files.
        /// Is called when:
        ///  * the user set "Preferences"
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public string InitWorkingDirectory(IFullContext context)
        {
            // The directory is keyed by the system's unique directory name; with no enclosing
            // system, systemID is used, and it starts out empty.
            DataReference system = Addin.findSystemIncludingObject(context, Container.ContainerReference);

            string systemName = "";

            if (system != null)
            {
                using (context.ContainerReadLock(system.Container))
                {
                    systemName = (string)context.Project.GetProperty(system, "UniqueSystemDirectoryName");
                }
            }
            else {
                systemName = this.systemID;
            }
            string WD = context.Project.FileManager.GetActiveAddinDirectoryPath(systemName, "PFL");

            // Working, Inputs and Outputs directories are created only when missing, so calling
            // this again keeps existing files.
            if (!Directory.Exists(WD))
            {
                Directory.CreateDirectory(WD);
            }
            //____create input and output directories

            string inputDir = Path.Combine(WD, "Inputs");
            if (!Directory.Exists(inputDir))
            {
                Directory.CreateDirectory(inputDir);
            }

            string outputDir = Path.Combine(WD, "Outputs");
            if (!Directory.Exists(outputDir))
            {
                Directory.CreateDirectory(outputDir);
            }

            Console.WriteLine(" in PolydataPreference : ");
            Console.WriteLine("   SystemID is ....... : {0}", systemName);
            Console.WriteLine("   WorkingDirectory is : {0}", WD);

            return WD;
        }

        /// <summary>
        /// Method which initialize a .p3rc file to store the settings.
        /// This method should be called with the context of the "set preference"
        /// Called once, is called when:
        ///  * the user set "Preferences"
        /// </summary>
        /// <param name="context"></param>
        public void InitFile(IFullContext context)
        {
            // The working directory is prepared even when a file is already set, so the folders
            // exist on every call.
            string WD = InitWorkingDirectory(context);
            if (!string.IsNullOrEmpty(getPA3RCFileName(context)))
            {
                return;
            }
		string fileName = "config_polydata.p3rc";
            string rcFilename = Path.Combine(WD, fileName);
            // The file on disk must hold content before it is registered, since polypref is run on
            // it to fill in defaults.
            ModifyRCFileIfEmpty(context, WD, rcFilename, fileName);

            DataReference fileType = Melmedex.Core.FileManagement.Queries.GetFileTypeQuery.InvokeAndWait(context, "PolyflowRC");
            DataReference fileObj = Melmedex.Core.FileManagement.Queries.GetRegisteredFileQuery.InvokeAndWait(context,rcFilename);
            // An already registered file is reused, so the same path is never registered twice.
            if (fileObj == null)
            {
               fileObj = Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(context, rcFilename, null, fileType);
            }
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                this.SetProperty("File", fileObj);
            }
		Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(context, fileObj, Container.ContainerReference);
            // The hash is stored only after the file exists and is linked, so the first comparison
            // starts from the defaults.
            UpdateHashCode(context);
        }

        public string GetWorkingDirectory(IQueryContext context){
            string pa3rcFileName = getPA3RCFileName(context);
            if (string.IsNullOrEmpty(pa3rcFileName))
            {
                return null;
            }
            // The working directory is taken from the file location, not recomputed, so it follows
            // the file when a design point or duplicate moves it.
            return Path.GetDirectoryName(pa3rcFileName);
        }

        public void UpdateHashCode(IFullContext context){
            string computedHashCode = Utilities.getSHA1Hash(getPA3RCFileName(context));
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                this.OldHashCode = computedHashCode;
            }
        }

        public bool CompareHashCodes(IQueryContext context)
        {
            string computedHashCode = Utilities.getSHA1Hash(getPA3RCFileName(context));
            return Utilities.compareHashCodes(OldHashCode, computedHashCode);
        }

        public void ConvertBackSlashes(IFullContext context, string workingDirectory)
        {
            string pa3rcFileName = getPA3RCFileName(context);
            if (string.IsNullOrEmpty(pa3rcFileName))
            {
                return;
            }
            
            // The hash match is checked before rewriting; if the file was unchanged, the new hash
            // is stored afterwards so that path conversion alone does not count as a user edit.
            bool equal = CompareHashCodes(context);
            Addin.BackupFile(context, pa3rcFileName);
            Utilities.ConvertBackSlashesInFile(context, workingDirectory, pa3rcFileName);
            if (equal)
            {
                OldHashCode = Utilities.getSHA1Hash(pa3rcFileName);
            }
        }

        /// <summary>
        /// The file is unlinked and unregistered first and deleted from disk last. If no File is
        /// set, nothing happens.
        /// </summary>
        public void ResetRc(IFullContext context){
            string pa3rcFileName = getPA3RCFileName(context);
            DataReference rcFile = null;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                rcFile = (DataReference)this.GetProperty("File");
            }
            if (rcFile != null)
            {
                Melmedex.Core.FileManagement.Commands.DisassociateFileWithContainerCommand.InvokeAndWait(context, rcFile, this.Container.ContainerReference);
                Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, rcFile, true,true);
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    this.File = null;
                }
                Console.WriteLine("deleting file : " + pa3rcFileName);
                // Deletion depends on the name read before File was cleared.
                System.IO.File.Delete(pa3rcFileName);

            }
        }

        /// <summary>
        /// This method creates a polydata preference file (p3rc file) if it does not exist or is empty. 
        /// In Polydata, _Preferences_for_polydata_ correponds to preference section tag
        /// The keyword solver is replaced by polydata. Polydata needs its own preference tag.
        /// polypref is launched to edit the file and put the preference tag at the right location.
        /// </summary>
        /// <param name="context">Query's context</param>
        /// <param name="workingDirectory">foler in wich file is stored</param>
        /// <param name="relFileName">the relative filename</param>
        /// <param name="filename">the filename</param>
        public void ModifyRCFileIfEmpty(IFullContext context, string workingDirectory, string filename, string relFileName){
            // A missing file and a file with zero lines are both treated as empty. A file holding
            // only blank lines still counts as having lines.
            bool exists = System.IO.File.Exists(filename);

            //check empty (0 length +linecount)
            bool isEmpty = true;
            if (exists && System.IO.File.ReadAllLines(filename).Length != 0)
            {
                isEmpty = false;
            }

            if (isEmpty)
            {
                Console.WriteLine("Found an empty polydata preference file");
                // The section tag is written first so polypref can put the Polydata defaults under
                // it. The call blocks until the defaults are in.
                string[] lines = { "_Preferences_for_Polydata_" };
                System.IO.File.WriteAllLines(filename, lines);
                List<string> args = new List<string>();
                args.Add("polydata");
                args.Add(relFileName);
                args.Add("-default");
                _communicator.Start("polypref", workingDirectory, args, context);
                _communicator.JoinDefaultPreferences();
            }
        }

        /// <summary>
        /// This method starts the process polypref to edit the Polydata preference file.
        /// </summary>
        /// <param name="context">the ongoing context</param>
        public void StartSetupPreferences(IFullContext context)
        {
            string PA3RCFilename = getPA3RCFileName(context);
            if (string.IsNullOrEmpty(PA3RCFilename))
            {
                throw new InvalidOperationException(Message.Format(
                     "Cannot find Preference file for {0}.", "Polydata"));
            }
            // Backups are made before polypref may overwrite anything. A leftover polydata.p3rc is
            // backed up and then removed.
            string WD = GetWorkingDirectory(context);

            if (!Directory.Exists(WD))
            {
                throw new ApplicationException(Message.Format(
                    "The working directory {0} does not exist:\n unable to start {1}.", WD, "Editor of Polydata preferences"));
            }
            if (System.IO.File.Exists(PA3RCFilename))
            {
                Addin.BackupFile(context, PA3RCFilename);
            }
		string f = "polydata.p3rc";
            string rcFilename = Path.Combine(WD, f);
            if (System.IO.File.Exists(rcFilename))
            {
                Addin.BackupFile(context, rcFilename);
                System.IO.File.Delete(rcFilename);
            }
            // The hash is stored before launch, so edits made in polypref show up as a hash
            // mismatch later.
            UpdateHashCode(context);
            string relPA3RCFile = Utilities.Absolute2RelativePath(WD, PA3RCFilename);
            List<string> polypreArgs = new List<string>();
		polypreArgs.Add("polydata");
            polypreArgs.Add(relPA3RCFile);
            _communicator.Start("polypref", WD, polypreArgs, context);
            (new ThreadWrapper((new ParameterizedThreadStart(_communicator.JoinPrefForPolydata)))).Start();
        }

        public override bool isRunning()
        {
            return _communicator.isRunning();
        }

        public override void CheckIfInApplicationBusyState(PFLApplicationBusyOperationEnums operationName)
        {
            CheckIfRunableDataObjectIsInApplicationBusyState(operationName, "Editor of Polydata preferences");
        }

        /// <summary>
        /// Callback called when user duplicates this object.  We need to resmapped slected child file objects
        /// to point their new duplicated ones.
        /// </summary>
        /// <param name="context">Context of the operation.</param>
        /// <param name="oldSystemName">The old system name.</param>
        /// <param name="newSystemName">The new system name.</param>
        /// <param name="destDir">The destination directory.</param>
        public void DuplicateFiles(IFullContext context, string oldSystemName, string newSystemName, string destDir)
        {
            if (File != null)
            {
                // The copy goes under the new system name in destDir and is then linked to this
                // container. With no file set, nothing is copied.
                File = Utilities.CopyFile(context, File, oldSystemName, newSystemName, destDir);
                Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(context, File, Container.ContainerReference);
            }
        }

        /// <summary>
        /// Callback called when DesignPoint Update checkbox is ticked.  We need to resmapped slected child file objects
        /// to point their new design point ones.
        /// </summary>
        /// <param name="context">Context of the operation.</param>
        /// <param name="filesToRemap">List of files which needs to be remapped, null otherwise.</param>
        /// <param name="targetDesignPointDirectoryName">The targeted design point name.</param>
        public void RemapFileReferences(IFullContext context, ReadOnlyCollection<DataReference> filesToRemap, string targetDesignPointDirectoryName)
        {
            DataReference file = File;
            if (File != null)
            {
                // A null filesToRemap means every file is remapped. Otherwise File is remapped
                // only when the list contains it.
                if (filesToRemap == null || filesToRemap.Contains(File))
                {
                    File = Melmedex.Core.FileManagement.Queries.GetDesignPointFileQuery.InvokeAndWait(context, file, targetDesignPointDirectoryName);
                }
            }
        }

        /// <summary>
        /// Method which copy a FilePath (p3rc will be use for the preference). The copy remplace the old file.
        /// If FilePath does not exist, no copy will be performed.
        /// </summary>
        /// <param name="context">Context of the operation.</param>
        /// <param name="FilePath">the source file</param>
        public void CopyFile(IFullContext context, string FilePath)
        {
            string PA3RCFilename = getPA3RCFileName(context);
            
            // A destination is required; a missing source is skipped without an error.
            if (string.IsNullOrEmpty(PA3RCFilename))
            {
                throw new InvalidOperationException(Message.Format(
                    "Cannot find Preference file for {0} :  unable to copy preferences.", "Polydata"));
            }
            if (System.IO.File.Exists(FilePath))
            {
                // update hashcode as the procedure can be quite long
                UpdateHashCode(context);
                // Copying is skipped when the content already matches, so the file is left alone.
                if(!Utilities.FileEquals(FilePath, PA3RCFilename)){
                    System.IO.File.Copy(FilePath, PA3RCFilename, overwrite:true);
                }
            }
        }

    
    }
}
