using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
namespace Melmedex.Polyflow
{
    /// <summary>
    /// Used to call out to the framework <see cref="IProtectedContext" /> and issue commands.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditSetupInvoker
    {
        /// <summary>
        /// Asynchronously invokes the command via its context. Execution will return immediately.
        /// </summary>
        public static Output<bool> InvokeAsync(IProtectedContext context, DataContainerReference SetupContainer, bool templateMode, string ConsoleFilePath)
        {
            var invoker = new EditSetupInvoker();
            invoker.SetSetupContainer(SetupContainer);
            invoker.SettemplateMode(templateMode);
            invoker.SetConsoleFilePath(ConsoleFilePath);
            var outputreturnFlag = new Output<bool>();
            invoker.SetreturnFlag(outputreturnFlag);
            context.InvokeAsync(Name, invoker._args);
            return outputreturnFlag;
        }

        /// <summary>
        /// Synchronously invokes the command via its context. Execution will halt until invocation completes.
        /// </summary>
        public static bool InvokeAndWait(IProtectedContext context, DataContainerReference SetupContainer, bool templateMode, string ConsoleFilePath)
        {
            var invoker = new EditSetupInvoker();
            invoker.SetSetupContainer(SetupContainer);
            invoker.SettemplateMode(templateMode);
            invoker.SetConsoleFilePath(ConsoleFilePath);
            var outputreturnFlag = new Output<bool>();
            invoker.SetreturnFlag(outputreturnFlag);
            context.InvokeAsync(Name, invoker._args).Wait();
            return outputreturnFlag.Get();
        }

        /// <summary>
        /// Creates an instance of this type and returns it to the caller
        /// </summary>
        public static EditSetupInvoker Create()
        {
            return new EditSetupInvoker();
        }

        /// <summary>
        /// Sets the command argument using the provided value and returns the invoker
        /// </summary>
        public EditSetupInvoker SetSetupContainer(DataContainerReference SetupContainer)
        {
            _args[nameof(SetupContainer)] = SetupContainer;
            return this;
        }

        /// <summary>
        /// Sets the command argument using the provided value and returns the invoker
        /// </summary>
        public EditSetupInvoker SettemplateMode(bool templateMode)
        {
            _args[nameof(templateMode)] = templateMode;
            return this;
        }

        /// <summary>
        /// Sets the command argument using the provided value and returns the invoker
        /// </summary>
        public EditSetupInvoker SetConsoleFilePath(string ConsoleFilePath)
        {
            _args[nameof(ConsoleFilePath)] = ConsoleFilePath;
            return this;
        }

        /// <summary>
        /// Sets the command argument using the provided value and returns the invoker
        /// </summary>
        public EditSetupInvoker SetreturnFlag(Output<bool> returnFlag)
        {
            _args[nameof(returnFlag)] = returnFlag;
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

        public static string Name = "EditSetup";
    }
}
