using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;

namespace Melmedex.Rom.Commands
{
    /// <summary>
    /// Invoke the method SignalSnapshotRequestFulfilled
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SignalSnapshotRequestFulfilledInvoker
    {
        /// <summary>
        /// Invokes the SignalSnapshotRequestFulfilled command on the target object.
        /// Signal that the data at the given setup has been transferred.
        /// <para>
        /// To be used after a solver system has switch to acquisition mode.
        /// This routine will also switch the solver system back to operation mode.
        /// 
        /// </para>
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, object Request)
        {
            SignalSnapshotRequestFulfilledInvoker invoker = new SignalSnapshotRequestFulfilledInvoker();
            invoker.SetRequest(Request);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Invokes the SignalSnapshotRequestFulfilled command on the target object.
        /// Signal that the data at the given setup has been transferred.
        /// <para>
        /// To be used after a solver system has switch to acquisition mode.
        /// This routine will also switch the solver system back to operation mode.
        /// 
        /// </para>
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, object Request)
        {
            SignalSnapshotRequestFulfilledInvoker invoker = new SignalSnapshotRequestFulfilledInvoker();
            invoker.SetRequest(Request);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SignalSnapshotRequestFulfilledInvoker Create()
        {
            return new SignalSnapshotRequestFulfilledInvoker();
        }

        /// <summary>
        /// Name of the process request which has been fulfilled
    	
        /// </summary>
        public SignalSnapshotRequestFulfilledInvoker SetRequest(object Request)
        {
            _args["Request"] = Request;
            return this;
        }
        /// <summary>
        /// Write-back all member values before invoking
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Write-back all member values before invoking
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        /// <summary>
        /// Name of the command to invoke
        /// </summary>
        public static string Name = "SignalSnapshotRequestFulfilled";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
