using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
namespace Melmedex.Polyflow
{
    /// <summary>
    /// Used to call out to the framework <see cref="IProtectedContext" /> and issue commands.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteSolutionInvoker
    {
        /// <summary>
        /// Asynchronously invokes the command via its context. Execution will return immediately.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new DeleteSolutionInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Synchronously invokes the command via its context. Execution will halt until invocation completes.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new DeleteSolutionInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates an instance of this type and returns it to the caller
        /// </summary>
        public static DeleteSolutionInvoker Create()
        {
            return new DeleteSolutionInvoker();
        }

        /// <summary>
        /// Sets the command argument using the provided value and returns the invoker
        /// </summary>
        public DeleteSolutionInvoker SetContainer(DataContainerReference Container)
        {
            _args[nameof(Container)] = Container;
            return this;
        }

        /// <summary>
        /// Synchronously invokes the command via its context. Execution will halt until invocation completes.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronously invokes the command via its context. Execution will return immediately.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static string Name = "DeleteSolution";
    }
}
