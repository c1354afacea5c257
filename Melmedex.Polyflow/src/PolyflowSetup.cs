/*
 * Keeps one setup record: a registered setup (dat) file, a link to a solution object, three pairs
 * of old and current hash strings, and a task type, and it drives an external Polydata process
 * through one PolyflowCommunicator. StartPolydata builds an ordered argument list from the
 * PolydataRc configuration, the PolyflowMesh and the file names passed in, then either runs a
 * batch update that it waits on, or starts an interactive session served by background threads.
 * Update is the usual entry point: isRefreshRequired decides whether Refresh must run, Refresh may
 * run CheckMeshSetupCoherence, and UpdateWithInputParametersAndPreferences then writes a console
 * script chosen by TaskType and calls EditSetup. Every on-disk file these steps use sits in the
 * working directory that the configuration reports, and the process receives paths relative to
 * that directory.
 */
namespace Melmedex.Polyflow
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.IO;

    using Melmedex.Addins.Infrastructure.Threading;
    using Melmedex.Addins.Infrastructure.Threading.Base;
    using Melmedex.Core.Commands;
    using Melmedex.Core.Commands.Standard;
    using Melmedex.Core.DataModel; 
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.FileManagement;
    using Melmedex.Core.FileManagement.Commands;
    using Melmedex.Core.FileManagement.Queries;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Units;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.Utilities.Collections;

    [DataEntity(Type, Exposure = ExposureLevel.Hidden)]
    class PolyflowSetup : RunablePFLDataObject
    {
        /// <summary>
        /// Used as the DataEntity key in the attribute above, so the constant and the attribute
        /// always name the same entity type.
        /// </summary>
        public const string Type = "PolyflowSetup";

        /// <summary>
        /// Reference to the registered setup file, or null when there is none; a null value makes
        /// doesDatExist false, so StartPolydata then starts a new setup with -NEW instead of
        /// loading one with -ID.
        /// </summary>
        [Spec(Label = "File", Access = SpecAccess.Read)]
        public DataReference File;

        /// <summary>
        /// Written by SetSolutionReference and read back under a container read lock by
        /// GetSolutionReference; when it is null, GetSolutionObject returns null and the solver
        /// restart mode check in UpdateWithInputParametersAndPreferences is skipped.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference _polyflowSolution;

        /// <summary>
        /// Created once in each constructor; every launch, join, kill and isRunning call in this
        /// class goes through this one instance.
        /// </summary>
        PolyflowCommunicator _communicator;

        /// <summary>
        /// Each Old value pairs with the matching Cur value below and is compared by the
        /// Compare*HashCodes methods; in StartPolydata, an empty Old with a non-empty Cur and no
        /// file name passed adds a placeholder file argument.
        /// </summary>
        string _OldResultHashCode;
        [Spec(Label = "OldResultHashCode", Exposure = ExposureLevel.Internal)]
        public string  OldResultHashCode
        {
            get { return _OldResultHashCode; }
            set { _OldResultHashCode = value; }
        }
        string _OldRestartHashCode;
        [Spec(Label = "OldRestartHashCode", Exposure = ExposureLevel.Internal)]
        public string  OldRestartHashCode
        {
            get { return _OldRestartHashCode; }
            set { _OldRestartHashCode = value; }
        }
        string _OldCsvHashCode;
        [Spec(Label = "OldCsvHashCode", Exposure = ExposureLevel.Internal)]
        public string  OldCsvHashCode
        {
            get { return _OldCsvHashCode; }
            set { _OldCsvHashCode = value; }
        }
        /// <summary>
        /// Current counterparts of the Old values; whenever Utilities.compareHashCodes reports any
        /// pair as unequal, UpdateWithInputParametersAndPreferences treats the setup as needing an
        /// update.
        /// </summary>
        string _CurResultHashCode;
        [Spec(Label = "CurResultHashCode", Exposure = ExposureLevel.Internal)]
        public string  CurResultHashCode
        {
            get { return _CurResultHashCode; }
            set { _CurResultHashCode = value; }
        }
        string _CurRestartHashCode;
        [Spec(Label = "CurRestartHashCode", Exposure = ExposureLevel.Internal)]
        public string  CurRestartHashCode
        {
            get { return _CurRestartHashCode; }
            set { _CurRestartHashCode = value; }
        }
        string _CurCsvHashCode;
        [Spec(Label = "CurCsvHashCode", Exposure = ExposureLevel.Internal)]
        public string  CurCsvHashCode
        {
            get { return _CurCsvHashCode; }
            set { _CurCsvHashCode = value; }
        }

        /// <summary>
        /// When true, isRefreshRequired returns true, Refresh runs the coherence check, Update
        /// skips its up-to-date shortcut and UpdateWithInputParametersAndPreferences forces an
        /// update; the methods in this class only read it after the constructors set it to false.
        /// </summary>
        bool _ImportedSetup;
        [Spec(Label = "ImportedSetup", Exposure = ExposureLevel.Internal)]
        public bool  ImportedSetup
        {
            get { return _ImportedSetup; }
            set { _ImportedSetup = value; }
        }

        /// <summary>
        /// Starts as TASK_FEM and picks the menu answers that
        /// UpdateWithInputParametersAndPreferences writes to templates.cons; a value that matches
        /// none of the five branches there leaves that file empty.
        /// </summary>
        string _tasktype;
        [Spec(Label = "TaskType", Exposure = ExposureLevel.Internal)]
        public string TaskType
        {
            get { return _tasktype; }
            set { _tasktype = value; }
        }

        /// <summary>
        /// Replaces the stored solution reference without taking a lock; GetSolutionReference reads
        /// it back under the container read lock.
        /// </summary>
        internal void SetSolutionReference(IFullContext context, DataReference solutionRef)
        {
            _polyflowSolution = solutionRef;
        }

        /// <summary>
        /// The read lock is taken on this setup's own container, not on the container of the
        /// referenced solution.
        /// </summary>
        DataReference GetSolutionReference(IQueryContext context)
        {
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                return _polyflowSolution;
            }
        }


        /// <summary>
        /// Looks up the object through the container of the stored reference. The explicit cast
        /// throws InvalidCastException if a non-null object of another type comes back.
        /// </summary>
        internal PolyflowSolution GetSolutionObject(IQueryContext context)
        {
            DataReference reference = GetSolutionReference(context);
            if (reference == null)
              return null;
            return (PolyflowSolution)Utilities.GetPolyflowResObject(reference.Container, context);
        }

        /// <summary>
        /// Reads the Location property of the registered file under a read lock on that file's
        /// container, so the result is the on-disk path and not the reference. The context must
        /// also be an IExecutionContext, or the cast throws.
        /// </summary>
        public string getDatFileName(IQueryContext context)
        {
            if (File == null)
                return null;
            using (context.ContainerReadLock(File.Container))
            {
                return (string)((IExecutionContext)context).Project.GetProperty(File, "Location");
            }
        }

        /// <summary>
        /// Returns the templates.upd path only when the configuration object exists, its working
        /// directory is non-empty and the file is on disk; otherwise null, so a null result never
        /// points to a missing file.
        /// </summary>
        public string getTplFileName(IQueryContext context)
        {
            PolydataRc config = (PolydataRc)Utilities.GetPolydataRcObject(Container.ContainerReference, context);
            if (config == null)
                return null;
            string workingDirectory = config.GetWorkingDirectory(context);
            if (!String.IsNullOrEmpty(workingDirectory))
            {
                string filename = Path.Combine(workingDirectory, "templates.upd");
                if (System.IO.File.Exists(filename))
                    return filename;
            }
            return null;
        }

        /// <summary>
        /// Both constructors set the same defaults: TASK_FEM, the Pending state, not imported, and
        /// a fresh communicator bound to the container.
        /// </summary>
        public PolyflowSetup(DataObjectContainer container)
            : base(container)
        {
            TaskType = "TASK_FEM";
            State = Melmedex.ProjectSchematic.State.Pending;
            _ImportedSetup = false;
            _communicator = new PolyflowCommunicator(container, true);
        }

        public PolyflowSetup(string name, DataObjectContainer container)
            : base(container)
        {
            TaskType = "TASK_FEM";
            State = Melmedex.ProjectSchematic.State.Pending;
            _ImportedSetup = false;
            _communicator = new PolyflowCommunicator(container, true);
        }

        /// <summary>
        /// Reads the reference through GetProperty under a read lock and unregisters it, but leaves
        /// the File field as it is; SetFile overwrites the field right afterwards.
        /// </summary>
        public void Unlink(IFullContext context)
        {
            DataReference dat;
            using (context.ContainerReadLock(Container.ContainerReference))
                dat = (DataReference)GetProperty("File");

            if (dat != null)
                UnregisterFileCommand.InvokeAndWait(context, dat, true, true);

        }

        /// <summary>
        /// Only tests whether a reference is stored, not whether the file exists on disk;
        /// StartPolydata uses this to choose between a restart and a new setup.
        /// </summary>
        public bool doesDatExist(IQueryContext context)
        {
            if (File == null)
                return false;
            return true;
        }

        /// <summary>
        /// Changes which setup file is linked. Order matters: drop the old registration, reuse an
        /// existing registration of the new path or register it with the PolyflowDat type, store
        /// the reference under a write lock, associate it with the container, then signal the
        /// project as modified.
        /// </summary>
        public void SetFile(string fileName, IFullContext context)
        {
            string previous = getDatFileName(context);

            // The == operator compares strings ordinally, so the same path with different letter
            // case or separators counts as a new file and goes through unlink and re-registration.
            if (fileName == previous)
                return;

            // A null or empty previous path means nothing is linked, so there is nothing to
            // unregister.
            if (!String.IsNullOrEmpty(previous))
                Unlink(context);

            DataReference filetype = GetFileTypeQuery.InvokeAndWait(context, "PolyflowDat");
            // Reusing an existing registration stops the same path from being registered twice.
            DataReference dat = GetRegisteredFileQuery.InvokeAndWait(context, fileName);
            if (dat == null)
                dat = RegisterFileCommand.InvokeAndWait(context, fileName, null, filetype);

            using (context.ContainerWriteLock(Container.ContainerReference))
                SetProperty("File", dat);

            AssociateFileWithContainerCommand.InvokeAndWait(context, dat, Container.ContainerReference);

            using (context.ContainerWriteLock(Container.ContainerReference))
                context.Project.SignalModified(Container.ContainerReference);
        }

        /// <summary>
        /// Unlinks the setup file and deletes it from disk. The path is read first because once
        /// File is cleared, getDatFileName would return null.
        /// </summary>
        public void ResetSetup(IFullContext context)
        {
            string fileName = getDatFileName(context);

            DataReference dat;
            using (context.ContainerReadLock(Container.ContainerReference))
                dat = (DataReference)GetProperty("File");

            // Nothing happens, not even a delete, when no reference is stored.
            if (dat != null)
            {
                DisassociateFileWithContainerCommand.InvokeAndWait(context, dat, Container.ContainerReference);
                UnregisterFileCommand.InvokeAndWait(context, dat, true, true);

                using (context.ContainerWriteLock(Container.ContainerReference))
                    File = null;

                // File.Exists returns false for a null path, so a registration without a Location
                // causes no delete attempt.
                if (System.IO.File.Exists(fileName))
                {
                    System.Console.WriteLine("deleting file : " + fileName);
                    System.IO.File.Delete(fileName);
                }
            }

        }


        /// <summary>
        /// Backs up the setup file before Utilities rewrites it, so the pre-conversion copy is
        /// kept; without a setup file it does nothing.
        /// </summary>
        public void ConvertBackSlashes(IFullContext context, string workingDirectory)
        {
            string fileName = getDatFileName(context);
            if (String.IsNullOrEmpty(fileName))
                return;
            Addin.BackupFile(context, fileName);
            Utilities.ConvertBackSlashesInFile(context, workingDirectory, fileName);
        }

        /// <summary>
        /// The context is not used; the result comes only from the stored Old and Cur result
        /// strings.
        /// </summary>
        public bool CompareResultsHashCodes(IQueryContext context)
        {
            return Utilities.compareHashCodes( _OldResultHashCode, _CurResultHashCode);
        }

        /// <summary>
        /// Same comparison as above for the restart-file pair.
        /// </summary>
        public bool CompareRestartHashCodes(IQueryContext context)
        {
            return Utilities.compareHashCodes( _OldRestartHashCode, _CurRestartHashCode);
        }

        /// <summary>
        /// Same comparison as above for the CSV-file pair.
        /// </summary>
        public bool CompareCsvHashCodes(IQueryContext context)
        {
            return Utilities.compareHashCodes( _OldCsvHashCode, _CurCsvHashCode);
        }

        // resFileFormat and rstFileFormat are booleans
        // true: binary format
        // false: ascii format
        // Main Polydata options
        public bool StartPolydata(IFullContext context,
                                  string resFileName, bool resFileFormat, 
                                  string rstFileName, bool rstFileFormat, 
                                  string csvFileName, bool csvFileFormat, 
                                  bool templateMode,
                                  string consoleFilePath, bool stopIfError, bool endUpdated)
        {
            // Tokens are added in a fixed order and passed as-is to the communicator, so the order
            // of the blocks below is the order of the command line.
            List<String> argsList = new List<String>();

            // A missing configuration or mesh object returns false, but a mesh object with an
            // undefined or missing mesh file throws instead.
            PolydataRc config = (PolydataRc)Utilities.GetPolydataRcObject(Container.ContainerReference, context);
            if (config == null) 
                return false;
            PolyflowMesh mesh = (PolyflowMesh)Utilities.GetPolyflowMshObject(Container.ContainerReference, context);
            if (mesh == null)
              return false;
            String mshFileName = mesh.getMshFileName(context);
            if (String.IsNullOrEmpty(mshFileName)) 
            {
              System.Console.WriteLine("Mesh filename undefined");
              throw new ApplicationException(Message.Format("Unable to start {0}! \nThe mesh filename is undefined.",
                                                    "Polydata"));
            }
            if (!System.IO.File.Exists(mshFileName)) 
            {
              System.Console.WriteLine("Mesh file Missing");
              throw new ApplicationException(Message.Format("Unable to start {0}! \nThe mesh file does not exist.",
                                                    "Polydata"));
            }

            // check if config file is present... if not initialize default file
            String configFileName = config.getPA3RCFileName(context);
            if (String.IsNullOrEmpty(configFileName)) 
            {
                config.InitFile(context);
                configFileName = config.getPA3RCFileName(context);
            }

            // getting the working directory
            String workingDirectory = config.GetWorkingDirectory(context);
            // Directory.Exists returns false for a null or empty path, so an unset working
            // directory also throws here.
            if (!Directory.Exists(workingDirectory))
                throw new ApplicationException(Message.Format("The working directory '{0}' does not exist.\nUnable to start {1}",
                                                              workingDirectory, "Polydata"));
            // is it a restart case ?
            String datFileName = "";
            // A registered setup file means restart: it is backed up and later copied to temp.dat;
            // otherwise datFileName points to polyflow.dat, which is not copied.
            bool restart = doesDatExist(context);
            if (restart) 
            {
                // for Polyflow
                datFileName = getDatFileName(context);
                Addin.BackupFile(context, datFileName);
            }
            else 
            {
                // for Polydata
                String PolydataDatFileName = "polyflow.dat";
                datFileName = Path.Combine(workingDirectory, PolydataDatFileName);
            }

            String pubFileName = "polydata.pub";
            // An existing polydata.pub is backed up before the run.
            String pubFilePath = Path.Combine(workingDirectory, pubFileName);
            
            // Backup pub file if it exists
            if (System.IO.File.Exists(pubFilePath))
                Addin.BackupFile(context, pubFilePath);

            // Only the system name picks the mode, and extrusion is checked first; for example, a
            // name containing both PFL-EX and PFL-BM gives -EXTRUSION, and a name containing
            // neither adds no mode argument.
            String fluidSys = Addin.GetSystemName(context, Container.ContainerReference);
            String mode = String.Empty;
            // if polymer extrusion or blow moulding -> 
            //    set argument magic
            if (fluidSys.Contains("PFL-EX"))
            {
              mode = "-EXTRUSION";
            }
            else if (fluidSys.Contains("PFL-BM"))
            {
              mode = "-BLOWMOLDING";
            }

            // preparing user options file
            String updFileName = "polydata.p3rc";
            // LoadPolydataOptions receives this path together with the argument list; -s is added
            // only if the file exists after that call.
            String updFilePath = Path.Combine(workingDirectory, updFileName);

            // preparing user variables file (template file)
            String tplFileName = "templates.upd";
            // An existing templates.upd is backed up before UpdateTemplateFileWithInputParameters
            // rewrites it further down.
            String tplFilePath = Path.Combine(workingDirectory, tplFileName);

            // Backup tpl file if it exists
            if (System.IO.File.Exists(tplFilePath))
                Addin.BackupFile(context, tplFilePath);

            // preparing mesh file
            String meshFileName = Utilities.Absolute2RelativePath(workingDirectory, mshFileName);


            // preparing temporary dat file
            String tmpDatFileName = "temp.dat";
            // A restart copies the setup file over temp.dat, replacing any earlier copy, and the
            // process then loads temp.dat with -ID instead of the registered file.
            if (restart) 
            {
                String tmpDatFilePath = Path.Combine(workingDirectory, tmpDatFileName);
                System.IO.File.Copy(datFileName, tmpDatFilePath, true);
            }

            Console.WriteLine(" working dir : "+ workingDirectory);
            Console.WriteLine(" Mesh (abs path) : "+ mshFileName);
            Console.WriteLine(" Mesh (rel path) : ["+ meshFileName+"]");
         
            // Log file
            String updateLogFileName = "polydata_in_batch.log";
            // The old log is deleted so that later reads of this path see only the output of this
            // run.
            String updateLogFilePath = Path.Combine(workingDirectory, updateLogFileName);
            if (System.IO.File.Exists(updateLogFilePath))
                System.IO.File.Delete(updateLogFilePath);

            // load polydata options from the config file
            if (System.IO.File.Exists(configFileName))
                Utilities.LoadPolydataOptions(configFileName, updFilePath, argsList);

            // Passes the user options file only when it exists.
            if (System.IO.File.Exists(updFilePath)) 
            {
                argsList.Add("-s");
                argsList.Add(updFileName);
            }

            // The template file is updated with the input parameter values first; -TPL is added
            // only in template mode, but -UPDT with the template name is added whenever the file
            // exists.
            if (System.IO.File.Exists(tplFilePath))
            {
                UpdateTemplateFileWithInputParameters(context, tplFilePath);
                if (templateMode)
                    argsList.Add("-TPL");
                argsList.Add("-UPDT");
                argsList.Add(tplFileName);
            }

            argsList.Add("-MGR");
            argsList.Add("-MESH");
            argsList.Add(meshFileName);


            // The boolean chooses the flag: true (binary) gives -FRES and false (ascii) gives
            // -URES, followed by the path relative to the working directory.
            if (!String.IsNullOrEmpty(resFileName))
            {
                String relPath = Utilities.Absolute2RelativePath(workingDirectory, resFileName);
                if (resFileFormat)
                  argsList.Add("-FRES");
                else 
                  argsList.Add("-URES");
                argsList.Add(relPath);
            }
            else
            {
                // Without a results file name, a placeholder is passed only when the old hash is
                // empty and the current one is set; for example, Old "" and Cur "abc" add -FRES
                // __UNDEFINED_RESULTS_FILE__, while Old "x" adds nothing.
                if (String.IsNullOrEmpty(_OldResultHashCode) && !String.IsNullOrEmpty(_CurResultHashCode))
                {
                    argsList.Add("-FRES");
                    argsList.Add("__UNDEFINED_RESULTS_FILE__");
                }
            }

            // Restart file: true gives -FRST and false gives -URST, with the same placeholder rule
            // below.
            if (!String.IsNullOrEmpty(rstFileName))
            {
                String relPath = Utilities.Absolute2RelativePath(workingDirectory, rstFileName);
                if (rstFileFormat)
                  argsList.Add("-FRST");
                else
                  argsList.Add("-URST");
                argsList.Add(relPath);
            }
            else
            {
                if (String.IsNullOrEmpty(_OldRestartHashCode) && !String.IsNullOrEmpty(_CurRestartHashCode))
                {
                    argsList.Add("-FRST");
                    argsList.Add("__UNDEFINED_RESTART_FILE__");
                }                
            }

            // CSV file: true gives -FCSV and false gives -UCSV, with the same placeholder rule
            // below.
            if (!String.IsNullOrEmpty(csvFileName))
            {
                String relPath = Utilities.Absolute2RelativePath(workingDirectory, csvFileName);
                if (csvFileFormat)
                  argsList.Add("-FCSV");
                else
                  argsList.Add("-UCSV");
                argsList.Add(relPath);
            }
            else
            {
                if (String.IsNullOrEmpty(_OldCsvHashCode) && !String.IsNullOrEmpty(_CurCsvHashCode))
                {
                    argsList.Add("-FCSV");
                    argsList.Add("__UNDEFINED_CSV_FILE__");
                }
            }

            // Both branches name temp.dat; -ID loads the copy made above, while -NEW starts a new
            // setup under that name.
            if (restart) 
            {
              argsList.Add("-ID");
              argsList.Add(tmpDatFileName);
            }
            else 
            {
              argsList.Add("-NEW");
              argsList.Add(tmpDatFileName);
            }

            // The mode flag comes after the file arguments, and only if a mode was chosen.
            if (!String.IsNullOrEmpty(mode)) 
              argsList.Add(mode);

            // batch mode: update setup file with default values
            if (!String.IsNullOrEmpty(consoleFilePath))
            {
                // Batch mode: the input and output redirections are passed as separate tokens,
                // with the console file relative to the working directory and the log named
                // polydata_in_batch.log; -STOP is added only when stopIfError is set.
                argsList.Add("-UPDATE");
                if (stopIfError)
                    argsList.Add("-STOP");
                String consoleFileRelPath = Utilities.Absolute2RelativePath(workingDirectory, consoleFilePath);
                argsList.Add("<");
                argsList.Add(consoleFileRelPath);
                argsList.Add(">");
                argsList.Add(updateLogFileName);
                // A leftover polydata.killed from an earlier run is removed before the process
                // starts.
                string killedFileName = Path.Combine(workingDirectory, "polydata.killed");
                if (System.IO.File.Exists(killedFileName))
                    System.IO.File.Delete(killedFileName);
                _communicator.Start("polydata-menus-updateinputs", workingDirectory, argsList, context);
                // With endUpdated, the method waits on the graphic session and returns true
                // without reading the log or updating any hash codes.
                if (endUpdated)
                {
                  _communicator.JoinPolydataGraphic( null );
                  return true;
                }
                else
                {
                  // Otherwise it waits on the update log; a failed update throws, and only a
                  // successful one refreshes the configuration and mesh hash codes.
                  bool success = _communicator.JoinUpdateInputs(updateLogFilePath, context);
                  if (!success)
                      throw new ApplicationException(Message.Format("Unable to update setup!\n ==> Modify the mesh or delete the setup (reset the setup component)!", new object[0]));

                  config.UpdateHashCode(context);
                  mesh.UpdateHashCode(context);

                  return success;
                }
            }
            else 
            {
                try
                {
                    // Interactive mode: leftover lock and killed files are removed first, so that
                    // a polydata.lok file seen later (as Exit reads it) comes from this run.
                    string lockFileName = Path.Combine(workingDirectory, "polydata.lok");
                    if (System.IO.File.Exists(lockFileName))
                      System.IO.File.Delete(lockFileName);
                    string killedFileName = Path.Combine(workingDirectory, "polydata.killed");
                    if (System.IO.File.Exists(killedFileName))
                      System.IO.File.Delete(killedFileName);
                    argsList.Add(">");
                    argsList.Add(updateLogFileName);
                    _communicator.Start("polydata", workingDirectory, argsList, context);

                    // The manager loop runs on its own thread, which is registered with the
                    // communicator; a second thread joins the graphic session, so this method
                    // returns true without waiting for Polydata to finish.
                    PolyflowACLEManager pam = new PolyflowACLEManager(_communicator, workingDirectory, "polydata", null, null);

                    var thread = new ThreadWrapper(pam.EnterLoop);
                    thread.Start();
                    _communicator.AddThread(thread);

                    var thread2 = new ThreadWrapper(_communicator.JoinPolydataGraphic);
                    thread2.Start();
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return true;
        }

        /// <summary>
        /// Reports the state kept by the shared communicator.
        /// </summary>
        public override bool isRunning()
        {
            return _communicator.isRunning();
        }

        /// <summary>
        /// Stops a running process in two ways: through the communicator, ignoring any exception,
        /// and then by the process id written in polydata.lok. Nothing is done if nothing is
        /// running.
        /// </summary>
        public void Exit(IFullContext context)
        {
            if (isRunning())
            {
                try 
                {
                    _communicator.KillProcess();
                }
                catch (Exception)
                {
                }
                // The running flag is cleared before the lock-file lookup, so an early return
                // below still leaves the setup marked as not running.
                _communicator.ResetRunningFlag(false);
                PolydataRc config = (PolydataRc)Utilities.GetPolydataRcObject(Container.ContainerReference, context);
                // A missing configuration object, configuration file name or working directory
                // ends the method without trying the lock file.
                if (config == null)
                    return;
                if (String.IsNullOrEmpty(config.getPA3RCFileName(context)))
                    return;
                string workingDirectory = config.GetWorkingDirectory(context);
                if (String.IsNullOrEmpty(workingDirectory))
                    return;
                string fileName = Path.Combine(workingDirectory, "polydata.lok");
                Console.WriteLine("in PolyflowSetup:Exit, looking for polydata.lok file : "+fileName);
                if (System.IO.File.Exists(fileName))
                {
                    System.IO.StreamReader file = new System.IO.StreamReader(fileName);
                    string readText = file.ReadLine();
                    if (!String.IsNullOrEmpty(readText))
                    {
                        // The first line must be a decimal process id; for example, "4312" kills
                        // the process with id 4312, while a non-numeric line makes Convert.ToInt32
                        // throw.
                        int processID = Convert.ToInt32(readText);
                        Console.WriteLine("in PolyflowSetup:Exit, processID from polydata.lok file = "+processID);
                        file.Close();
                        // Every running process is scanned and only the one with the matching id
                        // is killed.
                        foreach (Process process in Process.GetProcesses())
                        {
                            if (process.Id==processID)
                            {
                                try
                                {
                                    // InvalidOperationException (the process has already exited)
                                    // and Win32Exception (the process cannot be terminated) are
                                    // both ignored.
                                    process.Kill();
                                }
                                catch (InvalidOperationException) { }
                                catch (System.ComponentModel.Win32Exception) { }
                            }
                        }
                    }
                }
                else
                {
                    Console.WriteLine("in PolyflowSetup:Exit, polydata.lok file not found !");
                    Console.WriteLine("==> unable to kill polydata.");
                }

            }
        }

        /// <summary>
        /// Returns true as soon as Utilities.CheckInputParameterValue reports a hit for one input
        /// parameter against templates.upd, and false when no input parameter gives one or there
        /// are none. It throws when the working directory is unset or the template file is missing.
        /// </summary>
        public bool CheckForModifiedInputParameters(IFullContext context, PolydataRc config)
        {

            string workingDirectory = config.GetWorkingDirectory(context);
            if (String.IsNullOrEmpty(workingDirectory))
            {
                throw new ApplicationException("Working directory not defined! " +
                                               "\nUnable to check for modified Input Parameters.");
            }

            string tplFilePath = Path.Combine(workingDirectory, "templates.upd");
            if (!System.IO.File.Exists(tplFilePath))
            {
                throw new ApplicationException("Polyflow template file not found! " +
                                               "\nUnable to check for modified Input Parameters.");
            }

            var previous = GetParametersQuery.InvokeAndWait(context, Container.ContainerReference);

            foreach (string key in previous.Keys)
            {
                Console.WriteLine(" found parameter with id = [" + key + "]");
                DataReference dref = previous[key];
                // Calls ToString on the Access value, so a null value throws; only the exact
                // lowercase text "input" is checked.
                var access = GetEntityPropertyQuery.InvokeAndWait(context, dref, "Access");

                string laccess = access.ToString();
                Console.WriteLine(" found access = [" + laccess + "]");
                Console.WriteLine(" compared to ..ParamInput = [input]");

                if ( laccess == "input" )
                {
                    Console.WriteLine("Matches!");
                    double val;
                    var valObject = GetEntityPropertyQuery.InvokeAndWait(context, dref, "Value");
                    Console.WriteLine("found a val object");
                    // A Quantity is converted to the unit named by the parameter's PolyflowUnits
                    // property before checking; any other value is unboxed as double, and that
                    // cast throws if the value is not a boxed double.
                    if (valObject is Quantity)
                    {
                        Console.WriteLine("val is a Quantity !");
                        var polyfunits = GetEntityPropertyQuery.InvokeAndWait(context, dref, "PolyflowUnits");
                        string qunits = (string)polyfunits;
                        val = ((Quantity)(valObject)).GetConvertedValue(qunits);
                        Console.WriteLine(" with a value := " + val);
                    }
                    else
                    {
                        Console.WriteLine("val is a double !");
                        val = (double)valObject;
                        Console.WriteLine(" with a value := " + val);
                    }

                    Console.WriteLine("checking paramId=" + key + " with value="+val);
                    if (Utilities.CheckInputParameterValue(tplFilePath, key , val))
                    {
                        return true;
                    }
                }

            }


            return false;
        }

        /// <summary>
        /// Returns true when no update is needed, and otherwise returns the result of EditSetup.
        /// Each of these can require an update: a changed template, changed preferences, a changed
        /// solver restart mode, a mismatch in any hash pair, a mesh marked NeedsRefresh, or an
        /// imported setup. It throws only when the working directory is unset.
        /// </summary>
        public bool UpdateWithInputParametersAndPreferences(IFullContext context, 
                                                            PolydataRc config, 
                                                            PolyflowMesh mesh)
        {

            string workingDirectory = config.GetWorkingDirectory(context);
            if (String.IsNullOrEmpty(workingDirectory))
            {
                throw new ApplicationException("Working directory not defined! " +
                                               "\nUnable to update setup with new values of Input Parameters.");
            }

            // does polydata run in template mode ?
            bool TPL_MODE = true; // true if existing templates, false otherwise...

            bool updateRequired = false;
            string tplFilePath = Path.Combine(workingDirectory, "templates.upd");
            if (!System.IO.File.Exists(tplFilePath))
            {
                TPL_MODE = false;
                Console.WriteLine("Polyflow template file not found!");
            }

            // get input parameters...
            var inputParameters = GetParametersQuery.InvokeAndWait(context, Container.ContainerReference);
            // Template mode needs both the template file and at least one parameter; for example,
            // an existing templates.upd with zero parameters sets TPL_MODE to false and skips the
            // template update.
            TPL_MODE = TPL_MODE && inputParameters.Count > 0;
            // The && short-circuits, so the template file is only rewritten in template mode.
            if ( TPL_MODE && UpdateTemplateFileWithInputParameters(context, tplFilePath) )
                updateRequired = true;

            if (!config.CompareHashCodes(context))
            {
                Console.WriteLine("Preferences for {0} have changed ==> update needed!", "Polydata");
                updateRequired = true;
            }

            PolyflowSolution solutionObject = GetSolutionObject(context);
            // Skipped when there is no linked solution object.
            if (solutionObject != null && solutionObject.OldSolverRestartMode != solutionObject.SolverRestartMode)
            {
              updateRequired = true;
            }

            // All four comparisons run before the test, so they are all evaluated even when an
            // earlier one already differs.
            bool hashcodeEquality2 = mesh.CompareHashCodes(context);
            bool resultCE = CompareResultsHashCodes(context);
            bool restartCE = CompareRestartHashCodes(context);
            bool csvCE = CompareCsvHashCodes(context);
            
            if (!resultCE || !restartCE || !csvCE || !hashcodeEquality2 || mesh.State == Melmedex.ProjectSchematic.State.NeedsRefresh)
            {
                Console.WriteLine("Upstream files (msh,res,rst,csv) have changed ==> update needed!");
                updateRequired = true;
            }
            if (ImportedSetup)
            {
                Console.WriteLine("A new Polyflow Dat file has been imported ==> update needed!");
                updateRequired = true;
            }
            bool success = true;
            if (updateRequired)
            {
                // The console file is recreated from scratch on every update; each branch writes
                // the menu answers for one task type, one per line, and EditSetup receives its
                // path.
                string filename = Path.Combine(workingDirectory, "templates.cons");
                System.IO.StreamWriter myFile = new System.IO.StreamWriter(filename);
                if (TaskType == "TASK_FEM")
                { // setup file editing
                    myFile.WriteLine("0");
                }
                else if (TaskType == "TASK_CSV_CONVERSION")
                { // csv export (to txt file)
                    // For example, TASK_CSV_CONVERSION writes the two lines -5 and 9.
                    myFile.WriteLine("-5");
                    myFile.WriteLine("9");
                }
                else if (TaskType == "TASK_RESULTS_CONVERSION")
                { // results export (to rcu file)
                    myFile.WriteLine("5");
                    myFile.WriteLine("4");
                }
                else if (TaskType == "TASK_SHELL_CONVERSION")
                { // shell mesh export (to ashl file)
                    myFile.WriteLine("-8");
                    myFile.WriteLine("10");
                }
                else if (TaskType == "TASK_FRJET_CONVERSION")
                { // FRjet inverse (to ptn file)
                    myFile.WriteLine("-9");
                    myFile.WriteLine("8");
                }
                myFile.Close();

                success = EditSetup.InvokeAndWait(context, Container.ContainerReference, TPL_MODE, filename);
            }

            return success;
        }

        /// <summary>
        /// Writes each input parameter's Value, ParameterId and ParameterName to the given template
        /// file through Utilities.SetInputParameterValue. Every parameter is processed, even after
        /// a hit, and the result is true if any call returned true.
        /// </summary>
        public bool UpdateTemplateFileWithInputParameters(IFullContext context, string updfilename)
        {
            bool foundModified = false;
            var inputParameters = GetParametersQuery.InvokeAndWait(context, Container.ContainerReference);
            if (inputParameters.Count > 0)
            {
                foreach (string key in inputParameters.Keys)
                {
                    Console.WriteLine(" found parameter with key = [" + key + "]");
                    DataReference dref = inputParameters[key];
                    // Only parameters whose Access text is exactly "input" are written; a null
                    // Access value throws here.
                    var access = GetEntityPropertyQuery.InvokeAndWait(context, dref, "Access");

                    string laccess = access.ToString();
                    Console.WriteLine(" found access = [" + laccess + "]");
                    Console.WriteLine(" compared to ..ParamInput = [input]");

                    if ( laccess == "input" )
                    {
                        Console.WriteLine("Matches!");
                        double val;
                        var valObject = GetEntityPropertyQuery.InvokeAndWait(context, dref, "Value");
                        var idObject = GetEntityPropertyQuery.InvokeAndWait(context, dref, "ParameterId");
                        string myId = (string)idObject;
                        var nameObject = GetEntityPropertyQuery.InvokeAndWait(context, dref, "ParameterName");
                        string myName = (string)nameObject;
                        
                        Console.WriteLine("found a val object");
                        // Unlike CheckForModifiedInputParameters, a Quantity's raw Value is
                        // written without unit conversion; any other value must be a boxed double.
                        if (valObject is Quantity)
                        {
                            Console.WriteLine("val is a Quantity !");
                            val = ((Quantity)(valObject)).Value;
                            Console.WriteLine(" with a value := " + val);
                        }
                        else
                        {
                            Console.WriteLine("val is a double !");
                            val = (double)valObject;
                            Console.WriteLine(" with a value := " + val);
                        }
                        Console.WriteLine("updating variable, with Id =" + myId + ", name = " + myName + " & value=" + val);
                        if (Utilities.SetInputParameterValue(updfilename , myId, myName, val))
                        {
                            foundModified = true;
                        }
                    }

                }
            }

            return foundModified;
        }

        /// <summary>
        /// Replaces File with the copy made for the new system and associates that copy with this
        /// container; without a setup file it does nothing.
        /// </summary>
        public void DuplicateFiles(IFullContext context, string oldSystemName, string newSystemName, string destDir)
        {
            if (File != null)
            {
              File = Utilities.CopyFile(context, File, oldSystemName, newSystemName, destDir);
              AssociateFileWithContainerCommand.InvokeAndWait(context, File, Container.ContainerReference);
            }
        }

        /// <summary>
        /// Returns true when an upstream solution or mesh container was updated after this
        /// container, when the mesh hash codes differ, when the mesh is marked NeedsRefresh, or
        /// when a setup was imported; otherwise false.
        /// </summary>
        public bool isRefreshRequired(IFullContext context)
        {

            Console.WriteLine("In PolyflowSetup::isRefreshRequired");
            var output = new Output<SourceContainerDictionary>();
            GetModifiedUpstreamContainersQuery.InvokeAndWait(context, Container.ContainerReference, output);
            SourceContainerDictionary list = output.Get();

            bool typeChanged = false;
            // Each key is a source type name, and only the first container listed for that type is
            // compared.
            foreach (var kp in list)
            {
                switch (kp.Key)
                {
                    case "PolyflowSolution":
                    case "FluentTGridMesh":
                    case "SimulationGeneratedMesh":
                    {
                        long lastSetupUpdate = 
                            context.Project.GetLastUpdateTime(Container.ContainerReference);
                        long lastMeshUpdate = 
                            context.Project.GetLastUpdateTime(kp.Value[0]);
                        Console.WriteLine(" Times are {0}, {1}", lastSetupUpdate, lastMeshUpdate);
                        // Strictly later times only; for example, setup at 100 and mesh at 150
                        // requires a refresh, while equal times do not.
                        if (lastMeshUpdate > lastSetupUpdate) 
                        {
                          Console.WriteLine("Upstream source of type '" + kp.Key + "' has changed => refresh required!");
                          return true;
                        }
                    } 
                    break;

                    // Modified sources of any other type are logged and ignored.
                    default:
                    {
                        Console.WriteLine("Polyflow does not care about the '" + kp.Key + "' Data Type");
                    }
                    break;
                }
            }

            // The mesh checks run only after no upstream timestamp has triggered a refresh, and
            // are skipped when no mesh object exists.
            var mesh = (PolyflowMesh)Utilities.GetPolyflowMshObject(Container.ContainerReference, context);
            if (mesh != null)
            {
                if (!mesh.CompareHashCodes(context))
                {
                    Console.WriteLine("mesh has changed (hash codes different)=> refresh required!");
                    return true;
                }
                if (mesh.State == Melmedex.ProjectSchematic.State.NeedsRefresh)
                {
                    Console.WriteLine("mesh has changed (reading mode modified)=> refresh required!");
                    return true;
                }
            }


            if (this.ImportedSetup)
            {
                return true;
            }

            return typeChanged;
        }

        /// <summary>
        /// Throws when the container has no cells. Runs Refresh when required and stops if it
        /// fails, then either signals outputs as already up to date or runs the full update. Every
        /// path that returns gives NoAction.
        /// </summary>
        public UpdateState Update(IFullContext context, PolydataRc config, PolyflowMesh mesh)
        {
            ReadOnlyCollection<DataReference> cells = GetComponentsForContainerQuery.InvokeAndWait(context, Container.ContainerReference, false);
            if (cells.Count == 0)
                throw new InvalidOperationException("Cannot find cells for Setup container.");

            bool refreshRequired = isRefreshRequired(context);
            Console.WriteLine("refreshRequired ?"+refreshRequired.ToString());
            if (refreshRequired)
            {
                var refreshStatus = Refresh(context, config, mesh);
                Console.WriteLine(" Refreshed done.  Well done?"+refreshStatus.ToString());
                // A failed refresh skips the update and also skips every signal.
                if (!refreshStatus)
                    return new UpdateState { State = UpdateState.StateCode.NoAction };
            }

            // The state of the first cell alone decides whether the setup counts as up to date.
            var state = GetComponentStateQuery.InvokeAndWait(context, cells[0]);
            // The shortcut needs all four conditions; for example, an UpToDate cell with File
            // still null goes to the full update.
            if ( !refreshRequired && state.State == Melmedex.ProjectSchematic.State.UpToDate && !this.ImportedSetup && File != null)

            {
                Console.WriteLine(" we are already up-to-date .. nothing else to do!");
                using (context.ContainerWriteLock(Container.ContainerReference))
                    Container.SignalOutputsGenerated();
            }
            else
            {
                Console.WriteLine(" Updating ..");
                // The container is signalled refreshed and outputs generated only when the update
                // succeeds; a failure leaves it without signals.
                if (UpdateWithInputParametersAndPreferences(context, config, mesh))
                {
                    using (context.ContainerWriteLock(Container.ContainerReference))
                    {
                        Console.WriteLine("in setup::update :  updated done => marking container with a SignalOutputsGenerated!");
                        Container.SignalRefreshed();
                        Container.SignalOutputsGenerated();
                    }
                }
            }

            return new UpdateState { State = UpdateState.StateCode.NoAction };
        }

        /// <summary>
        /// InitFile runs first so that the working directory is available. The mesh is always asked
        /// to update from upstream, because that call is the left operand of ||, and a coherence
        /// check follows only for a new mesh or an imported setup.
        /// </summary>
        public bool Refresh(IFullContext context, PolydataRc config, PolyflowMesh mesh)
        {
            config.InitFile(context);
            string workingDirectory = config.GetWorkingDirectory(context);

            bool hasNewMsh = mesh.UpdateFromUpstreamContainers(context, workingDirectory) ||
                             (mesh.State == Melmedex.ProjectSchematic.State.NeedsRefresh);

            bool refreshStatus = true;
            if (hasNewMsh || this.ImportedSetup)
            {
                Console.WriteLine("new mesh detected => Check of coherence between mesh and setup needed!");
                refreshStatus = CheckMeshSetupCoherence(context, config, mesh);
                Console.WriteLine("Coherent ?"+refreshStatus.ToString());
            }

            // SignalRefreshed is sent only when there was no check or the check passed.
            if (refreshStatus)
                using (context.ContainerWriteLock(Container.ContainerReference))
                    Container.SignalRefreshed();

            return refreshStatus;
        }

        /// <summary>
        /// Runs Polydata in check mode on a copy of the setup against the current mesh and maps its
        /// exit code: 0 returns true, 1, 2 and 3 throw with matching messages, and any other value
        /// returns false. The mesh, setup and working directory must all exist, or it throws first.
        /// </summary>
        public bool CheckMeshSetupCoherence(IFullContext context, PolydataRc config, PolyflowMesh mesh)
        {
            config.InitFile(context);

            // look for mesh 
            String mshFileName = mesh.getMshFileName(context);
            if (!System.IO.File.Exists(mshFileName))
                throw new Exception("Cannot check coherence between mesh and setup: no msh file found.");

            // look for setup
            String datFileName = getDatFileName(context);
            // File.Exists returns false for a null path, so a setup without a registered file
            // throws here.
            if (!System.IO.File.Exists(datFileName))
                throw new Exception("Cannot check coherence between mesh and setup: no dat file found.");

            // look for working directory 
            String workingDirectory = config.GetWorkingDirectory(context);
            if (!Directory.Exists(workingDirectory))
                throw new Exception("Cannot check coherence between mesh and setup: no working directory found.");

            // preparing console file
            String consoleFileName = "coherence.cons";

            // preparing update log file
            String updateLogFileName = "coherence.log";

            // preparing mesh file
            String meshFileName = Utilities.Absolute2RelativePath(workingDirectory, mshFileName);

            // preparing setup file
            Utilities.Absolute2RelativePath(workingDirectory, datFileName);

            // preparing temporary dat file
            String tmpDatFileName = "temp.dat";
            String tmpDatFilePath = Path.Combine(workingDirectory, tmpDatFileName);
            // Overwrites the same temp.dat that StartPolydata uses, so the check never touches the
            // registered setup file.
            System.IO.File.Copy(datFileName, tmpDatFilePath, true);

            // preparing full console file path
            String consoleFilePath = Path.Combine(workingDirectory, consoleFileName);
            // preparing full log file path
            String updateLogFilePath = Path.Combine(workingDirectory, updateLogFileName);

            // The stale log and console files are removed so that JoinCheck cannot read output
            // from a previous check.
            if (System.IO.File.Exists(updateLogFilePath))
                System.IO.File.Delete(updateLogFilePath);

            if (System.IO.File.Exists(consoleFilePath))
                System.IO.File.Delete(consoleFilePath);

            // The console script holds one empty line followed by STOP, and is fed to the process
            // on standard input.
            StreamWriter myFile = new StreamWriter(consoleFilePath);
            myFile.WriteLine();
            myFile.WriteLine("STOP");
            myFile.Close();

            List<String> argsList = new List<String>();
            argsList.Add("-CHECK");
            argsList.Add("-MGR");
            argsList.Add("-MESH");
            argsList.Add(meshFileName);
            argsList.Add("-ID");
            argsList.Add(tmpDatFileName);
            argsList.Add("<");
            argsList.Add(consoleFileName);
            argsList.Add(">");
            argsList.Add(updateLogFileName);

            _communicator.Start("polydata-menus-checkcoherence", workingDirectory, argsList, context);
            // Blocks until the check ends and reads its result from the coherence log.
            int jres = _communicator.JoinCheck(updateLogFilePath);
            if (jres==1)
                throw new ApplicationException(Message.Format("Error detected: mesh and setup are incompatible. Please, modify the mesh or delete the setup (reset the setup component)!", new object[0]));
            else if (jres==2)
                throw new ApplicationException(Message.Format("Error detected: setup is invalid. Please, edit or delete the setup (reset the setup component)!", new object[0]));
            else if (jres==3)
                throw new ApplicationException(Message.Format("Unexpected error detected: Polydata stopped abruptly. Please, send current project to the MELMEDEX support team!", new object[0]));

            return (jres==0);
        }

        /// <summary>
        /// A null list remaps unconditionally; otherwise File is remapped only when the list
        /// contains it, and is left alone when File is null.
        /// </summary>
        public void RemapFileReferences(IFullContext context, ReadOnlyCollection<DataReference> filesToRemap,
                                       string targetDesignPointDirectoryName)
        {
            DataReference drFile = File;
            if (File != null)
            {
                if (filesToRemap == null || filesToRemap.Contains(File))
                    File = GetDesignPointFileQuery.InvokeAndWait(context, drFile, targetDesignPointDirectoryName);
            }
        }

        /// <summary>
        /// Passes the operation on to the base check under the Polydata application name.
        /// </summary>
        public override void CheckIfInApplicationBusyState(PFLApplicationBusyOperationEnums operationName)
        {
          this.CheckIfRunableDataObjectIsInApplicationBusyState(operationName, "Polydata");
        }
    }
}
