/*
 * Manages a Polyflow preferences (p3rc) file attached to a data container. InitFile builds the
 * system working directory with its Inputs and Outputs folders, has an external "polypref" process
 * fill the file when it is missing or empty, registers it with the project and stores the
 * reference in File. Most other methods find the file through that reference and return null or
 * -1, or throw, when it has not been set. A shared PolyflowCommunicator launches and joins
 * polypref. OldHashCode keeps a baseline hash that CompareHashCodes checks against a fresh one.
 * UpdateInputs mirrors the Inputs folder of the directory holding the pa3rc file of a PolydataRc
 * object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Melmedex.Addins.Infrastructure.Threading;
using Melmedex.Addins.Infrastructure.Threading.Base;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Units;
using Melmedex.Core.Locale;
using Core = Melmedex.Core;
using R18 = Melmedex.Addins.Infrastructure;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Registered under the entity name "PolyflowPreference", with "PolyflowRc" given as the
    /// deprecated alias.
    /// </summary>
    [DataEntity("PolyflowPreference", Exposure = ExposureLevel.None, DeprecatedAlias = "PolyflowRc")]
    internal class PolyflowRc : RunablePFLDataObject
    {
        #region Constructors

        /// <summary>
        /// Same string as the entity name in the attribute above.
        /// </summary>
        public const string Type = "PolyflowPreference";

        /// <summary>
        /// Reference to the registered p3rc file. It is null until InitFile sets it, and ResetRc
        /// sets it back to null. getP3RCFileName reads its "Location" property, and most methods
        /// derive their path from there.
        /// </summary>
        [Spec(Access = SpecAccess.Internal, Label = "File")]
        public DataReference File;

        /// <summary>
        /// Built in both constructors and shared by every launch of polypref, so isRunning reports
        /// on whichever launch came last.
        /// </summary>
        private PolyflowCommunicator _communicator;

        /// <summary>
        /// Backing field for OldHashCode.
        /// </summary>
        private string _OldHashCode;
        /// <summary>
        /// Baseline written by UpdateHashCode and read by CompareHashCodes and ConvertBackSlashes.
        /// </summary>
        [Spec(Exposure = ExposureLevel.ReadOnly, Label = "OldHashCode")]
        public string OldHashCode
        {
            get { return this._OldHashCode; }
            set
            {
                this._OldHashCode = value;
            }
        }

        /// <summary>
        /// Gets the path of p3rc file.
        /// </summary>
        public string getP3RCFileName(IQueryContext context)
        {
            // With no linked file this returns null, and callers treat null or empty as "not
            // initialised".
            if (this.File == null)
                return null;

            // Holds a read lock on the file's container while it reads the Location property.
            using (context.ContainerReadLock(File.Container))
                return (string)context.Project.GetProperty(File, "Location");
        }

        /// <summary>
        /// The system ID when the configpolyflow object is not physically linked to a downstream component system (e.g. Polyflow).
        /// </summary>
        /// <remarks>
        /// As soon as configpolflow is linked to a component system (e.g. Polyflow), this property is no longer used.
        /// </remarks>
        public string systemID = "";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="container">Data container corresponding to the data object.</param>
        public PolyflowRc(DataObjectContainer container) : base(container)
        {
            // The second argument true is passed the same way in both constructors.
            _communicator = new PolyflowCommunicator(container, true);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">A name for the data object.</param>
        /// <param name="container">Data container corresponding to the data object.</param>
        public PolyflowRc(string name, DataObjectContainer container) : base(container)
        {
            _communicator = new PolyflowCommunicator(container, true);
        }
       
        /// <summary>
        /// Gets path of local system working directory for a given preference.
        /// </summary>
        public string InitWorkingDirectory(IFullContext context)
        {
            // If a system contains this container, its UniqueSystemDirectoryName names the folder.
            // Otherwise the systemID field is used.
            DataReference sys_ref = Addin.findSystemIncludingObject(context, this.Container.ContainerReference);
            string systemDirectoryName = "";
            if (sys_ref != null)
            {
                using (context.ContainerReadLock(sys_ref.Container))
                {
                    systemDirectoryName = (string)context.Project.GetProperty(sys_ref, "UniqueSystemDirectoryName");
                    
               }
            }
            else
            {
                systemDirectoryName = this.systemID;
            }

            // Asks the file manager for the add-in directory of that system under "PFL".
            string workingDirectory = context.Project.FileManager.GetActiveAddinDirectoryPath(systemDirectoryName, "PFL");

            // Each of the three folders is created only when it is missing, so calling this again
            // is harmless. It leaves the folders ready for polypref launches and for UpdateInputs.
            if (!Directory.Exists(workingDirectory))
                Directory.CreateDirectory(workingDirectory);

            string inputDir = Path.Combine(workingDirectory, "Inputs");
            if (!Directory.Exists(inputDir))
                Directory.CreateDirectory(inputDir);

            string outputDir = Path.Combine(workingDirectory, "Outputs");
            if (!Directory.Exists(outputDir))
                Directory.CreateDirectory(outputDir);
            


            // Diagnostic output only.
            Console.WriteLine(" in PolyflowPreference : ");
            Console.WriteLine("   SystemID is ....... : {0}", systemDirectoryName);
            Console.WriteLine("   WorkingDirectory is : {0}", workingDirectory);

            return workingDirectory;
        }

        /// <summary>
        /// Creates the p3rc file, registers it with the project and associates it with this data container.
        /// </summary>
        public void InitFile(IFullContext context)
        {
            // The working directory is prepared before the early return, so the folders exist even
            // when a file is already linked.
            string workingDirectory = InitWorkingDirectory(context);

            if (!String.IsNullOrEmpty(this.getP3RCFileName(context))) return;
            // Every new preference file gets this fixed name inside the working directory.
            string relFileName = "config_polyflow.p3rc";
            string filename = Path.Combine(workingDirectory, relFileName);
            // Fills the file through polypref when it is absent or empty, before it is registered.
            this.ModifyRCFileIfEmpty(context, workingDirectory, filename, relFileName);

            // Reuses an existing registration for the same path if there is one. Otherwise it
            // registers the file with the "PolyflowRC" file type.
            DataReference fileType_ref = GetFileTypeQuery.InvokeAndWait(context, "PolyflowRC");
            DataReference fref = GetRegisteredFileQuery.InvokeAndWait(context, filename);
            if (fref == null)
                fref = RegisterFileCommand.InvokeAndWait(context, filename, null, fileType_ref);


            // File is set under a write lock before the association, so the later hash and path
            // lookups see it.
            using (context.ContainerWriteLock(this.Container.ContainerReference))
                this.SetProperty("File", fref);
            AssociateFileWithContainerCommand.InvokeAndWait(context, fref, this.Container.ContainerReference);

            // Records the first baseline hash for the new file.
            UpdateHashCode(context);
        }

        /// <summary>
        /// The working directory is taken as the folder of the linked file, for example
        /// "dir/config_polyflow.p3rc" gives "dir". It is null when no file is linked.
        /// </summary>
        public string GetWorkingDirectory(IQueryContext context)
        {
            string rcName = getP3RCFileName(context);
            if (String.IsNullOrEmpty(rcName)) return null;

            return System.IO.Path.GetDirectoryName(rcName);
        }

        /// <summary>
        /// A write lock is needed because OldHashCode is a property of this data object.
        /// </summary>
        public void UpdateHashCode(IFullContext context)
        {
            string newHashCode = Utilities.getSHA1Hash(getP3RCFileName(context));
            using (context.ContainerWriteLock(this.Container.ContainerReference))
                this.OldHashCode = newHashCode;
        }
        
        /// <summary>
        /// Returns what Utilities.compareHashCodes reports for the stored baseline against a hash
        /// computed now.
        /// </summary>
        public bool CompareHashCodes(IQueryContext context) {
            string newHashCode = Utilities.getSHA1Hash(
                                        getP3RCFileName(context));
            return Utilities.compareHashCodes(OldHashCode, newHashCode);
        }

        /// <summary>
        /// The comparison happens before the file is changed. The file is backed up, then its
        /// backslashes are converted. The baseline is refreshed only if it matched beforehand, so a
        /// file that was already out of date stays marked as changed.
        /// </summary>
        public void ConvertBackSlashes(IFullContext context, string workingDirectory)
        {
            string rcName = getP3RCFileName(context);
            if (String.IsNullOrEmpty(rcName)) return;
            bool hashCodeIsUpToDate = CompareHashCodes(context);
            Addin.BackupFile(context, rcName);
            Utilities.ConvertBackSlashesInFile(context, workingDirectory, rcName);
            if (hashCodeIsUpToDate) OldHashCode = Utilities.getSHA1Hash(rcName);
        }

        /// <summary>
        /// The path is read first because getP3RCFileName returns null once File is cleared, and
        /// the delete at the end needs it. The order is: disassociate, unregister, clear File,
        /// delete from disk. Nothing happens when no file is linked.
        /// </summary>
        public void ResetRc(IFullContext context)
        {
            string rcName = getP3RCFileName(context);
            DataReference fref = null;
            using (context.ContainerReadLock(Container.ContainerReference))
                fref = (DataReference)this.GetProperty("File");
            if (fref != null)
            {
                DisassociateFileWithContainerCommand.InvokeAndWait(context, fref, this.Container.ContainerReference);
                UnregisterFileCommand.InvokeAndWait(context, fref, true, true);
                using (context.ContainerWriteLock(Container.ContainerReference))
                    this.File = null;

                Console.WriteLine(@"deleting file : " + rcName);
                System.IO.File.Delete(rcName);
            }
        }

        /// <summary>
        /// A file counts as empty when it does not exist or has zero lines. Only then is a single
        /// placeholder line written, and polypref runs with "polyflow &lt;relFileName&gt; -default"
        /// in the working directory. JoinDefaultPreferences waits for it. A file with content is
        /// left as it is.
        /// </summary>
        public void ModifyRCFileIfEmpty(IFullContext context,
                                         string workingDirectory,
                                         string filename,
                                         string relFileName)
        {
            bool file_Exists = System.IO.File.Exists(filename);
            bool file_IsEmpty = true;
            if (file_Exists && System.IO.File.ReadAllLines(filename).Length != 0)
            {
                file_IsEmpty = false;
            }
            if (file_IsEmpty)
            {//Then the generated Prefs file is empty
                System.Console.WriteLine("Found an empty polyflow preference file");
                string[] lines = new string[] { "_Preferences_for_Polyflow_" };
                System.IO.File.WriteAllLines(filename, lines);

                List<string> arguments = new List<string>();
                arguments.Add("polyflow");
                arguments.Add(relFileName);
                arguments.Add("-default");

                _communicator.Start("polypref", workingDirectory, arguments, context);
                _communicator.JoinDefaultPreferences();
            }
        }

        /// <summary>
        /// When no file is linked, InitFile creates one and the directory is read again. Unlike
        /// ModifyRCFileIfEmpty, this always overwrites the file and regenerates the defaults.
        /// </summary>
        public void DefaultRc(IFullContext context)
        {
            string workingDirectory = this.GetWorkingDirectory(context);
            if (string.IsNullOrEmpty(workingDirectory))
            {
                InitFile(context);
                workingDirectory = this.GetWorkingDirectory(context);
            }
            // Throws ApplicationException when the directory is still missing, which includes the
            // case where it is null because no file could be linked.
            if (!Directory.Exists(workingDirectory))
                throw new ApplicationException(
                    Message.Format(
                    "The working directory {0} does not exist:\n unable to reset to default Polyflow Preferences file.", workingDirectory));

            string absfilename = getP3RCFileName(context); 
            // polypref runs inside workingDirectory, so it receives the file name relative to that
            // folder.
            string relFileName = Utilities.Absolute2RelativePath(workingDirectory, absfilename);

            Console.WriteLine("Resetting to default the Polyflow Preferences file");

            // start Editor with default config_polyflow.p3rc   
            string[] lines = new string[] { "_Preferences_for_Polyflow_" };
            System.IO.File.WriteAllLines(absfilename, lines);

            List<string> arguments = new List<string>();
            arguments.Add("polyflow");
            arguments.Add(relFileName);
            arguments.Add("-default");
          
            // Waits for polypref through JoinDefaultPreferences, like ModifyRCFileIfEmpty.
            _communicator.Start("polypref", workingDirectory, arguments, context);

            _communicator.JoinDefaultPreferences();
        }

        /// <summary>
        /// Returns -1 when the working directory, its Inputs folder, the PolydataRc object or its
        /// pa3rc path is missing. It returns 1 when the pa3rc file sits directly in the working
        /// directory, and 0 after syncing from another directory. Directory.Exists returns false
        /// for a null path, so an unlinked file also gives -1.
        /// </summary>
        public int UpdateInputs(IFullContext context)
        {
            /*
             * When the pa3rc file is not in the working directory but in the one of 
             * an upstream system, the local "Inputs" directory is synchronised with 
             * the "Inputs" directory of that upstream system.
             */
            // copy the needed import datafiles in the pa3rc from upstream system
            string workingDirectory = GetWorkingDirectory(context);
            if (!Directory.Exists(workingDirectory))
            {
                return -1;
            }

            string inputDir = Path.Combine(workingDirectory, "Inputs");
            if (!Directory.Exists(inputDir))
            {
                return -1;
            }

            PolydataRc data_rc = (PolydataRc) Utilities.FindPolydataRcObject(this.Container.ContainerReference, context);
            if (data_rc == null)
            {
                return -1;
            }

            string pa3rcFileName = data_rc.getPA3RCFileName(context);
            Console.WriteLine(@"pa3rc file = " + pa3rcFileName);
            if (pa3rcFileName == null)
            {
                return -1;
            }

            // Matches by exact string equality of full paths, so a pa3rc path with different
            // casing or form counts as not local.
            string[] LocalFile = Directory.GetFiles(workingDirectory);
            bool selfFoundLocally = false;
            // the pa3rc file of the downstream local system dir
            foreach (string file in LocalFile)
            {
                Console.WriteLine(@" file in working directory = " + file);
                if (file == pa3rcFileName)
                {
                    selfFoundLocally = true;
                    Console.WriteLine(@" pa3rc file found in working directory!");
                    break;
                }
            }
            if (selfFoundLocally)
            {
                return 1;
            }

            //The upstream solver generated its import datafiles here
            Console.WriteLine(@" pa3rc file found in upstream system !");
            // The upstream working directory is the folder that contains the pa3rc file.
            string upstream_Dir = Path.GetDirectoryName(pa3rcFileName);
            Console.WriteLine(@" working directory in upstream system = " + upstream_Dir);
            // Both listings are taken before any copy or delete, and the two loops below work on
            // these snapshots. Directory.GetFiles throws if the upstream Inputs folder does not
            // exist.
            string[] UpStreamFile = Directory.GetFiles(
                Path.Combine(upstream_Dir, "Inputs"));
            string[] LocalInputFile = Directory.GetFiles(
                Path.Combine(workingDirectory, "Inputs"));

            // loop1 on inputs localy
            foreach (string localInputFile in LocalInputFile)
            {
                // Local files with an upstream namesake are overwritten, and all others are
                // deleted. Example: local {a, b} and upstream {b, c} leaves b overwritten and a
                // deleted.
                string localName = Path.GetFileName(localInputFile);
                bool localInputFile_ShouldStay = false;
                // loop on inputs upstream
                foreach (string upStreamInputFile in UpStreamFile)
                {
                    string upStreamName = Path.GetFileName(upStreamInputFile);
                    // if there is an homonym file upstream,
                    // update/overwrite the local file
                    if (upStreamName == localName)
                    {
                        localInputFile_ShouldStay = true;
                        Console.WriteLine(@"overwriting file " + upStreamName + @" in Inputs dir.");
                        System.IO.File.Copy(upStreamInputFile, localInputFile, true);
                        break;
                    }
                }
                if (!localInputFile_ShouldStay)
                {
                    Console.WriteLine(@"deleting file " + localName + @" in Inputs dir.");
                    System.IO.File.Delete(localInputFile);
                }
            }
            // loop 2 on inputs upstream
            foreach (string upStreamInputFile in UpStreamFile)
            {
                // Copies upstream files that had no local namesake in the snapshot. In the example
                // above c is copied, so Inputs ends up as {b, c}, matching upstream. Names are
                // compared case-sensitively.
                string upStreamName = Path.GetFileName(upStreamInputFile);
                bool upStreamInputFile_AlreadyExists = false;
                // loop on inputs localy
                foreach (string localInputFile in LocalInputFile)
                {
                    string localName = Path.GetFileName(localInputFile);
                    if (upStreamName == localName)
                    {
                        upStreamInputFile_AlreadyExists = true;
                        break;
                    }
                }
                if (!upStreamInputFile_AlreadyExists)
                {
                    string newInputName = Path.GetFileName(upStreamInputFile);
                    string localInputFile = Path.Combine(inputDir, newInputName);
                    System.IO.File.Copy(upStreamInputFile, localInputFile, true);
                    Console.WriteLine(@" copying file " + newInputName + @" into " + localInputFile);
                }
            }
            return 0;
        }


        /// <summary>
        /// Throws when no file is linked or the working directory is missing. It then makes sure
        /// Inputs exists and syncs it, ignoring the result code. It backs up the rc file and
        /// removes a backed-up polyflow.p3rc. The baseline hash is refreshed before polypref opens,
        /// so CompareHashCodes can later pick up edits made in the editor.
        /// </summary>
        public void StartSolutionPreferences(IFullContext context)
        {
            string rcName = getP3RCFileName(context);
            if (String.IsNullOrEmpty(rcName))
            {
                throw new InvalidOperationException(Message.Format(
                    "Cannot find Preference file for {0}.", "Polyflow"));
            }

            string workingDirectory = GetWorkingDirectory(context);

            if (!Directory.Exists(workingDirectory))
            {
                throw new ApplicationException(
                    Message.Format(
                    "The working directory {0} does not exist:\n unable to start {1}.", workingDirectory, "Editor of Polyflow preferences"));
            }

            string inputDir = Path.Combine(workingDirectory, "Inputs");
            if (!Directory.Exists(inputDir))
            {
                Directory.CreateDirectory(inputDir);
            }
            UpdateInputs(context);
            if (System.IO.File.Exists(rcName))
                Addin.BackupFile(context, rcName);
            string polyflowPrefFileName = @"polyflow.p3rc";
            string polyflowPrefFile = Path.Combine(workingDirectory, polyflowPrefFileName);
            if (System.IO.File.Exists(polyflowPrefFile))
            {
                Addin.BackupFile(context, polyflowPrefFile);
                System.IO.File.Delete(polyflowPrefFile);
            }
            UpdateHashCode(context);

            string relFileName = Utilities.Absolute2RelativePath(workingDirectory, rcName);

            List<string> arguments = new List<string>();
            arguments.Add("polyflow");
            arguments.Add(relFileName);

            // Launched without "-default", so polypref edits the existing file instead of
            // regenerating it.
            _communicator.Start("polypref", workingDirectory, arguments, context);

            (new ThreadWrapper(new System.Threading.ParameterizedThreadStart(_communicator.JoinPrefForPolyflow))).Start();

        }
        #endregion

        #region Interface overloading/implementation

        /// <summary>
        /// Reports the state of the communicator's most recent launch.
        /// </summary>
        public override bool isRunning()
        {
            return _communicator.isRunning();
        }

        /// <summary>
        /// Passes the label shown for this object's busy checks.
        /// </summary>
        public override void CheckIfInApplicationBusyState(PFLApplicationBusyOperationEnums operationName)
        {
            CheckIfRunableDataObjectIsInApplicationBusyState(operationName, "Editor of Polyflow preferences");
        }

        /// <summary>
        /// Does nothing when no file is linked. Otherwise File is replaced by the reference
        /// Utilities.CopyFile returns, and that copy is associated with this container.
        /// </summary>
        public void DuplicateFiles(IFullContext context, 
            string oldSystemName, string newSystemName, string destDir)
        {
            if (File != null)
            {
                File = Utilities.CopyFile(context, File, oldSystemName, newSystemName, destDir);
                AssociateFileWithContainerCommand.InvokeAndWait(context, File, this.Container.ContainerReference);
            }
        }

        /// <summary>
        /// Change the file references in the input files
        /// </summary>
        /// <param name="context">Context of operation</param>
        /// <param name="filesToRemap">The files that need remapping</param>
        /// <param name="targetDesignPointDirectoryName">The design point directory name</param>
        public void RemapFileReferences(IFullContext context, ReadOnlyCollection<DataReference> filesToRemap, string targetDesignPointDirectoryName)
        {
            // A null filter means remap regardless. Otherwise File is remapped only when the list
            // contains it, and it is replaced by its design-point counterpart.
            DataReference originalFile = File;
            if (File != null)
            {
                if (filesToRemap == null || filesToRemap.Contains(File))
                {
                    File = GetDesignPointFileQuery.InvokeAndWait(context, originalFile, targetDesignPointDirectoryName);
                }
            }
        }

    /// <summary>
    /// Throws when no preference file is linked. It does nothing when FilePath does not exist.
    /// </summary>
    public void CopyFile(IFullContext context, string FilePath)
    {
        string rcName = getP3RCFileName(context);
        if (String.IsNullOrEmpty(rcName))
                    {
            throw new InvalidOperationException(Message.Format(
                "Cannot find Preference file for {0}:  unable to copy preferences.", "Polyflow"));
                    }

        if (System.IO.File.Exists(FilePath))
                    {
            // The baseline is recorded before the copy. The copy happens only when
            // Utilities.FileEquals reports that the two files differ.
            UpdateHashCode(context);
            if (!Utilities.FileEquals(FilePath, rcName))
            {
                System.IO.File.Copy(FilePath, rcName, true);
                    }
        }
    }

        #endregion

    }
}
