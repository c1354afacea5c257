/*
 * Launches external Polydata, Polyflow and related tools as child processes and, after they exit,
 * carries their results back into the Workbench data model. Start maps a menu alias to an
 * executable, writes a polyflow.bat wrapper for the Polydata aliases and runs it through cmd.exe
 * or /bin/csh, then hooks Exited so that process_Exited clears _running and raises ProcessExited.
 * StartInBatch instead feeds an input file to standard input and streams standard output into a
 * listing file through the static OutputHandler. The Join methods block on the shared Process
 * field, then read marker files, console logs and polydata.pub in the working directory to set
 * object states, hash codes, parameters and restart modes under container write locks. Join,
 * JoinListingViewer, JoinPolydataGraphic, JoinCheck and the two preference joins read
 * _callbackContext, which only Start assigns, so Start has to run before them.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;

using Melmedex.Addins.Infrastructure.Threading;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Preference;
using Melmedex.Core.Preference.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ParameterManager;

namespace Melmedex.Polyflow
{
   #region PolyflowCommunicator class

    /// <summary>Communicator for Polyflow</summary>
     /// <remarks>
     /// This is a user-customizbale class to facilitate communication between Workbench
     /// and other processes. 
     /// This includes prototypical methods to instantiate an application.  Also included are
     /// event handlers for exiting a process and other methods to facilitate communication
     /// to and from a Workbench Addin Tool.
     /// Refer to the user's guide for more information.
     /// </remarks>
    public class PolyflowCommunicator
    {
        #region ctor
        /// <summary>Constructor for PolyflowCommunicator</summary>
        /// <remarks>Constructor for PolyflowCommunicator</remarks>
        public PolyflowCommunicator( DataObjectContainer cont ) {
            // All run state starts cleared. _callbackContext and _parentContext stay null until
            // Start captures them, so any Join method that dereferences them depends on Start
            // having been called on this instance first.
            _container        = cont;
            _running          = false;
            _updatable        = false;
            _updateinputs     = false;
            _executableName   = null;
            _callbackContext  = null;
            _parentContext    = null;
            _thread           = null;
        }

        /// <summary>
        /// Same as the first constructor except that _updatable is preset. For any executable other
        /// than polyfuse, Join keeps this value and, when it is true, signals generated outputs
        /// after the process exits.
        /// </summary>
        public PolyflowCommunicator( DataObjectContainer cont, Boolean updatable ) {
            _container        = cont;
            _running          = false;
            _updatable        = updatable;
            _updateinputs     = false;
            _executableName   = null;
            _callbackContext  = null;
            _parentContext    = null;
            _thread           = null;
        }


        #endregion

        #region public methods

        /// <summary>
        /// Sets _running directly. The Join methods and WaitForExit return or skip waiting when it
        /// is false. Besides this method, process_Exited clears it, but only for processes started
        /// by Start.
        /// </summary>
        public void ResetRunningFlag(bool flag) {
            _running = flag;
        }

        /// <summary>
        /// Keeps a single wrapper. A later call replaces the stored reference without touching the
        /// previous thread, and KillThread acts only on whichever wrapper was stored last.
        /// </summary>
        public void AddThread( ThreadWrapper th ) {
            _thread = th;
        }

        /// <summary>
        /// Aborts the stored thread, if any, and clears the reference so that a second call does
        /// nothing. JoinPolydataGraphic calls this once its process has exited.
        /// </summary>
        public void KillThread () {
            if (_thread != null ) {
                _thread.Abort();
                _thread = null;
            }
        }

        /// <summary>
        /// Acts only while _running is true. It scans every process on the machine and kills the
        /// one whose Id equals that of the started Process. _running is not changed here; when the
        /// process came from Start, the Exited handler clears it.
        /// </summary>
        public void KillProcess() {

            if ( _running ) {
               Console.WriteLine(" ===== in Polyflow Communicator ====== ");
               Console.WriteLine(" ==> Killing process {0} !", Process.ProcessName);
               foreach ( Process myproc in Process.GetProcesses() ) {
                  if ( myproc.Id == Process.Id ) {
                     myproc.Kill();
                  }
               }
            }

        }

        // method to start a solver process for Polyflow
        public void Start( string executableName,
                           string workingDirectory,
                           List<string> args,
                           IFullContext context)
        {
            // Start resolves the executable in three steps: map the alias, resolve a local path,
            // then either wrap the command in polyflow.bat or launch it directly.
            Console.WriteLine("entering PolyflowCommunicator::Start, with  executableName = " + executableName);
            // The caller's name is kept as exec_alias because executableName is rewritten below,
            // and the later choice of launch method tests the alias rather than the resolved name.
            String exec_alias = executableName;
            // Reset on every Start so that only the updateinputs alias leaves it true.
            // JoinPolydataGraphic reads it to choose the state it sets after a failed session.
            _updateinputs =  false;
            // When true, the resolved executable becomes the first entry of argsList, so
            // argsList.ToString() is a complete command line for the script. When false, the
            // executable is launched itself and argsList holds only its arguments.
            bool is_bat = false;

            // Transfer any 'special' or custom arguments/values that were added in
            // the Main Workbench callback into our list of arguments that are
            // used to set up the Process.
            if (exec_alias == "polydata-menus-updateinputs")
            {
                // For example, the alias polydata-menus-updateinputs runs polydata_core through
                // the script and also sets _updateinputs. The three menu aliases all resolve to
                // polydata_core and differ only in the banner written into the script and in this
                // flag.
                executableName = "polydata_core";
                is_bat = true;
                _updateinputs = true;
            }
            else if (exec_alias == "polydata-menus-checkcoherence")
            {
                executableName = "polydata_core";
                is_bat = true;
            }
            else if (exec_alias == "polydata-menus-convert")
            {
                executableName = "polydata_core";
                is_bat = true;
            }
            else if (exec_alias == "polydata")
            {
                executableName = "polydata";
                is_bat = true;
            }
            else if (exec_alias == "cfdpost")
            {
                executableName = "cfdpost";
                is_bat = false;
            }
            // An alias not listed here passes through unchanged with is_bat still false, so it is
            // launched directly. _executableName keeps the resolved name, and Join compares it
            // with polyfuse.
            _executableName = executableName;

            // Manage any FullContext callback arguments
            _callbackContext = context.CreateCallbackContext();
            // The callback context is created here, and later Join calls use it once the process
            // has ended, so it has to outlive this call.
            _parentContext = context.ParentContext;
            try
            {
                Console.WriteLine("execName = [" + executableName + "]");
                // After resolution, backslashes become forward slashes: for example
                // C:\apps\polydata becomes C:/apps/polydata. The same form is used both in the
                // script line and as FileName for a direct launch.
                string executable = Utilities.getLocalExpandedPolyflowExec(executableName);
                Console.WriteLine("executable = [" + executable + "]");
                executable = executable.Replace("\\", "/");
                PFLAppArgList argsList = new PFLAppArgList();
                 if ( is_bat )
                    argsList.addArg(executable);
                // Caller arguments are appended in order after the optional executable entry. An
                // empty list adds nothing, so a script run then contains just the executable path.
                if (args.Count > 0)
                {
                    foreach (string arg in args)
                    {
                        argsList.addArg(arg);
                    }
                }
                // Editing for Beta
                if ((bool)GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions")) 
                {
                    // Shown only when the ShowBetaOptions preference is true. For script runs
                    // argsList already begins with the executable, so it is not printed twice.
                    if ( is_bat )
                    {
                        StandardMessageEvent eventMsg = new StandardMessageEvent( MessageType.Info, executableName, executableName, Message.Format("Executing command: {0}", argsList.ToString()), "..");
                        EventManager.FrameworkInstance.PublishAndWait(eventMsg);
                    }
                    else
                    {
                        StandardMessageEvent eventMsg = new StandardMessageEvent( MessageType.Info, executableName, executableName, Message.Format("Executing command: {0} {1}", executable, argsList.ToString()), "..");
                        EventManager.FrameworkInstance.PublishAndWait(eventMsg);
                    }
                }

                // UseShellExecute is false so that CreateNoWindow applies. WorkingDirectory is
                // also the folder where polyflow.bat is written, which lets the relative script
                // name passed to cmd.exe or csh resolve.
                ProcessStartInfo procStartInfo = new ProcessStartInfo();
                procStartInfo.CreateNoWindow = true;
                procStartInfo.WorkingDirectory = workingDirectory;
                procStartInfo.ErrorDialog = false;
                procStartInfo.UseShellExecute = false;
                // Each of the four script aliases writes the same file, polyflow.bat, in
                // workingDirectory and overwrites any earlier copy. The banner comes first and the
                // full argsList command line is written last.
                if (exec_alias == "polydata-menus-updateinputs")
                {
                    // create a file polyflow.bat with the command inside
                    StreamWriter outf = new StreamWriter(Path.Combine(workingDirectory, "polyflow.bat"));
                    // Each string already ends in \n and WriteLine adds another line break, so a
                    // blank line follows every echo line in the script.
                    outf.WriteLine ("echo off\n");
                    outf.WriteLine ("echo ======================================\n");
                    outf.WriteLine ("echo ===  Polydata is running in batch  ===\n");
                    outf.WriteLine ("echo ===   to update input parameters   ===\n");
                    outf.WriteLine ("echo ===      and/or preferences        ===\n");
                    outf.WriteLine ("echo ===   Do not close this window!    ===\n");
                    outf.WriteLine ("echo ======================================\n");
                    outf.WriteLine (argsList.ToString ());
                    outf.Close ();

                    // On Windows NT the script runs through cmd.exe /c from the system directory,
                    // and cmd exits when the script ends. Any other platform passes the same file
                    // to /bin/csh.
                    if (System.Environment.OSVersion.Platform == PlatformID.Win32NT)
                    {
                        procStartInfo.FileName = Path.Combine (Environment.SystemDirectory, "cmd.exe");
                        procStartInfo.Arguments = "/c polyflow.bat";
                    }
                    else
                    {
                        procStartInfo.FileName = @"/bin/csh";
                        procStartInfo.Arguments = "polyflow.bat";
                    }
                }
                else if (exec_alias == "polydata-menus-convert")
                {
                    // create a file polyflow.bat with the command inside
                    StreamWriter outf = new StreamWriter(Path.Combine(workingDirectory, "polyflow.bat"));
                    // Same script-and-shell flow as the updateinputs branch; only the banner text
                    // differs.
                    outf.WriteLine ("echo off\n");
                    outf.WriteLine ("echo ======================================\n");
                    outf.WriteLine ("echo ===  Polydata is running in batch  ===\n");
                    outf.WriteLine ("echo ===       to convert a mesh        ===\n");
                    outf.WriteLine ("echo ===   Do not close this window!    ===\n");
                    outf.WriteLine ("echo ======================================\n");
                    outf.WriteLine (argsList.ToString ());
                    outf.Close ();
                      
                    if (System.Environment.OSVersion.Platform == PlatformID.Win32NT)
                    {
                        procStartInfo.FileName = Path.Combine (Environment.SystemDirectory, "cmd.exe");
                        procStartInfo.Arguments = "/c polyflow.bat";
                    }
                    else
                    {
                        procStartInfo.FileName = @"/bin/csh";
                        procStartInfo.Arguments = "polyflow.bat";
                    }
                }
                else if (exec_alias == "polydata-menus-checkcoherence")
                {
                    // create a file polyflow.bat with the command inside
                    StreamWriter outf = new StreamWriter(Path.Combine(workingDirectory, "polyflow.bat"));
                    // Same flow again, with a banner for the coherence check between mesh and
                    // setup.
                    outf.WriteLine ("echo off\n");
                    outf.WriteLine ("echo ======================================\n");
                    outf.WriteLine ("echo ===  Polydata is running in batch  ===\n");
                    outf.WriteLine ("echo ===      to check coherence        ===\n");
                    outf.WriteLine ("echo ===    between mesh and setup      ===\n");
                    outf.WriteLine ("echo ===   Do not close this window!    ===\n");
                    outf.WriteLine ("echo ======================================\n");
                    outf.WriteLine (argsList.ToString ());
                    outf.Close ();

                    if (System.Environment.OSVersion.Platform == PlatformID.Win32NT)
                    {
                        procStartInfo.FileName = Path.Combine (Environment.SystemDirectory, "cmd.exe");
                        procStartInfo.Arguments = "/c polyflow.bat";
                    }
                    else
                    {
                        procStartInfo.FileName = @"/bin/csh";
                        procStartInfo.Arguments = "polyflow.bat";
                    }
                }
                else if (exec_alias == "polydata")
                {
                    // create a file polyflow.bat with the command inside
                    StreamWriter outf = new StreamWriter(Path.Combine(workingDirectory,"polyflow.bat"));
                    // The interactive graphic Polydata session also runs through the script, so
                    // its console banner warns the user not to close the window.
                    outf.WriteLine ("echo off\n");
                    outf.WriteLine ("echo ===================================\n");
                    outf.WriteLine ("echo ===     Polydata is running     ===\n");
                    outf.WriteLine ("echo ===       in graphic mode       ===\n");
                    outf.WriteLine ("echo ===  Do not close this window!  ===\n");
                    outf.WriteLine ("echo ===================================\n");
                    outf.WriteLine (argsList.ToString() );
                    outf.Close ();

                    if (System.Environment.OSVersion.Platform == PlatformID.Win32NT)
                    {
                        procStartInfo.FileName = Path.Combine (Environment.SystemDirectory, "cmd.exe");
                        procStartInfo.Arguments = "/c polyflow.bat";
                    }
                    else
                    {
                        procStartInfo.FileName = @"/bin/csh";
                        procStartInfo.Arguments = "polyflow.bat";
                    }
                }
                else
                {
                    // Reached for cfdpost and for any unlisted alias: the resolved path is started
                    // directly, with argsList as its argument string.
                    Console.WriteLine("starting {0} with no *.bat file!", executable);
                    procStartInfo.FileName = executable;
                    procStartInfo.Arguments = argsList.ToString ();
                    procStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Minimized;
                }

                Console.WriteLine("argsList = [" + argsList.ToString() + "]");
                Console.WriteLine(procStartInfo.FileName + " " + procStartInfo.Arguments);

                try 
                {
                    // If the start fails (for example, file not found or access denied), the
                    // exception is logged and rethrown. _running then stays false and no Exited
                    // handler is attached.
                    Process = Process.Start(procStartInfo);
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    // catch file not found, access rights or similar
                    Console.WriteLine(ex.ToString());
                    throw;
                }
                // Set only after Process.Start returns. Fields assigned earlier in this method,
                // such as _executableName and the contexts, are not rolled back when the start
                // fails.
                _running = true;

                // EnableRaisingEvents has to be true for Exited to fire. The handler runs on a
                // thread-pool thread, clears _running and forwards the event to ProcessExited
                // subscribers.
                Process.EnableRaisingEvents = true;
                Process.Exited += new System.EventHandler(process_Exited);

            }
            catch (Exception e)
            {
                // Any failure, including path resolution or script writing, is logged and rethrown
                // unchanged to the caller.
                Console.WriteLine(e.ToString());
                throw;
            }
        }
        /// <summary>
        /// Returns a start info that is hidden, shows no error dialog and does not use the shell,
        /// with FileName and Arguments left null. It sets _running to true but neither starts a
        /// process nor assigns Process.
        /// </summary>
        public ProcessStartInfo StartInBatch()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(null, null);
            startInfo.ErrorDialog = false;
            startInfo.UseShellExecute = false;
            startInfo.WindowStyle = ProcessWindowStyle.Minimized;
            startInfo.CreateNoWindow = true;
            _running = true;

            return startInfo;
        }

        /// <summary>
        /// Static, so it is shared by every instance. Each StartInBatch call assigns a new writer
        /// here, and the static OutputHandler writes to whichever writer was assigned last.
        /// </summary>
        private static StreamWriter writeListingFile;
        /// <summary>
        /// Optionally echoes the command, builds Process with standard input and output redirected,
        /// and opens the listing file before Process.Start. It then begins asynchronous output
        /// reading and feeds InputFile to the child. The started Process is returned, and
        /// _callbackContext is not touched here.
        /// </summary>
        public Process StartInBatch(IFullContext context, string executable, string workingDirectory, PFLAppArgList arglist, string InputFile, string OutputFile)
        {
            if ( (bool)GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions") )
            {
                StandardMessageEvent eventMsg = new StandardMessageEvent( MessageType.Info, executable, executable, Message.Format("Executing command: {0} {1}", 
                                                                                                                                  executable, arglist.ToString()), "..");
                EventManager.FrameworkInstance.PublishAndWait(eventMsg);
            }

            try 
            {
                Process = new Process();
                Process.StartInfo.WorkingDirectory = workingDirectory;
                Process.StartInfo.FileName = executable;
                Process.StartInfo.Arguments = arglist.ToString();
                Process.StartInfo.ErrorDialog = false;
                Process.StartInfo.UseShellExecute = false;
                Process.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                Process.StartInfo.CreateNoWindow = true;
                // Redirecting standard output is what makes OutputDataReceived fire, and
                // redirecting standard input provides the StandardInput writer used below.
                // Standard error is not redirected, so the child writes it to the inherited error
                // stream.
                Process.StartInfo.RedirectStandardOutput = true;
                Process.StartInfo.RedirectStandardInput = true;
                Process.StartInfo.RedirectStandardError = false;
                // The writer is created before the start so that output events always find it
                // assigned. StreamWriter(path) overwrites an existing listing file.
                writeListingFile = new StreamWriter(OutputFile);

                // The handler is subscribed before Start, and BeginOutputReadLine is called only
                // after Start, which is the order Process requires for asynchronous output
                // reading.
                Process.OutputDataReceived += new DataReceivedEventHandler(OutputHandler);

                Process.Start();

                // StandardInput is available only after Start, because the redirected pipe exists
                // only once the process is running.
                StreamWriter myStreamWriter = Process.StandardInput;
                Process.BeginOutputReadLine();

                Console.WriteLine ("reading input file :" + InputFile);
                StreamReader inFile = new StreamReader(InputFile);
                string myline;
                // Each line is echoed to the console. Non-empty lines are sent to the child, and
                // the first empty line ends the feed: for lines a, b, an empty line and c, only a
                // and b reach the process. Reaching end of file also ends the loop.
                while ( (myline = inFile.ReadLine()) != null ) {
                   Console.WriteLine( myline );
                   if ( myline.Length > 0)
                      myStreamWriter.WriteLine( myline );
                   if ( myline.Length == 0)
                      break;
                }

                // Only the input file reader is closed; the child's standard input writer stays
                // open after this method returns.
                inFile.Close();
                Console.WriteLine ("reading input file .. done");
            }
            catch ( Exception e )
            {
                // Logged and rethrown, so _running keeps its previous value when the batch start
                // fails.
                Console.WriteLine("Running {0} in batch .. get exception:", "Polyflow");
                Console.WriteLine(e.ToString());
                throw;
            }

            // No Exited handler is attached on this path, so within this class only
            // ResetRunningFlag clears _running after a batch process ends.
            _running = true;
            return Process;
        }

        /// <summary>
        /// Runs on a thread-pool thread for every output line. Empty lines are dropped, and a null
        /// Data value marks the end of the stream, which closes the writer and flushes it.
        /// </summary>
        private static void OutputHandler(object sendingProcess, DataReceivedEventArgs outLine)
        {
            // Collect the sort command output.
            if (!String.IsNullOrEmpty(outLine.Data))
            {
                // The line is written with a line break in front of it, so the listing shows a
                // blank line before each output line.
                writeListingFile.WriteLine(Environment.NewLine + outLine.Data);
            }
            else if (outLine.Data == null)
            {
                // end of the output stream: release the listing file
                writeListingFile.Close();
            }
        }

        /// <summary>
        /// Raised from process_Exited with this communicator as sender, and only for processes
        /// started through Start.
        /// </summary>
        public event EventHandler ProcessExited;
        /// <summary>
        /// _running is cleared before subscribers are notified, so isRunning already reports false
        /// inside their handlers. When nobody has subscribed, no event is raised.
        /// </summary>
        private void process_Exited(object sender, EventArgs args)
        {
            _running = false;
            if ( ProcessExited != null )
            {
                ProcessExited(this, args);
            }
        }

        /// <summary>
        /// If _running is already false (for example, because process_Exited ran first), Join
        /// returns at once, skipping both the polyfuse import and the outputs signal.
        /// </summary>
        public void Join(object parameter)
        {
            if (!_running) 
                return;
            // Blocks the calling thread until the child process exits.
            Process.WaitForExit();

            // For Polyfuse, we need to check whether a mesh file has been generated
            if ( _executableName == "polyfuse" )
            {
                // The polyfuse hand-off is a text file whose first line names a mesh file relative
                // to the working directory: a line part.msh means dir/part.msh. The mesh is
                // registered only when that file exists and a callback context is present.
                PolydataRc myRc = Utilities.GetPolydataRcObject(_container.ContainerReference,_callbackContext) as PolydataRc;
                string dir = myRc.GetWorkingDirectory(_callbackContext);
                string dataPassedFilePath = Path.Combine(dir,"import_from_polyfuse.txt");
                if ( File.Exists(dataPassedFilePath) ) 
                {
                    StreamReader inf = new StreamReader(dataPassedFilePath);
                    String myString = inf.ReadLine();
                    if ( myString != null ) 
                    {
                        string mshFilePath = Path.Combine(dir, myString);
                        if ( File.Exists(mshFilePath) ) 
                        {
                            if ( _callbackContext != null )
                            {
                                Console.WriteLine("Mesh coming from {0} is transfered into PolyflowMesh object!","Polyfuse");
                                SetMeshFile.InvokeAndWait(_callbackContext,_container.ContainerReference,mshFilePath);
                                _updatable = true;
                            }
                        }
                    }
                    // The hand-off file is closed and deleted whenever it existed, even if its
                    // mesh was missing. In that case _updatable keeps its earlier value.
                    inf.Close();
                    File.Delete(dataPassedFilePath);
                } 
                else 
                {
                    // With no hand-off file, the polyfuse run counts as having produced nothing,
                    // so the outputs signal below is skipped.
                    _updatable = false;
                }
            }

            // Notify if updatable state has been detected on exit
            if (_updatable)
            {
                // The write lock is held only while the outputs signal is sent, and the using
                // block releases it even if the signal throws.
                using ( _callbackContext.ContainerWriteLock(_container.ContainerReference) )
                {
                    _callbackContext.Project.SignalOutputsGenerated(_container.ContainerReference);
                }
            }
        }

        /// <summary>
        /// Waits for the solver process to exit, clears _running explicitly, then asks the solution
        /// object to kill its listing viewer processes. Without a solution object it only logs a
        /// message.
        /// </summary>
        public void JoinListingViewer(object parameter)
        {
            if (!_running) 
                return;
            Process.WaitForExit();
            ResetRunningFlag(false);

            PolyflowSolution mySolutionObj = Utilities.GetPolyflowResObject(_container.ContainerReference,_callbackContext) as PolyflowSolution;
            if ( mySolutionObj == null ) {
                Console.WriteLine("PolyflowSolution object reference null => unable to close listing viewer!");
                return;
            }
            mySolutionObj.KillListingViewerProcesses(_callbackContext);

            return;
         }

        /// <summary>
        /// After the graphic Polydata session ends, this method classifies the outcome from the
        /// console log and marker files and then updates the setup. An interruption or mesh/data
        /// inconsistency changes nothing in the data model. A crash, an input error or a missing
        /// polydata.pub marks failure states. A clean exit updates parameters, the dat file, the
        /// hash codes and the restart mode. On every path past the object lookups, the marker files
        /// are removed and an Exit command is issued at the end.
        /// </summary>
        public void JoinPolydataGraphic(object parameter)
        {
            if (!_running) 
                return;
            Process.WaitForExit();

            // The helper thread is aborted before the data model is touched, and _running is
            // cleared because this process may not have an Exited handler.
            this.KillThread();
            ResetRunningFlag(false);

            PolydataRc myRc = Utilities.GetPolydataRcObject(_container.ContainerReference,_callbackContext) as PolydataRc;
            // Each of the three early returns below skips the marker-file cleanup and the final
            // Exit command.
            if ( myRc == null ) {
                Console.WriteLine("PolydataRc object reference null => unable to update setup cell!");
                return;
            }
            PolyflowSetup mySetupObj = Utilities.GetPolyflowDatObject(_container.ContainerReference,_callbackContext) as PolyflowSetup;
            if ( mySetupObj == null ) {
                Console.WriteLine("PolyflowSetup object reference null => unable to update setup cell!");
                return;
            }
            PolyflowInputs myInpObj = Utilities.GetPolyflowInputsObject(_container.ContainerReference,_callbackContext) as PolyflowInputs;
            if ( myInpObj == null ) {
                Console.WriteLine("PolyflowInputs object reference null => unable to update setup cell!");
                return;
            }

            // verify if there has been some error from reading the console log file
            string dir = myRc.GetWorkingDirectory(_callbackContext);
            // The log is copied to a .tmp file, overwriting any stale copy, and parsed from that
            // copy, which is deleted afterwards. File.Copy throws if polydata_in_batch.log does
            // not exist.
            string consolef = Path.Combine(dir,"polydata_in_batch.log");
            string consolefcp = consolef + ".tmp";
            File.Copy(consolef,consolefcp,true);
            bool fail;
            List<string> consoleErrors = Utilities.ReadConsole(consolefcp,out fail);
            // These flags come from substring matches on the error lines. Both "Error in input"
            // and "We must leave Polydata now" set inputerr.
            bool invalid_structure  = false;
            bool inconsistency      = false;
            bool inputerr           = false;
            // All error lines are joined with line breaks and published as one Info message,
            // whatever the outcome turns out to be.
            if ( consoleErrors.Count > 0 ) {
                string toprint = "";
                foreach ( string err in consoleErrors ) {
                   if ( err.Contains("Invalid update of the data structure") ) 
                      invalid_structure = true; 
                   if ( err.Contains("Error in input") ) 
                      inputerr = true;
                    if  ( err.Contains ("Inconsistency between data and mesh files") )
                        inconsistency = true;
                    if  ( err.Contains ("We must leave Polydata now") )
                        inputerr = true;
                   toprint += err;
                   toprint += "\n";
                }
                StandardMessageEvent eventMsg = new StandardMessageEvent( MessageType.Info, "Summary of the Setup Edit/Update","JoinPolydataGraphic",toprint,null);
                _callbackContext.EventManager.PublishAndWait(eventMsg);
            }
            File.Delete(consolefcp);

            // fill the min to define properly polydata.pub and temp.dat paths
            string templatef = "temp.dat";
            // temp.dat in the working directory holds the setup Polydata just produced, and
            // temp.dat.shdw is the shadow marker whose presence is treated as a crash.
            string tempdatfile = Path.Combine(dir, templatef);
            string killfilet = tempdatfile + ".shdw";

            // verifying if polydata has been properly killed 
            // exit methodology based on killed file created by polydata when interrupted 
            // this remains the prefered methodology
            string killfile = Path.Combine( dir, "polydata.killed");
            // Precedence of outcomes: an interruption (the fail flag from ReadConsole or a
            // polydata.killed file) wins, then a mesh/data inconsistency, then the polydata.pub
            // checks. Neither of the first two changes object states.
            if ( fail || File.Exists(killfile) ) {
                // the execution of Polydata has been interupted, the setup is unchanged
                string toprint = "Polydata session has been interrupted: the setup is unchanged!";
                StandardMessageEvent eventMsg = new StandardMessageEvent( MessageType.Info, "Summary of the Setup Edit/Update","JoinPolydataGraphic",toprint,null);
                _callbackContext.EventManager.PublishAndWait(eventMsg);
            }
            else if (inconsistency == true)
            {
                string systemName = Addin.GetSystemDisplayName(_callbackContext, mySetupObj.Container.ContainerReference);
                StandardErrorEvent eventErr = new StandardErrorEvent ("Error", "Polydata", Message.Format ("The {0} Editor for system {1} exited with an error. The setup (if any) is unchanged. The mesh and data files are not compatible.", "Polyflow", systemName), null);
                EventManager.FrameworkInstance.PublishAndWait(eventErr);
            }
            else 
            {
                // exit methodology based on polydata.pub content comparison
                string pubfile = "polydata.pub";
                pubfile = Path.Combine(dir, pubfile);
                // Any one of three conditions counts as failure: the shadow file exists, an input
                // error was logged, or polydata.pub is missing.
                if ( (File.Exists(killfilet) ) || (inputerr == true) || (!File.Exists(pubfile)) ) {
                    // the execution of Polydata has been interupted, the setup is unchanged
                    // there is a didn't of SHDW created when a crash or erro occurs
                    IDisposable idis1 = _callbackContext.ContainerWriteLock(_container.ContainerReference);
                    try {
                      // After a batch update-inputs run, failure returns both objects to
                      // ProvidingInputParameters; otherwise they become NeedsRefreshed. The
                      // finally block releases the lock even if a state setter throws.
                      if ( _updateinputs ) // update inputs and or preferences in batch mode has been processed
                      {
                        mySetupObj.State = Melmedex.ProjectSchematic.State.ProvidingInputParameters;   
                        myInpObj.State = Melmedex.ProjectSchematic.State.ProvidingInputParameters;   
                      } else {
                        mySetupObj.State = Melmedex.ProjectSchematic.State.NeedsRefreshed;
                        myInpObj.State = Melmedex.ProjectSchematic.State.NeedsRefreshed;
                      }
                      _container.SignalModified();
                    } finally {
                        idis1.Dispose();  // unlocked
                    }

                    // Message precedence: shadow file, then missing polydata.pub, then invalid
                    // data structure, then a generic message. An input error alone therefore gets
                    // the generic text.
                    if ( File.Exists(killfilet) )
                    {
                            string systemName = Addin.GetSystemDisplayName(_callbackContext, mySetupObj.Container.ContainerReference);
                            StandardErrorEvent eventErr = new StandardErrorEvent("Error", "Polydata", Message.Format("The {0} Editor for system {1} exited with an error. The setup (if any) is unchanged. Probably due to a crash of Polydata.", "Polyflow", systemName), null);
                            EventManager.FrameworkInstance.PublishAndWait(eventErr);
                    }
                    else if ( ! File.Exists(pubfile) )
                    {
                            string systemName = Addin.GetSystemDisplayName(_callbackContext, mySetupObj.Container.ContainerReference);
                            StandardErrorEvent eventErr = new StandardErrorEvent("Error", "Polydata", Message.Format("The {0} Editor for system {1} exited without creating a polydata.pub file. Probably due to a STOP of Polydata. Please, perform a \"save and exit\" in Polydata.", "Polyflow", systemName), null);
                            EventManager.FrameworkInstance.PublishAndWait(eventErr);
                    }
                    else if ( invalid_structure )
                    {
                            string systemName = Addin.GetSystemDisplayName(_callbackContext, mySetupObj.Container.ContainerReference);
                            StandardErrorEvent eventErr = new StandardErrorEvent("Error", "Polydata", Message.Format("The {0} Editor for system {1} exited with an error. The setup (if any) is unchanged. Probably due to an invalid value of an input parameter.", "Polyflow", systemName), null);
                            EventManager.FrameworkInstance.PublishAndWait(eventErr);
                    }
                    else 
                    {
                            string systemName = Addin.GetSystemDisplayName(_callbackContext, mySetupObj.Container.ContainerReference);
                            StandardErrorEvent eventErr = new StandardErrorEvent("Error", "Polydata", Message.Format("The {0} Editor for system {1} exited with an error. The setup (if any) is unchanged. See previous message for further details.", "Polyflow", systemName), null);
                            EventManager.FrameworkInstance.PublishAndWait(eventErr);
                    }

                    // end of tag for the dat file
                    string fdatname = mySetupObj.getDatFileName(_callbackContext);
                    // The block is appended only when the setup has a registered dat file that
                    // exists. Its BEGIN EXCEPTION and ENDOF EXCEPTION markers are the same ones
                    // the success path passes to getSHA1Hash.
                    if ( ! String.IsNullOrEmpty(fdatname) ) 
                       if ( File.Exists(fdatname) )
                          using (StreamWriter w = File.AppendText(fdatname)) {
                              w.WriteLine("#");
                              w.WriteLine("BEGIN EXCEPTION");
                              w.WriteLine("Setup unchanged, because error detected.");
                              w.WriteLine("ENDOF EXCEPTION");
                          }
                  } else {

                    // check if parameter tables have been defined in templates.upd; not manadatory
                    string templateupf = "templates.upd";
                    // templates.upd is optional, and whether it exists decides below whether
                    // parameters are created or all are deleted.
                    string fup = Path.Combine(dir, templateupf);
                    // A snapshot of the parameter keys taken before the update, used later to
                    // detect added or removed parameters.
                    var oldParamDict = GetParametersQuery.InvokeAndWait(_callbackContext,_container.ContainerReference);

                    // updated in workbench the parameters connected to templates
                    bool parametersFailed = false;
                    // When CreateParameters throws, the setup is marked NeedsRefreshed and
                    // parametersFailed skips the rest of the success path: no dat copy, no
                    // polydata.pub parsing, no state changes. Without templates.upd, every
                    // parameter is deleted.
                    if ( File.Exists(fup) )
                       try { 
                          CreateParameters.InvokeAndWait(_callbackContext,_container.ContainerReference,fup);
                       } catch ( System.Exception e ) { 
                          IDisposable idis2 = _callbackContext.ContainerWriteLock(_container.ContainerReference);
                          try {
                             mySetupObj.State = Melmedex.ProjectSchematic.State.NeedsRefreshed;
                             _container.SignalModified();
                          } finally {
                             idis2.Dispose(); 
                          }
                          Console.WriteLine(e.ToString());
                          parametersFailed = true;
                       }
                    else
                       DeleteAllParameters.InvokeAndWait(_callbackContext,_container.ContainerReference);

                    if ( ! parametersFailed ) {
                    var newParamDict = GetParametersQuery.InvokeAndWait(_callbackContext,_container.ContainerReference);

                    // Only keys are compared, not values. Old {a, b} and new {a, c} have the same
                    // count, but b is missing, so tableschanged becomes true. Old {a} and new {a,
                    // b} differ in count.
                    bool tableschanged = false;
                    ICollection<string> keys1 = oldParamDict.Keys;
                    ICollection<string> keys2 = newParamDict.Keys;
                    if ( keys1.Count != keys2.Count ) {
                        tableschanged = true;
                    } else {
                        foreach( string mykey in keys1 ) {
                            if ( ! keys2.Contains(mykey) ) {
                               tableschanged = true;
                               break;
                            }
                        }
                    }

                    // compare both files with SHA1
                    // fdatname can be different with the temporary file name in Polydata Core (before and dyring CONUI)
                    bool isolduseful = true;
                    // When the setup has no registered dat file, polyflow.dat in the working
                    // directory is used instead, and isolduseful = false records that fallback for
                    // the SetFile and ResetSetup choice below.
                    string fdatname = mySetupObj.getDatFileName(_callbackContext);
                    if ( String.IsNullOrEmpty(fdatname) )
                    {
                            isolduseful = false;
                            string oldtemplatef = "polyflow.dat";
                            fdatname = Path.Combine(dir, oldtemplatef);
                    }

                    // compare only OPEN and EXCEPTION flags, to check if there is any changes or not
                    string truncatednewphash = Utilities.getSHA1Hash(tempdatfile, "BEGIN OPEN","ENDOF OPEN");
                    truncatednewphash += Utilities.getSHA1Hash(tempdatfile, "BEGIN EXCEPTION","ENDOF EXCEPTION");
                    string truncatedoldphash = Utilities.getSHA1Hash(fdatname, "BEGIN OPEN","ENDOF OPEN");
                    truncatedoldphash += Utilities.getSHA1Hash(fdatname, "BEGIN EXCEPTION","ENDOF EXCEPTION");
                    Console.WriteLine("old dat signature= " + truncatedoldphash);
                    Console.WriteLine("new dat signature= " + truncatednewphash);

                    // newOpened is true when the two signatures match; the beta messages below
                    // report that case as an unchanged setup.
                    bool newOpened = Utilities.compareHashCodes(truncatednewphash,truncatedoldphash);
                    bool show_beta_options = (bool)GetPreferenceValueQuery.InvokeAndWait(_callbackContext, "ShowBetaOptions");
                    if ( show_beta_options) 
                    {
                        if ( newOpened ) {
                            StandardMessageEvent beta_eventMsg = new StandardMessageEvent( MessageType.Info, "Comparing old and new dat","JoinPolydataGraphic",Message.Format("The setup is unchanged."),null);
                            EventManager.FrameworkInstance.PublishAndWait(beta_eventMsg);
                        } else {
                            StandardMessageEvent beta_eventMsg = new StandardMessageEvent( MessageType.Info, "Comparing old and new dat","JoinPolydataGraphic",Message.Format("The setup has been modified."),null);
                            EventManager.FrameworkInstance.PublishAndWait(beta_eventMsg);
                        }
                    }

                    // if no setup detected in tempdatfile then we reset the dat file setup
                    if (!newOpened) {
                        // Only for a changed setup whose old dat file exists: a different version
                        // string in the two files triggers an info message about an older data
                        // file.
                        if ( File.Exists(fdatname) ) {
                           string vnew = Utilities.getVersion(tempdatfile);
                           string vold = Utilities.getVersion(fdatname);
                           if ( vnew != vold ) {
                                StandardMessageEvent eventMsg = new StandardMessageEvent( MessageType.Info, "Comparing old and new dat","JoinPolydataGraphic",
                                                                                         Message.Format("The original data file was created with a older version of the software. The current data file has been updated, downstream cells and systems need an update."),
                                                                                         null);
                                EventManager.FrameworkInstance.PublishAndWait(eventMsg);
                           }
                        }
                    }   

                    // temp.dat overwrites the dat file when the setup signature changed or the
                    // parameter keys changed. The | operator evaluates both operands.
                    if ( ( ! newOpened ) | tableschanged ) {
                        File.Copy(tempdatfile, fdatname, true);
                    }

                    // Create Setup Solution, CSV and Restart Objects
                    if ( File.Exists(fdatname) ) {
                        // A dat file that now exists but was reached through the fallback path is
                        // registered with SetFile. A registered dat file that no longer exists
                        // resets the setup.
                        if ( ! isolduseful )
                            mySetupObj.SetFile(fdatname,_callbackContext);
                    } else {
                         if ( isolduseful )
                             mySetupObj.ResetSetup(_callbackContext);
                    }

                    PolyflowSolution mySolutionObj = mySetupObj.GetSolutionObject(_callbackContext);
                    PolyflowMesh myMeshObj = Utilities.GetPolyflowMshObject(_container.ContainerReference,_callbackContext) as PolyflowMesh;

                    // read in the .pub define the restart, csv and results filenames
                    string resfilename = null;
                    string reshash     = null;
                    string restfilename = null;
                    string resthash     = null;
                    string csvfilename = null;
                    string csvhash     = null;
                    bool undefResFile  = false;
                    bool undefRestartFile = false;
                    bool undefCsvFile  = false;
                    // The first pass looks anywhere in each line for the three undefined-file
                    // markers; any one of them diverts to the warning branch and skips the restart
                    // analysis.
                    StreamReader infile = new StreamReader(pubfile);
                    string line;
                    while ( (line = infile.ReadLine()) != null )
                    {
                        if ( line.Contains("__UNDEFINED_RESULTS_FILE__") )
                           undefResFile = true;
                        if ( line.Contains("__UNDEFINED_RESTART_FILE__") )
                           undefRestartFile = true;
                        if ( line.Contains("__UNDEFINED_CSV_FILE__") )
                           undefCsvFile = true;
                    }
                    infile.Close();

                    if ( undefResFile | undefRestartFile | undefCsvFile )
                    {
                        // The setup is marked NeedsRefreshed, then refresh and outputs signals are
                        // sent under the lock, and one warning is published for each undefined
                        // file type found.
                        IDisposable idis3 = _callbackContext.ContainerWriteLock(_container.ContainerReference);
                        try {
                           mySetupObj.State = Melmedex.ProjectSchematic.State.NeedsRefreshed;
                           _container.SignalRefreshed();
                           _container.SignalOutputsGenerated();
                        } finally {
                           idis3.Dispose(); 
                        }
                        string systemName = Addin.GetSystemDisplayName(_callbackContext , _container.ContainerReference);
                        if ( undefResFile ){
                           StandardMessageEvent eventMsg = new StandardMessageEvent( MessageType.Warning, "Polyflow Setup", "Edit", Message.Format("Undefined results file found in Setup of system {0}: Edit is required!",systemName),null);
                           _callbackContext.EventManager.PublishAndWait(eventMsg);
                        }
                        if ( undefRestartFile ){
                           StandardMessageEvent eventMsg = new StandardMessageEvent( MessageType.Warning, "Polyflow Setup", "Edit", Message.Format("Undefined restart file found in Setup of system {0}: Edit is required!",systemName),null);
                           _callbackContext.EventManager.PublishAndWait(eventMsg);
                        }
                        if ( undefCsvFile ){
                           StandardMessageEvent eventMsg = new StandardMessageEvent( MessageType.Warning, "Polyflow Setup", "Edit", Message.Format("Undefined CSV file found in Setup of system {0}: Edit is required!",systemName),null);
                           _callbackContext.EventManager.PublishAndWait(eventMsg);
                        }
                    } else {
                            // The second pass relies on the polydata.pub layout: a file name line
                            // comes right before its keyword line, so previousLine supplies the
                            // name. The lines "run1.res" and "polyflow_result_file" give
                            // resfilename run1.res and the SHA-1 of dir/run1.res.
                            bool readRes = false;
                            bool readRst = false;
                            bool readCsv = false;
                            bool readMsh = false;
                            int num_results = 0;
                            int num_restart = 0;
                            int num_csv     = 0;
                            int num_csv3     = 0;
                            string previousLine = null;
                            // TASK_FEM is used when no line names a task; otherwise the last line
                            // containing TASK_ or _TASK wins.
                            string taskform = "TASK_FEM";

                            infile = new StreamReader(pubfile);
                            while ( (line = infile.ReadLine()) != null )
                            {
                                 if ( line == "polyflow_result_file" ) 
                                 {
                                    resfilename = previousLine;
                                    reshash = Utilities.getSHA1Hash(Path.Combine(dir,resfilename));
                                    Console.WriteLine("found polyflow_result_file : " + resfilename + " " + reshash);
                                    // The line after each file keyword is read and discarded, so
                                    // it is never matched and never becomes previousLine.
                                    string string2 = infile.ReadLine();
                                    readRes = true;
                                    // With several result entries, the name and hash of the last
                                    // one are kept, while num_results counts all of them; the same
                                    // holds for restart and CSV entries.
                                    num_results++;
                                 }
                                 if ( line == "polyflow_restart_file" ) 
                                 {
                                    restfilename = previousLine;
                                    resthash = Utilities.getSHA1Hash(Path.Combine(dir,restfilename));
                                    string string2 = infile.ReadLine();
                                    readRst = true;
                                    num_restart++;
                                 }
                                 if ( line == "polyflow_csv_file" ) 
                                 {
                                    csvfilename = previousLine;
                                    csvhash = Utilities.getSHA1Hash(Path.Combine(dir,csvfilename));
                                    string string2 = infile.ReadLine();
                                    readCsv = true;
                                    num_csv++;
                                 }
                                 if ( line == "polyflow_csv_file (fields init.)" ) 
                                 {
                                    csvfilename = previousLine;
                                    string csvfilename2 = Path.Combine(dir, csvfilename);
                                    string string2 = infile.ReadLine();
                                    // Field-initialisation CSV entries are only counted in
                                    // num_csv3; they set neither readCsv nor csvhash, though
                                    // csvfilename is overwritten.
                                    num_csv3++;
                                 }
                                 if ( line == "polyflow_mesh_file" ) 
                                 {
                                    if (! readMsh) 
                                       readMsh = true;
                                 }
                                 if ( line.Contains("TASK_") | line.Contains("_TASK") )
                                 {
                                    taskform = line;
                                 }
                                 previousLine = line;
                            }
                            infile.Close();

                            // The previous polyflowPost value is preserved before the task type is
                            // converted from the last task line found.
                            myInpObj._oldpolyflowPost = myInpObj._polyflowPost;
                            mySetupObj.TaskType = Utilities.ConvertTaskName(taskform);
                            Console.WriteLine("found task type = " + mySetupObj.TaskType);

                            // Determine solver restart file type
                            if  ( readCsv ) 
                            {
                                // For each file type found, the solution's old hash and the
                                // setup's old and current hashes all get the new file's hash. For
                                // a type that is missing, the solution's file is reset and the
                                // setup's current hash becomes empty.
                                mySolutionObj.OldCsvHashCode = csvhash;
                                mySetupObj.OldCsvHashCode = csvhash;
                                mySetupObj.CurCsvHashCode = csvhash;
                            }
                            else
                            {
                                mySolutionObj.ResetCsvFile(_callbackContext);
                                mySetupObj.CurCsvHashCode = "";
                            }
                            if  ( readRes ) 
                            {
                                mySolutionObj.OldResultHashCode = reshash;
                                mySetupObj.OldResultHashCode = reshash;
                                mySetupObj.CurResultHashCode = reshash;
                            }
                            else
                            {
                                mySolutionObj.ResetResultFile(_callbackContext);
                                mySetupObj.CurResultHashCode = "";
                            }
                            if  ( readRst ) 
                            {
                                mySolutionObj.OldRestartHashCode = resthash;
                                mySetupObj.OldRestartHashCode  = resthash;
                                mySetupObj.CurRestartHashCode  = resthash;
                            }
                            else
                            {
                                mySolutionObj.ResetRestartFile(_callbackContext);
                                mySetupObj.CurRestartHashCode  = "";
                            }

                            // restart is available together with the result file
                            if ( (readRes == true) && (readRst == true) && (readCsv == false) )
                            {
                                // Two independent if-chains pick SolverRestartMode from the flags
                                // and counts. For example, two result files with no restart or CSV
                                // file match only ManyResultFiles in the second chain. A
                                // combination neither chain covers, such as a result file together
                                // with a CSV file, leaves the previous mode unchanged.
                                mySolutionObj.SolverRestartMode = PolyflowSolution.SolverRestartModeEnum.CombineResultRestartFiles;
                            } 
                            // Result file only
                            else if ( (readRes == true) && (readRst == false) && (readCsv == false) && (num_results == 1) )
                            {
                                mySolutionObj.SolverRestartMode = PolyflowSolution.SolverRestartModeEnum.SingleResultFile;
                            }
                            // no restart, no result, no csv read for init
                            else if ( (readRes == false) && (readRst == false) && (readCsv == false) && (num_csv3 == 0) )
                            {
                                // With no files at all the file keys are set to "-1"; num_csv3
                                // tells this case apart from CSV field initialisation, which sets
                                // the same keys.
                                mySolutionObj.SolverRestartMode = PolyflowSolution.SolverRestartModeEnum.NoRestartFile;
                                mySolutionObj.OldRestartFileKey = "-1";
                                mySolutionObj.OldResultFileKey = "-1";
                                mySolutionObj.OldCsvFileKey = "-1";
                            }
                            else if ( (readRes == false) && (readRst == false) && (readCsv == false) && (num_csv3 > 0) )
                            {
                                mySolutionObj.SolverRestartMode = PolyflowSolution.SolverRestartModeEnum.InitializationFromCsvFiles;
                                mySolutionObj.OldRestartFileKey = "-1";
                                mySolutionObj.OldResultFileKey = "-1";
                                mySolutionObj.OldCsvFileKey = "-1";
                            }        
                            // no restart but csv file
                            if ( (readRes == false) && (readRst == true) && (readCsv == true) )
                            {
                                mySolutionObj.SolverRestartMode = PolyflowSolution.SolverRestartModeEnum.CombineCsvRestartFiles;
                            } 
                            // csv file only
                            else if ( (readRes == false) && (readRst == false) && (readCsv == true) && (num_csv == 1) )
                            {
                                mySolutionObj.SolverRestartMode = PolyflowSolution.SolverRestartModeEnum.SingleCsvFile;
                            }
                            // many res file
                            else if ( (readRes == true) && (readRst == false) && (readCsv == false) && (num_results > 1) ) 
                            {
                                mySolutionObj.SolverRestartMode = PolyflowSolution.SolverRestartModeEnum.ManyResultFiles;
                            }
                            else if ( (readRes == false) && (readRst == false) && (readCsv == true) && (num_csv > 1) ) 
                            {
                                mySolutionObj.SolverRestartMode = PolyflowSolution.SolverRestartModeEnum.ManyCsvFiles;
                            }

                            // Refresh hash code for the Polydata preferences
                            if ( myRc != null ) myRc.UpdateHashCode(_callbackContext);

                            // True when the mesh hash comparison reports no change and the mesh is
                            // not in FatalError. It is computed before UpdateHashCode refreshes
                            // the stored mesh hash below, and the beta message reports true as an
                            // unchanged mesh.
                            bool false_mesh_difference = myMeshObj.CompareHashCodes(_callbackContext) && myMeshObj.State != Melmedex.ProjectSchematic.State.FatalError;
                            if ( show_beta_options) 
                            {
                                if ( false_mesh_difference ) {
                                    StandardMessageEvent beta_eventMsg = new StandardMessageEvent( MessageType.Info, "Comparing old and new msh","JoinPolydataGraphic",Message.Format("The mesh is unchanged."),null);
                                    EventManager.FrameworkInstance.PublishAndWait(beta_eventMsg);
                                } else {
                                    StandardMessageEvent beta_eventMsg = new StandardMessageEvent( MessageType.Info, "Comparing old and new msh","JoinPolydataGraphic",Message.Format("The mesh has been modified."),null);
                                    EventManager.FrameworkInstance.PublishAndWait(beta_eventMsg);
                                }
                            }

                            // refreshes the output cell to point to the correct
                            // result, restart and csv files
                            if  ( myMeshObj != null ) myMeshObj.UpdateHashCode(_callbackContext);
                            // Cleared on every run that reaches this point, whether or not the
                            // states below change.
                            mySetupObj.ImportedSetup = false;
                            // States change only when the setup signature changed, the mesh
                            // differs or the parameter keys changed. Setup, inputs and mesh become
                            // UpToDate under the setup container's lock, and the solution then
                            // becomes NeedsUpdate under its own container's lock.
                            if ( ( ( ! newOpened ) || ( ! false_mesh_difference ) ) | tableschanged )
                            {
                                IDisposable idis2 = _callbackContext.ContainerWriteLock(_container.ContainerReference);
                                try {
                                   mySetupObj.State = Melmedex.ProjectSchematic.State.UpToDate;
                                   myInpObj.State = Melmedex.ProjectSchematic.State.UpToDate;
                                   myMeshObj.State = Melmedex.ProjectSchematic.State.UpToDate;
                                   myMeshObj.OldMeshReadingMode = myMeshObj.MeshReadingMode;
                                   _container.SignalRefreshed();
                                   _container.SignalOutputsGenerated();
                                } finally {
                                   idis2.Dispose(); 
                                }
                                IDisposable idis3 = _callbackContext.ContainerWriteLock(mySolutionObj.Container.ContainerReference);
                                try {
                                   mySolutionObj.State = Melmedex.ProjectSchematic.State.NeedsUpdate;
                                   _callbackContext.Project.SignalModified(mySolutionObj.Container.ContainerReference);
                                } finally {
                                   idis3.Dispose();  // unlocked
                                }
                            }
                    }
                    }
                }
            }

            // Exit code
            if ( File.Exists(killfilet) ) File.Delete(killfilet);
            // Both marker files are deleted on every path past the object lookups, so the next
            // session does not read stale interruption or crash markers.
            if ( File.Exists(killfile) ) File.Delete(killfile);

         System.Console.WriteLine("calling Exit");
         // The Exit command targets the setup's container and goes through the root context with
         // PretendToInvoke; mySetupObj is known to be non-null here because of the early returns.
         IFullContext root = _callbackContext.RootContext;
         Exit mycommand = new Exit();
         mycommand.SetContainer(mySetupObj.Container.ContainerReference);
         root.PretendToInvoke(mycommand);
         System.Console.WriteLine ("after Exit");

        }
 
        /// <summary>
        /// There is no _running check here: a null Process makes the method return without doing
        /// anything. Otherwise it waits, then requires the new mesh file, a context and a mesh
        /// object, and throws ApplicationException if any of them is missing.
        /// </summary>
        public void JoinConvert(String mshfile, String logfile, IFullContext context)
        {
            if ( Process != null ) 
            {
                Process.WaitForExit();
                PolyflowMesh myMshObj = Utilities.GetPolyflowMshObject(_container.ContainerReference,context) as PolyflowMesh;
                if ( (File.Exists(mshfile)) && (context != null) && (myMshObj != null))
                {
                    string oldMshFile = myMshObj.getMshFileName(context);
                    myMshObj.SetFile(mshfile,context);
                    // The mesh hash is refreshed only when no mesh file was registered before;
                    // replacing an existing mesh leaves its stored hash as it was.
                    if ( String.IsNullOrEmpty(oldMshFile) ) 
                       myMshObj.UpdateHashCode(context);

                    // verify if there has been some error from reading the console log file
                    bool fail;
                    // Log errors are published for information only; once the mesh file exists the
                    // conversion counts as successful.
                    List<string> consoleErrors = Utilities.ReadConsole(logfile,out fail);
                    if ( consoleErrors.Count > 0 ) {
                        String toprint = "";
                        foreach ( string err in consoleErrors ) {
                            toprint += err;
                            toprint += "\n";
                        }
                        StandardMessageEvent eventMsg = new StandardMessageEvent( MessageType.Info, "Summary of the Conversion","JoinConvert",toprint,null);
                        context.EventManager.PublishAndWait(eventMsg);
                    }

                } else {
                   throw new System.ApplicationException(Message.Format(" Error during conversion of neutral file: new mesh file not created!"));
                }
            }
        }

        /// <summary>
        /// Returns true unless the listing file contains error lines. With a null Process, nothing
        /// is waited for or read, and the result is true.
        /// </summary>
        public bool JoinUpdateInputs(String lstfile, IFullContext context)
        {
            bool myresult = true;
            if ( Process != null ) 
            {
                Process.WaitForExit();

                // verify if there has been some error from reading the console log file
                bool fail;
                List<string> consoleErrors = Utilities.ReadConsole(lstfile,out fail);
                if ( consoleErrors.Count > 0 ) {
                    myresult = false;
                }
                if ( consoleErrors.Count > 0 ) {
                    String toprint = "";
                    foreach ( string err in consoleErrors ) {
                        toprint += err;
                        toprint += "\n";
                    }
                    StandardMessageEvent eventMsg = new StandardMessageEvent( MessageType.Info, "Summary of the Setup Update","JoinUpdateInputs",toprint,null);
                    context.EventManager.PublishAndWait(eventMsg);
                }

            }
            System.Console.WriteLine ("End of JoinUpdateInputs, final status, OK ? " + myresult.ToString());
            return myresult;
        }
        /// <summary>
        /// Returns 0 when no known error was found, 3 for a forced exit, 1 for a mesh/data
        /// inconsistency and 2 for an invalid data-structure update. Because each test requires
        /// myresult == 0, the first matching line decides. For the lines "Inconsistency between
        /// data and mesh files" then "Invalid update of the data structure", the result is 1.
        /// </summary>
        public int JoinCheck(String logfile)
        {
            int myresult = 0;
            if ( Process != null ) 
            {
                Process.WaitForExit();

                // verify if there has been some error from reading the console log file
                bool fail;
                List<string> consoleErrors = Utilities.ReadConsole(logfile,out fail);
                if ( consoleErrors.Count > 0 ) {
                    myresult = 0;
                    string toprint = "";
                    foreach ( string err in consoleErrors ) {
                        if ( err.Contains("We must leave Polydata now") & (myresult == 0) )
                            myresult = 3;
                        if ( err.Contains("Inconsistency between data and mesh files") & (myresult == 0) )
                            myresult = 1;
                        if ( err.Contains("Invalid update of the data structure") & (myresult == 0) )
                            myresult = 2;
                        toprint += err;
                        toprint += "\n";
                    }
                    // The message is published only for a non-zero code and goes through
                    // _callbackContext, which Start assigns.
                    if ( myresult > 0 )
                    {
                        StandardMessageEvent eventMsg = new StandardMessageEvent( MessageType.Info, "Mesh/Setup Check","JoinCheck",toprint,null);
                        _callbackContext.EventManager.PublishAndWait(eventMsg);
                    }
                }

            }
            System.Console.WriteLine ("End of JoinCheck");
            System.Console.WriteLine ("final status, error code = " + myresult);
            System.Console.WriteLine ("after Check coherence between mesh and data file");
            return myresult;
        }


        /// <summary>
        /// Waits for the preference editor to exit, then loads polyflow.p3rc into the working
        /// directory copy. If the preference hash changed, the solution's RunStatus becomes
        /// OutOfDate (when the solution object exists) and the container is signalled as modified
        /// under a write lock.
        /// </summary>
        public void JoinPrefForPolyflow(object parameter)
        {
            if ( _running ) 
            {
                Process.WaitForExit();
                PolyflowRc myRc = Utilities.GetPolyflowRcObject(_container.ContainerReference,_callbackContext) as PolyflowRc;
                if ( myRc == null )
                   return;
                // These initial values are replaced by LoadPolyflowOptions through its out
                // parameters.
                int paOnlyFlag = 1;
                string paOnlyStr = "";
                List<string> myOtherPreferences = new List<string>();
                string pa3rc = myRc.getP3RCFileName(_callbackContext);
                string dir = myRc.GetWorkingDirectory(_callbackContext);
                string tobeCopiedPa3rc = Path.Combine(dir,"polyflow.p3rc");
                Utilities.LoadPolyflowOptions(_callbackContext,pa3rc,tobeCopiedPa3rc, out paOnlyStr, out paOnlyFlag, myOtherPreferences);

                // hashing the results to impact the object file
                PolyflowSolution mySolutionObj = Utilities.GetPolyflowResObject(_container.ContainerReference,_callbackContext) as PolyflowSolution;
                if ( myRc.CompareHashCodes(_callbackContext) == false ) 
                {
                        IDisposable idis1 = _callbackContext.ContainerWriteLock(_container.ContainerReference);
                        try {
                            if ( mySolutionObj != null ) mySolutionObj.RunStatus = PolyflowSolution.RunStatusEnum.OutOfDate;
                            _callbackContext.Project.SignalModified(_container.ContainerReference);
                        } finally {
                            idis1.Dispose(); 
                        }
                }
            }
        }

        /// <summary>
        /// Only waits for a running process; nothing is read or updated afterwards.
        /// </summary>
        public void JoinDefaultPreferences()
        {
            if ( _running ) 
            {
                Process.WaitForExit();

                // nothing done
            }
        }

        /// <summary>
        /// Waits only while _running is true, so after process_Exited or ResetRunningFlag(false) it
        /// returns at once.
        /// </summary>
        public void WaitForExit()
        {
            if ( _running ) 
            {
                Process.WaitForExit();
            }
        }

        /// <summary>
        /// Same pattern as JoinPrefForPolyflow for Polydata: load polydata.p3rc, then signal the
        /// container as modified only if the preference hash changed. No solution status is
        /// changed.
        /// </summary>
        public void JoinPrefForPolydata(object parameter)
        {
            if ( _running ) 
            {
            Process.WaitForExit();

            PolydataRc myRc = Utilities.GetPolydataRcObject(_container.ContainerReference,_callbackContext) as PolydataRc;
            if ( myRc == null )
                 return;


            List<string> myOtherPreferences = new List<string>();
            string pa3rc = myRc.getPA3RCFileName(_callbackContext);
            string dir = myRc.GetWorkingDirectory(_callbackContext);
            string tobeCopiedPa3rc = Path.Combine(dir,"polydata.p3rc");
            Utilities.LoadPolydataOptions(pa3rc,tobeCopiedPa3rc,myOtherPreferences);

                // hashing the results to impact the object file
                if ( myRc.CompareHashCodes(_callbackContext) == false ) 
                {
                    IDisposable idis1 = _callbackContext.ContainerWriteLock(_container.ContainerReference);
                    try {
                        _callbackContext.Project.SignalModified(_container.ContainerReference);
                        Console.WriteLine(" Signal Modified set to container " + _container.Name);
                    } finally {
                        idis1.Dispose(); 
                    }
                }
            }

        }

        /// <summary>
        /// Reports the flag that Start, StartInBatch, process_Exited and ResetRunningFlag maintain.
        /// </summary>
        public bool isRunning()
        {
            return _running;
        }
        #endregion

        #region private and variables declarations members

        private Boolean _running;       // is the process running?
        /// <summary>
        /// Read by Join. Either the constructor presets it, or the polyfuse branch of Join sets it
        /// from whether a mesh was imported.
        /// </summary>
        private Boolean _updatable;     // has any results been generated
        /// <summary>
        /// Set only by Start for the updateinputs alias, and read by JoinPolydataGraphic on its
        /// failure path.
        /// </summary>
        private Boolean _updateinputs;     // has an input update been requested
        private string _executableName; // name of the executable
        
        /// <summary>
        /// The container whose objects the Join methods look up and whose lock they take.
        /// </summary>
        DataObjectContainer _container;     // container reference, some inevitable sharing of pointers

        /// <summary>
        /// Assigned by Start and by StartInBatch, and waited on by every Join method and by
        /// WaitForExit.
        /// </summary>
        public Process Process;             // process'main thread

        /// <summary>
        /// Assigned only in Start, from the caller's context.
        /// </summary>
        public IFullContext          _callbackContext; // callback logins in workbench
        /// <summary>
        /// Stored by Start from the caller's context.
        /// </summary>
        public IProtectedContext     _parentContext ;  // CMD context in workbench

        /// <summary>
        /// Set through AddThread and aborted by KillThread.
        /// </summary>
        public ThreadWrapper         _thread; // thread for data model update

        #endregion


    }

    #endregion

} //name space
