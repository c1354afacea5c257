// Stand-in for the outside CFX Foundation library: application proxies that start an external
// editor program and talk to it, and the application manager that hands them out.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Melmedex.CFX.Foundation.Data;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Melmedex.Core.Commands;
using Melmedex.CFX.Foundation.CUEProtocol;
using Melmedex.CFX.Foundation.Utils;
using Protocol = Melmedex.CFX.Foundation.CUEProtocol.CUEProtocol;

namespace Melmedex.CFX.Foundation.App
{
    public interface IApplicationProxy { }

    public interface IApplicationConstructor
    {
        IApplicationProxy GetApplication();
    }

    /// <summary>How to run an application: its executable and arguments.</summary>
    public interface ICUEAppRunInfo
    {
        string WorkingDirectory { get; }
        string GetExecutablePath(PlatformID platform);
    }

    public abstract class ApplicationProxy : IApplicationProxy
    {
        public enum CommandResult { Sent, Error, Timeout, NotRunning }

        public static int ApplicationResponseTimeout = 600000;
        public virtual string Name { get { return GetType().Name; } }
        public IFullContext Context { get; internal set; }
        private IFullContext _journalContext;
        /// <summary>The context the program's own requests run in; the acquiring context unless set.</summary>
        public IFullContext JournalContext { get { return _journalContext ?? Context; } set { _journalContext = value; } }
        /// <summary>The result of the last command the program answered.</summary>
        protected CommandResult LastCommandResult { get; set; }
        public bool HasAcquiredData() { return AcquiredData != null; }
        public SourceDataObject AcquiredData { get; internal set; }
        public string Mode { get; internal set; }
        public bool DataLoadingComplete { get; set; }
        protected Process _process;
        public bool Running { get { return _process != null && !_process.HasExited; } }

        /// <summary>Starts the application process (see LoadApplication).</summary>
        public virtual void Start() { LoadApplication(); }
        public virtual void LoadApplication() { }
        public virtual void ReleaseData() { AcquiredData = null; }
        public virtual void SetEditorTitle(string title) { }
        public virtual void BringEditorToFront() { }
        public virtual void Quit() { Terminate(); }
        public virtual CommandResult SendCCL(string ccl) { return CommandResult.NotRunning; }
        public virtual CommandResult SendCCLNoACLE(string ccl) { return CommandResult.NotRunning; }

        public void Terminate()
        {
            if (Running) { try { _process.Kill(); } catch (InvalidOperationException) { } }
            _process = null;
        }

        public IDisposable CommandBlock() { return CommandBlock(ApplicationResponseTimeout); }
        public IDisposable CommandBlock(int timeout) { return new Block(); }

        protected void DebugComms(string format, params object[] args)
        {
            if (Environment.GetEnvironmentVariable("CFX_DEBUG_COMMS") != null) Console.WriteLine(format, args);
        }

        private class Block : IDisposable { public void Dispose() { } }
    }

    /// <summary>Runs a program to its end (a .exe through mono off Windows).</summary>
    public class CUEAppRunner
    {
        private Process _process;
        /// <summary>Raised with the process id when the program ends.</summary>
        public event Melmedex.Utilities.Process.ProcessUtilities.Notification ProcessExited;

        public void Start(CUEAppArgList args, ICUEAppRunInfo info)
        {
            _process = new Process { StartInfo = StartInfo(info.GetExecutablePath(Environment.OSVersion.Platform), args.ToString(), info.WorkingDirectory), EnableRaisingEvents = true };
            _process.Exited += (s, e) => { var handler = ProcessExited; if (handler != null) handler(_process.Id); };
            _process.Start();
        }

        public int Join()
        {
            _process.WaitForExit();
            return _process.ExitCode;
        }

        internal static ProcessStartInfo StartInfo(string exe, string args, string dir)
        {
            bool viaMono = Environment.OSVersion.Platform == PlatformID.Unix && exe.EndsWith(".exe", StringComparison.OrdinalIgnoreCase);
            return new ProcessStartInfo(viaMono ? "mono" : exe, viaMono ? "\"" + exe + "\" " + args : args)
            {
                WorkingDirectory = string.IsNullOrEmpty(dir) ? Environment.CurrentDirectory : dir,
                UseShellExecute = false
            };
        }
    }

    /// <summary>A proxy whose program is started with "-control-port N" and connects back to this
    /// loopback port; commands go as CUE messages and each is answered by DONE or ERRR.</summary>
    public abstract class CUEApplicationProxy : ApplicationProxy
    {
        private Protocol _channel;
        private readonly object _sync = new object();
        private Protocol.Message _reply;

        protected abstract ICUEAppRunInfo GetAppInfo(string workingDirectory);

        /// <summary>Starts the program; it connects back before this returns (wait is always honoured).</summary>
        public void Start(bool wait) { Start(); }

        public override void Start()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            ICUEAppRunInfo info = GetAppInfo(Environment.CurrentDirectory);
            string mode = Mode == "nogui" ? " -batch" : "";
            _process = Process.Start(CUEAppRunner.StartInfo(info.GetExecutablePath(Environment.OSVersion.Platform), "-control-port " + port + mode, info.WorkingDirectory));
            var accept = listener.AcceptSocketAsync();
            if (!accept.Wait(ApplicationResponseTimeout)) { listener.Stop(); Terminate(); throw new TimeoutException(Name + " did not connect."); }
            listener.Stop();
            _channel = new Protocol(accept.Result);
            new Thread(ReadLoop) { IsBackground = true, Name = Name + " messages" }.Start();
        }

        private void ReadLoop()
        {
            Protocol.Message msg;
            while ((msg = ReadOrNull()) != null)
            {
                if (msg.Code == "DONE" || msg.Code == "ERRR")
                    lock (_sync) { _reply = msg; Monitor.PulseAll(_sync); }
                else
                {
                    // The editor reports each change of its data (CCL run, mesh generated) with a state-change notice.
                    if (msg.Code == "SCHG" && AcquiredData is CUESourceDataObject) ((CUESourceDataObject)AcquiredData).DataChanged = true;
                    ProcessMsg(msg);
                }
            }
            lock (_sync) { _reply = new Protocol.Message("ERRR", "closed"); Monitor.PulseAll(_sync); }
        }

        /// <summary>The next message; null when the program closed the connection (or it broke).</summary>
        private Protocol.Message ReadOrNull()
        {
            var channel = _channel;
            try { return channel == null ? null : channel.ReadMessage(); }
            catch (System.IO.IOException) { return null; }
            catch (ObjectDisposedException) { return null; }
        }

        /// <summary>Handles a message the program sends of its own accord; false when not handled.</summary>
        protected virtual bool ProcessMsg(Protocol.Message msg)
        {
            DebugComms("{0}: unhandled message {1}", Name, msg.Code);
            return false;
        }

        public CommandResult SendCmd(string code, string data)
        {
            if (_channel == null) return CommandResult.NotRunning;
            lock (_sync)
            {
                _reply = null;
                _channel.WriteMessage(new Protocol.Message(code, data));
                while (_reply == null)
                    if (!Monitor.Wait(_sync, ApplicationResponseTimeout)) return CommandResult.Timeout;
                return _reply.Code == "DONE" ? CommandResult.Sent : CommandResult.Error;
            }
        }

        public override CommandResult SendCCL(string ccl) { return SendCmd("CCL ", ccl); }
        public override CommandResult SendCCLNoACLE(string ccl) { return SendCmd("CCLN", ccl); }

        /// <summary>Throws with the message when a command failed or timed out.</summary>
        protected void HandleErrorCondition(CommandResult result, string message)
        {
            if (result == CommandResult.Error || result == CommandResult.Timeout || result == CommandResult.NotRunning)
                throw new UserReadableFailureException(message);
        }

        public override void Quit()
        {
            if (_channel != null) { try { _channel.WriteMessage(new Protocol.Message("QUIT", "")); } catch (Exception) { } _channel.Close(); _channel = null; }
            if (_process != null && !_process.WaitForExit(5000)) Terminate();
            _process = null;
        }
    }
}
