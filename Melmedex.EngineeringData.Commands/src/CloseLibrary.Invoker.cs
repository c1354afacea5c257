namespace Melmedex.EngineeringData.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Invokes the CloseLibrary command.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CloseLibraryInvoker
    {
        /// <summary>
        /// Invokes the CloseLibrary command asynchronously.
        /// </summary>
        /// <param name="context">The context under which to invoke the chain.</param>
        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            DataContainerReference Library)
        {
            var invoker = new CloseLibraryInvoker();
            invoker.SetLibrary(Library);
            return context.InvokeAsync(CloseLibraryInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Invokes the CloseLibrary command and blocks the calling thread until the command chain completes execution.
        /// </summary>
        /// <param name="context">The context under which to invoke the chain.</param>
        public static void InvokeAndWait(
            IProtectedContext context,
            DataContainerReference Library)
        {
            var invoker = new CloseLibraryInvoker();
            invoker.SetLibrary(Library);
            context.InvokeAsync(CloseLibraryInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates a new invoker that can be used to construct a CloseLibrary command call.
        /// </summary>
        public static CloseLibraryInvoker Create()
        {
            return new CloseLibraryInvoker();
        }

        /// <summary>
        /// Sets the Library parameter for the command.
        /// </summary>
        public CloseLibraryInvoker SetLibrary(
            DataContainerReference Library)
        {
            this._args["Library"] = Library;
            return this;
        }

        /// <summary>
        /// Invokes a previously constructed CloseLibrary command chain and blocks the
        /// calling thread until the command chain completes execution.
        /// </summary>
        /// <param name="context">The context under which to invoke the chain.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(CloseLibraryInvoker.Name, this._args).Wait();
        }

        /// <summary>
        /// Double-dispatch method that invokes this constructed CloseLibrary command chain
        /// on an appropriate system, via a context object known to the command receiver.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, this._args);
        }

        /// <summary>
        /// The name of the underlying command.
        /// </summary>
        public static string Name = "CloseLibrary";

        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
