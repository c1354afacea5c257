// Host stand-in: arguments and output slots passed to commands and queries.
using System;
using System.Collections.Generic;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Core.Commands
{
    public partial class ArgumentDictionary : Dictionary<string, object>
    {
        public ArgumentDictionary() { }
        public ArgumentDictionary(IDictionary<string, object> source) : base(source) { }
    }

    /// <summary>Common face of Output&lt;T&gt;, so the invoker can read any output.</summary>
    public interface IOutput
    {
        object Value { get; }
        bool IsSet { get; }
        void SetObject(object value);
    }

    public partial class Output<T> : IOutput
    {
        private T _value;
        public Output() { }
        public Output(T value) { Set(value); }
        public bool IsSet { get; private set; }
        public void Set(T value) { _value = value; IsSet = true; }
        public T Get() { return _value; }
        public T Value { get { return _value; } set { Set(value); } }
        object IOutput.Value { get { return _value; } }
        void IOutput.SetObject(object value) { Set((T)ValueConverter.Convert(value, typeof(T))); }
        public static implicit operator T(Output<T> output) { return output == null ? default(T) : output._value; }
        public override string ToString() { return Convert.ToString(_value); }
    }

    public partial class InvokeConfiguration
    {
        public bool WillBeWaitedFor { get; set; }
        public IProgressMonitor ProgressMonitor { get; set; }
        public InvokeConfiguration Clone() { return (InvokeConfiguration)MemberwiseClone(); }
    }

    public enum CommandCancellationStatus { Normal, None, NotApplicable, Running, Cancelling, Cancelled, CancelledByUserAction, Aborting, Aborted, Interrupting, Interrupted }

    /// <summary>The handle of an invocation. The stand-in runs every command at once, so the result is there when it returns.</summary>
    public partial class CommandAsyncResult
    {
        public CommandAsyncResult(object command, Exception failure) { Command = command; Exception = failure; }
        public object Command { get; private set; }
        public Exception Exception { get; private set; }
        public bool IsCompleted { get { return true; } }
        public bool Succeeded { get { return Exception == null; } }

        /// <summary>Waits for the command; a failure is thrown again here.</summary>
        public void Wait()
        {
            if (Exception != null)
                throw Exception is CommandFailedException ? Exception : new CommandFailedException(Exception.Message, Exception);
        }
    }
}
