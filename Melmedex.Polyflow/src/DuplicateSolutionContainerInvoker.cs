using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using System.Collections.Generic;
namespace Melmedex.Polyflow
{
    /// <summary>
    /// Used to call out to the framework <see cref="IProtectedContext" /> and issue commands.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateSolutionContainerInvoker
    {
        /// <summary>
        /// Asynchronously invokes the command via its context. Execution will return immediately.
        /// </summary>
        public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, DataContainerReference Container, string Name, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, object AllSystemProperties)
        {
            var invoker = new DuplicateSolutionContainerInvoker();
            invoker.SetContainer(Container);
            invoker.SetName(Name);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            var outputCreatedContainer = new Output<DataContainerReference>();
            invoker.SetCreatedContainer(outputCreatedContainer);
            invoker.SetAllSystemProperties(AllSystemProperties);
            context.InvokeAsync(DuplicateSolutionContainerInvoker.Name, invoker._args);
            return outputCreatedContainer;
        }

        /// <summary>
        /// Synchronously invokes the command via its context. Execution will halt until invocation completes.
        /// </summary>
        public static DataContainerReference InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Name, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, object AllSystemProperties)
        {
            var invoker = new DuplicateSolutionContainerInvoker();
            invoker.SetContainer(Container);
            invoker.SetName(Name);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            var outputCreatedContainer = new Output<DataContainerReference>();
            invoker.SetCreatedContainer(outputCreatedContainer);
            invoker.SetAllSystemProperties(AllSystemProperties);
            context.InvokeAsync(DuplicateSolutionContainerInvoker.Name, invoker._args).Wait();
            return outputCreatedContainer.Get();
        }

        /// <summary>
        /// Creates an instance of this type and returns it to the caller
        /// </summary>
        public static DuplicateSolutionContainerInvoker Create()
        {
            return new DuplicateSolutionContainerInvoker();
        }

        /// <summary>
        /// Sets the command argument using the provided value and returns the invoker
        /// </summary>
        public DuplicateSolutionContainerInvoker SetContainer(DataContainerReference Container)
        {
            _args[nameof(Container)] = Container;
            return this;
        }

        /// <summary>
        /// Sets the command argument using the provided value and returns the invoker
        /// </summary>
        public DuplicateSolutionContainerInvoker SetName(string Name)
        {
            _args[nameof(Name)] = Name;
            return this;
        }

        /// <summary>
        /// Sets the command argument using the provided value and returns the invoker
        /// </summary>
        public DuplicateSolutionContainerInvoker SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
        {
            _args[nameof(UpstreamContainerMap)] = UpstreamContainerMap;
            return this;
        }

        /// <summary>
        /// Sets the command argument using the provided value and returns the invoker
        /// </summary>
        public DuplicateSolutionContainerInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args[nameof(CreatedContainer)] = CreatedContainer;
            return this;
        }

        /// <summary>
        /// Sets the command argument using the provided value and returns the invoker
        /// </summary>
        public DuplicateSolutionContainerInvoker SetAllSystemProperties(object AllSystemProperties)
        {
            _args[nameof(AllSystemProperties)] = AllSystemProperties;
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

        public static string Name = "DuplicateSolutionContainer";
    }
}
