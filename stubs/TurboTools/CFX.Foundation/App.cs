// Stand-in for the outside CFX Foundation library: application proxies that start an external
// editor program and talk to it, and the application manager that hands them out.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;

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
        string GetExecutablePath(PlatformID platform);
    }

    public abstract class ApplicationProxy : IApplicationProxy
    {
        public static int ApplicationResponseTimeout = 600000;
        public virtual string Name { get { return GetType().Name; } }
        public IFullContext Context { get; internal set; }
        public IFullContext JournalContext { get { return Context; } }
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

    /// <summary>Messages of the CUE protocol: a four-letter code and its data.</summary>
    public static class CUEProtocol
    {
        public class Message
        {
            public string Code { get; set; }
            public string Data { get; set; }
            public Message(string code, string data) { Code = code; Data = data; }
        }
    }
}
