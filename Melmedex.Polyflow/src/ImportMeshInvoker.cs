using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
namespace Melmedex.Polyflow
{
    /// <summary>
    /// Used to call out to the framework <see cref="IProtectedContext" /> and issue commands.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportMeshInvoker
    {
        /// <summary>
        /// Asynchronously invokes the command via its context. Execution will return immediately.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference SetupContainer, string FilePath)
        {
            var invoker = new ImportMeshInvoker();
            invoker.SetSetupContainer(SetupContainer);
            invoker.SetFilePath(FilePath);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Synchronously invokes the command via its context. Execution will halt until invocation completes.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference SetupContainer, string FilePath)
        {
            var invoker = new ImportMeshInvoker();
            invoker.SetSetupContainer(SetupContainer);
            invoker.SetFilePath(FilePath);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates an instance of this type and returns it to the caller
        /// </summary>
        public static ImportMeshInvoker Create()
        {
            return new ImportMeshInvoker();
        }

        /// <summary>
        /// Sets the command argument using the provided value and returns the invoker
        /// </summary>
        public ImportMeshInvoker SetSetupContainer(DataContainerReference SetupContainer)
        {
            _args[nameof(SetupContainer)] = SetupContainer;
            return this;
        }

        /// <summary>
        /// Sets the command argument using the provided value and returns the invoker
        /// </summary>
        public ImportMeshInvoker SetFilePath(string FilePath)
        {
            _args[nameof(FilePath)] = FilePath;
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

        public static string Name = "ImportMesh";
    }
}
