namespace Melmedex.TurboSystem.TSBase.App
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;
    using System.Net.NetworkInformation;
    using Melmedex.Addins.Infrastructure.Threading;
    using Melmedex.CFX.Foundation.App;
    using Melmedex.CFX.Foundation.Utils;
    using Melmedex.CFX.Foundation.CUEProtocol;
    using Melmedex.CFX.Foundation.Data;
    using Melmedex.Core.Commands;
    using Melmedex.Core.Events;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Preference;
    using Melmedex.Core.Preference.Queries;
    using Melmedex.TurboSystem.TSBase.App;
    using Melmedex.ProjectSchematic;
    using Melmedex.Core;
    using Melmedex.UI;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Process;
    using Melmedex.UI.Toolkit;

    internal class BGProxy : ApplicationProxy
    {
        /// <summary>
        /// Used to hold the communications channel to the application.
        /// </summary>
        private CUEProtocol _activeAppChannel = null;

        /// <summary>
        /// True while an ACLE release request is being processed. Will prevent the concurrent 
        /// issuing of ACLE release requests.
        /// </summary>
        private bool _requestingALCERelease = false;

        private int _externalProcessID = 0;

        private bool _wbCaseOpen = false;

        /// <summary>
        /// The socket used to listen for application connections on.
        /// </summary>
        private Socket _extsock;

        // used by the external/internal comms thread to synchronize between receiving thread and thread 
        // sending a command.
        private object _syncObj = new object();

        // dictionary of threads keyed by a message being waited on
        private Dictionary<String, List<Thread>> _waitingThreads = new Dictionary<String, List<Thread>>();

        // set to true if we've chosen to terminate the external app.
        private bool _appExited = false;

        // used to sync app startup until app conencts.
        private object _startupSyncObj = new object();

        /// <summary>
        /// Prevent construction
        /// </summary>
        private BGProxy()
        {}

        /// <summary>
        /// Starts the BladeGen application and waits for it to connect.
        /// </summary>
        private void Start()
        {
            if (Running)
                throw new InvalidOperationException("Cannot start application, already running!");

            // Start a stream socket for listening on inbound connections.
            Socket sck = new Socket(AddressFamily.InterNetwork,
                                           SocketType.Stream,
                                           ProtocolType.Tcp);
            IPAddress ipAddress = IPAddress.Loopback;	// accept connections from the local machine only.
            // Port 0 lets the OS choose a free port. It is read back after Bind and passed to the
            // tool as -control-port.
            int portNo = 0;		// Automatically allocate a port

            IPEndPoint endPt = new IPEndPoint(ipAddress, portNo);
            sck.Bind(endPt);

            // A backlog of one is enough because only the single launched process connects.
            sck.Listen(1);	// We expect to only have one incoming connection!

            // get the local end point and the allocated port number.
            IPEndPoint localEndPt = (IPEndPoint)sck.LocalEndPoint;
            portNo = localEndPt.Port;

            CUEAppArgList args = new CUEAppArgList();
            BGAppInfo info = new BGAppInfo((string)GetPreferenceValueQuery.InvokeAndWait(Context, "ProjectPermanentFilesFolder"), "BladeGen");

            args.addArg("-control-port", portNo.ToString());

            CUEAppRunner runner = new CUEAppRunner();
            runner.Start(args, info);
            // The flag is reset before the exit handler is attached, so an earlier run's exit
            // cannot make this start fail.
            _appExited = false;
            runner.ProcessExited += new ProcessUtilities.Notification(runner_ProcessExited);

            _activeAppChannel = null;

            // call blocks until app connects or error occurs.
            _extsock = sck;
            // Accept runs on its own thread so that this thread can also stop waiting when the
            // process exits without ever connecting.
            ThreadWrapper serverConnection = new ThreadWrapper(new ParameterizedThreadStart(AcceptConnection));
            serverConnection.Start();

            lock (_startupSyncObj)
            {
                // The loop guards against spurious wakeups. It ends only when AcceptConnection has
                // set the channel or runner_ProcessExited has set _appExited.
                while (_activeAppChannel == null && !_appExited) 
                    System.Threading.Monitor.Wait(_startupSyncObj);
            }
            if (_appExited)
            {
                // The accept thread would otherwise stay blocked on the listening socket, since no
                // client will arrive.
                serverConnection.Abort();

                _extsock.Close();
                _extsock = null;
                throw new ApplicationException("Application failed to connect.");
            }

            // The read loop starts only once a channel exists. RunExternalComms stops as soon as
            // it sees a null channel.
            ThreadWrapper connectionListener = new ThreadWrapper(new ParameterizedThreadStart(this.RunExternalComms));
            connectionListener.Start();
        }

        private void runner_ProcessExited(int processId)
        {
            // The flag is set before Start is pulsed, so its wait loop sees it when it wakes.
            _appExited = true;
            lock (_syncObj)
            {
                // Any thread blocked on DONE is woken with an Error result, so SaveFile and the
                // other blocking calls do not hang once the process is gone.
                LastCommandResult = CommandResult.Error;
                CheckWaitingThreads("DONE");
            }

            if (HasAcquiredData())
            {
                Console.WriteLine("It appears that an application has shutdown unnaturally");

                // Notify the acquired data the app has ended unexpectedly so that it can secure 
                // all execution objects associated in order to be able to terminate this proxy.
                AcquiredData.AbnormalAppExit();

                // Clear socket to indicate that App is not running
                _activeAppChannel = null;

                lock(_syncObj)
                {
                    Terminate();
                }
            }
            lock (_startupSyncObj)
            {
                // This wakes Start when the process exits before it connects.
                System.Threading.Monitor.PulseAll(_startupSyncObj);
            }
        }

        /// <summary>
        /// Blocking call - waits for socket connection to be made.
        /// </summary>
        private void AcceptConnection(object parameter)
        {
            Socket extsock2 = _extsock.Accept();
            // The channel is assigned before the pulse, because Start's wait loop tests it.
            _activeAppChannel = new CUEProtocol(extsock2);
            // Only one connection is accepted, so the listening socket reference is dropped.
            _extsock = null;
            lock (_startupSyncObj)
            {
                System.Threading.Monitor.PulseAll(_startupSyncObj);
            }
        }

        /// <summary>
        /// Starts the application.
        /// </summary>
        public void LoadApplication()
        {
            if (!Running)
            {
                Start();
            }
        }

        /// <summary>
        /// Loads a file.
        /// </summary>
        /// <param name="filename">The filename to load.</param>
        public void LoadFile(string filename)
        {
            string data = "Load file," + filename;
            sendCmd("PTSK", data);
        }

        /// <summary>
        /// Creates a new session
        /// </summary>
        /// <param name="filename">The filename to save.</param>
        public void NewCase(string filename)
        {
            string data = "New Session," + filename;
            sendCmd("PTSK", data);
        }

        /// <summary>
        /// Saves a file.  Blocks for confirmation the file has been written.
        /// </summary>
        /// <param name="filename">The filename to save.</param>
        public void SaveFile(string filename)
        {
            if(_wbCaseOpen)
            {
                // WaitOnMessage releases this monitor, so the lock must be held on entry. It is
                // taken before the command is sent so that the reply cannot be handled before
                // this thread is registered. The thread then sleeps until the comms thread
                // handles DONE and interrupts it, or until the process exits.
                System.Threading.Monitor.Enter(_syncObj);
                try { sendCmd("SAVE", filename); }
                catch { System.Threading.Monitor.Exit(_syncObj); throw; }
                WaitOnMessage("DONE", -1);
            }
        }

        public void CloseDocument()
        {
            if (_wbCaseOpen)
            {
                // The flag is cleared before CCAS is sent. When the tool's own CCAS arrives,
                // ProcessMsg sees no open case and does not run ExitExternalAppCommand.
                _wbCaseOpen = false;
                if (Running)
                {
                    System.Threading.Monitor.Enter(_syncObj);
                    try { sendCmd("CCAS", ""); }
                    catch { System.Threading.Monitor.Exit(_syncObj); throw; }
                    WaitOnMessage("DONE", -1);
                }
            }
        }

        public void WriteTGFiles(string filepath)
        {
            if (_wbCaseOpen)
            {
                FileInfo fInfo = new FileInfo(filepath);
                string folderpath = fInfo.DirectoryName;
                string filename = fInfo.Name;                
                string extn = fInfo.Extension;
                // For example, C:\w\rotor.gtm gives folder C:\w and name rotor, so the data sent
                // is "C:\w,rotor".
                if (extn.Length > 0)
                {
                    filename = filename.Substring(0, filename.Length - extn.Length);
                }
                System.Threading.Monitor.Enter(_syncObj);
                try { sendCmd("XTGF", folderpath + "," + filename); }
                catch { System.Threading.Monitor.Exit(_syncObj); throw; }
                WaitOnMessage("DONE", -1);
            }
        }

        /// <summary>
        /// Send a command to the external application.
        /// </summary>
        /// <param name="code">Command code</param>
        /// <param name="data">Command data</param>
        protected void sendCmd(string code, string data)
        {
            if (ActiveAppChannel == null)
                throw new InvalidOperationException(Message.Format("{0} has terminated before command could be sent.", Name));

            // Writes from several threads are serialised so that messages do not interleave on the
            // socket.
            lock (_syncObj)
            {
                this.ActiveAppChannel.WriteMessage(
                    new CUEProtocol.Message(code, data));
            }
        }

        #region BGProxy Implementation

        public bool CaseOpen
        {
            get { return _wbCaseOpen; }
        }

        protected Melmedex.CFX.Foundation.CUEProtocol.CUEProtocol ActiveAppChannel
        {
            get { return _activeAppChannel; }
        }

        protected bool Running
        {
            get { return (ActiveAppChannel != null); }
        }

        #endregion

        #region Application Management

        /// <summary>
        /// Thread deligate to wait for incoming messages.  Handles these messages
        /// or dispatches them to other classes.
        /// </summary>
        protected virtual void RunExternalComms(object parameter)
        {
            try
            {
                // This is the main communications loop.
                while (true)
                {
                    // the thread waits for messages on the socket until
                    // the client closes the connection.
                    if (_activeAppChannel == null)
                        break;

                    // ReadMessage blocks until a message arrives. A socket failure surfaces as
                    // SocketException and ends the loop.
                    CUEProtocol.Message msg = _activeAppChannel.ReadMessage();
                    Console.WriteLine("Received: " + msg.Code);

                    string exceptionMessage = string.Empty;
                    try
                    {
                        // Now process the message received from the client
                        if (!ProcessMsg(msg))
                            Console.WriteLine(" -> [{0}, {1}]", msg.Code, msg.Data);

                        // Waiters are woken only after ProcessMsg has run, so state it sets, such
                        // as _wbCaseOpen, is already visible to them.
                        CheckWaitingThreads(msg.Code);
                    }
                    catch (ApplicationBusyException e)
                    {
                        exceptionMessage = e.Message;
                    }
                    catch (FrameworkBusyException e)
                    {
                        exceptionMessage = e.Message;
                    }
                    catch (System.InvalidOperationException e)
                    {
                        exceptionMessage = e.Message;
                    }
                    catch (System.ApplicationException e)
                    {
                        exceptionMessage = e.Message;
                    }
                    catch (System.Exception e)
                    {
                        exceptionMessage = e.Message;
                    }

                    // Every exception is reported per message, and the loop carries on reading.
                    if (!string.IsNullOrEmpty(exceptionMessage))
                    {
                        string title = Message.Format("An error occurred while processing a message from {0}: {1},{2}"
                                                     , Name, msg.Code, msg.Data);
                        ErrorMessage.showMessage(Context, Melmedex.Core.Messaging.MessageType.Error, "RunExternalComms", exceptionMessage, title);
                    }
                }
            }
            catch (SocketException err)
            {
                Console.WriteLine("Socket error ({0}), closing external comms socket msg={1}",
                    err.ErrorCode, err.Message);
                if (_activeAppChannel != null)
                    _activeAppChannel.Close();
            }
        }

        public override string Name
        {
            get { return "BladeGen"; }
        }

        public override void ReleaseData()
        {
            if (!this.Running)
                return;

            // Send a message to the external application informing it to quit.
            sendCmd("QUIT", "");
            // QUIT is sent before the base release while the channel is still usable.
            base.ReleaseData();
        }

        public virtual void SendRequestACLERelease()
        {
            if (!this.Running)
                throw new InvalidOperationException("Cannot Send ACLE release: application not running.");

            // Just do one at a time!!!
            if (!this._requestingALCERelease)
            {
                // The RELA reply is awaited by blocking on DONE, just like the other blocking
                // commands.
                System.Threading.Monitor.Enter(_syncObj);
                try { sendCmd("RELA", ""); }
                catch { System.Threading.Monitor.Exit(_syncObj); throw; }
                WaitOnMessage("DONE", -1);
            }
        }

        public override void SetEditorTitle(string title)
        {
            if (this.Running)
            {
                sendCmd("WTTL", title);
            }
        }

        /// <summary>
        /// Given the details of an error message when requesting a project save, display an error message.
        /// </summary>
        /// <param name="errorMsg"></param>
        private void DisplayPerformSaveError(string errorMsg)
        {
            ErrorMessage.showMessage(Context
                                     , Melmedex.Core.Messaging.MessageType.Error
                                     , "PerformSave"
                                     , Message.Format("An error occurred while {0} was requesting a Project Save.", Name)
                                     , errorMsg);
        }

        /// <summary>
        /// Issues a project save and handles errors. When using the thread wrapper, some exceptions are not caught. So it is 
        /// best to catch exceptions within this handler where they can be logged properly.
        /// </summary>
        /// <param name="parameter">Not used.</param>
        private void PerformSave(object parameter)
        {
            // SBLK and EBLK bracket the project save. EBLK is sent in the finally block so the
            // tool is always unblocked, even if the save fails.
            sendCmd("SBLK", "");

            string errorMsg = "";
            try
            {
                UIManager.Instance.InvokeOperation(typeof(SaveProjectOperation));
            }
            catch (CommandFailedException e)
            {
                errorMsg = e.Message;
            }
            catch (System.ApplicationException e)
            {
                errorMsg = e.Message;
            }
            catch (ApplicationBusyException e)
            {
                errorMsg = e.Message;
            }
            catch (FrameworkBusyException e)
            {
                errorMsg = e.Message;
            }
            catch (System.Exception e)
            {
                errorMsg = e.Message;
            }
            finally
            {
                try
                {
                    sendCmd("EBLK", "");
                }
                catch (System.Exception ex)
                {
                    // A failure to send EBLK replaces any earlier save error in the message shown.
                    errorMsg = ex.Message;
                }
            }

            if (errorMsg.Length > 0)
            {
                this.DisplayPerformSaveError(errorMsg);
            }
        }

        /// <summary>
        /// Dispatch the message.
        /// </summary>
        /// <param name="msg"></param>
        private bool ProcessMsg(CUEProtocol.Message msg)
        {
            if (msg.Code == "RELA")
            {
                // The request runs on its own thread because it waits on a published event.
                // Running it here would stall the read loop.
                ThreadWrapper requestAcleRelease = new ThreadWrapper(new ParameterizedThreadStart(PerformRequestACLERelease));
                requestAcleRelease.Start();
            }
            else if(msg.Code == "PARM")
            {
                // This code is used to set the value of a parameter in another applicaiton.  We do not explicitly set values in Turbo.
            }
            else if(msg.Code == "PRMC")
            {
                // This code is used to notify the workbench front end that a parameter has
                // been changed in the external application,
                Console.WriteLine("Parameter Changed Message received: " + msg.Data);
            }
            else if(msg.Code == "PRMD")
            {
                // This code is used to notify the workbench front end that a parameter has
                // been deleted in the external application,
                Console.WriteLine("Parameter Delete message received: " + msg.Data);

                //  This string is expected to be parameter names, separated by commas
                string[] paramArray = msg.Data.Split(',');
            }
            else if (msg.Code == "PRJS")
            {
                // The project save runs off the comms thread so that incoming messages are still
                // read while it runs.
                ThreadWrapper performProjSave = new ThreadWrapper(new ParameterizedThreadStart(PerformSave));
                performProjSave.Start();
            }
            else if (msg.Code == "OCAS")
            {
                _wbCaseOpen = true;
                // The state is signalled only when it actually changes.
                if (AcquiredData != null && AcquiredData.State != Melmedex.ProjectSchematic.State.Solved)
                {
                    AcquiredData.State = Melmedex.ProjectSchematic.State.Solved;
                    AcquiredData.SignalState(Context);
                }

            }
            else if (msg.Code == "CCAS")
            {
                if (CaseOpen)
                {
                    Melmedex.TurboSystem.TSBase.Commands.ExitExternalAppCommand.InvokeAsync(JournalContext, AcquiredData.Container.ContainerReference, false);
                }
            }
            else if (msg.Code == "SCAS")
            {
                
            }
            else if (msg.Code == "CMOD")
            {
                AcquiredData.State = Melmedex.ProjectSchematic.State.Solved;
                AcquiredData.SignalState(Context);
            }
            else if (msg.Code == "QUIT")
            {
                Melmedex.TurboSystem.TSBase.Commands.ExitExternalAppCommand.InvokeAsync(JournalContext, AcquiredData.Container.ContainerReference, true);
            }
            else if (msg.Code == "PROC")
            {
                // A non-numeric value throws here, and RunExternalComms reports it. Returning
                // false logs the code and data.
                _externalProcessID = Convert.ToInt32(msg.Data);
                ProcessMonitor.Instance.RegisterExternalProcess(Process.GetProcessById(_externalProcessID));
                return false;
            }
            else
            {
                // Indicate that the code hasn't been recognized
                return false;
            }

            return true;
        }

        /// <summary>
        /// Given the details of an error message when requesting an ACLE release, display an error message.
        /// </summary>
        /// <param name="errorMsg"></param>
        private void DisplayPerformRARError(string errorMsg)
        {
            ErrorMessage.showMessage(Context
                                     , Melmedex.Core.Messaging.MessageType.Warning
                                     , "PerformRequestACLERelease"
                                     , Message.Format("An exception was thrown while {0} was requesting an ACLE release.", Name)
                                     , errorMsg);
        }

        /// <summary>
        /// Issues a request to release ownership of ACLE. When using the thread wrapper, some exceptions are not caught. So it is 
        /// best to catch exceptions within this handler where they can be logged properly.
        /// </summary>
        /// <param name="parameter">Not used.</param>
        private void PerformRequestACLERelease(object parameter)
        {
            string msg = "";
            // _syncObj is held for the whole request, so sendCmd from other threads waits until
            // DONE has been written back to the tool.
            lock (_syncObj)
            {
                _requestingALCERelease = true;

                // Send event
                try
                {
                    EventManager.FrameworkInstance.PublishAndWait(new RequestAcleReleaseEvent("CFX"));
                }
                catch (Exception e)
                {
                    msg = e.Message;
                }
                finally
                {
                    _requestingALCERelease = false;
                    if (ActiveAppChannel != null)
                        ActiveAppChannel.WriteMessage(new CUEProtocol.Message("DONE", ""));
                    System.Threading.Monitor.PulseAll(_syncObj);
                }
            }

            if (msg.Length > 0)
            {
                this.DisplayPerformRARError(msg);
            }
        }

        private void WaitOnMessage(string messageCode, int timeout)
        {
            // This function is used to suspend the thread until the external application is asking to perform a message.
            // We handle this by suspending the thread until the messageCode is processed.
            try
            {
                Console.WriteLine("Thread waiting on messageCode " + messageCode);

                // add ourselves to the list of threads waiting on the given message code
                List<Thread> threads = null;
                // Registration happens while the caller still holds _syncObj, so
                // CheckWaitingThreads cannot run between the command being sent and this thread
                // being listed as a waiter.
                if (!_waitingThreads.TryGetValue(messageCode, out threads))
                {
                    threads = new List<Thread>();
                    _waitingThreads.Add(messageCode, threads);
                }
                // The thread object itself is stored because CheckWaitingThreads wakes waiters
                // with Thread.Interrupt.
                threads.Add(System.Threading.Thread.CurrentThread);

                // release the lock - we expect any thread waiting on us will have left some values
                // for us to read and reset.
                System.Threading.Monitor.Exit(_syncObj);

                // now wait for our message to arrive
                System.Threading.Thread.Sleep(timeout);

            }
            catch (ThreadInterruptedException)
            {
                Console.WriteLine("Thread interrupted.");
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("Unexpected exception: " + ex.ToString());
            }
            finally
            {
                try
                {
                    // The monitor is entered again before the list is touched. The Exit in the
                    // inner finally balances it, so this method leaves the lock released either
                    // way.
                    System.Threading.Monitor.Enter(_syncObj);

                    // we are not waiting any more - let's remove ourselves from the lists
                    List<Thread> threads = null;
                    // CheckWaitingThreads may already have cleared the list before interrupting,
                    // so the entry can be gone.
                    if ((_waitingThreads.TryGetValue(messageCode, out threads)) && (threads.Contains(System.Threading.Thread.CurrentThread)))
                    {
                        threads.Remove(System.Threading.Thread.CurrentThread);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(_syncObj);
                }
            }
            Console.WriteLine("Exiting WaitOnMessage");
        }

        /// <summary>
        /// Monitor is reentrant, so this can also be called by a thread that already holds
        /// _syncObj, such as runner_ProcessExited.
        /// </summary>
        private void CheckWaitingThreads(string messageCode)
        {
            // Enter the monitor only if it has not been entered by the waiting thread
            // while waiting to have threads interrupted. We still want to interrupt all the
            // waiting threads even if they are waiting for different messages. 
            System.Threading.Monitor.Enter(_syncObj); //try to aquire the lock so that we can modify _waitingThreads

            try
            {
                List<Thread> threads = null;
                if (_waitingThreads.TryGetValue(messageCode, out threads))
                {
                    // The list is copied before the original is cleared, and every copied thread
                    // is still interrupted.
                    List<Thread> threadsToInterrupt = new List<Thread>(threads);
                    _waitingThreads[messageCode].Clear();    // the waiting thread will remove itself from "_waitingThreads[messageCode]" as soon as it wakes up
                    foreach (Thread t in threadsToInterrupt)
                    {
                        Console.WriteLine("Interrupting thread " + t);
                        t.Interrupt();
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(_syncObj);
            }
        }

        /// <summary>
        /// Brings the main window of the external application to the front.
        /// </summary>
        internal void BringEditorToFront()
        {
            // The ID stays zero until the tool sends PROC.
            if (_externalProcessID > 0)
                WinOsWinMgr.BringWindowToTop(Process.GetProcessById(_externalProcessID).MainWindowHandle);
        }
        #endregion
        #region BGConstructor Class

        /// <summary>
        /// Used to the register the BGProxy to the framework using an IApplicationConstructor.
        /// </summary>
        internal class BGConstructor : IApplicationConstructor
        {
            IApplicationProxy IApplicationConstructor.GetApplication()
            {
                return new BGProxy();
            }
        }

        #endregion
    }
}
