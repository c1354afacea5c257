namespace Melmedex.EngineeringData.Commands
{
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;

    /// <summary>
    /// Invokes the ConsolidateMaterails command.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ConsolidateMaterailsInvoker
    {
        /// <summary>
        /// Invokes the ConsolidateMaterails command asynchronously.
        /// </summary>
        /// <param name="context">The context under which to invoke the chain.</param>
        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            Dictionary<DataReference, List<DataReference>> ConsolidateionMap)
        {
            var invoker = new ConsolidateMaterailsInvoker();
            invoker.SetConsolidateionMap(ConsolidateionMap);
            return context.InvokeAsync(ConsolidateMaterailsInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Invokes the ConsolidateMaterails command and blocks the calling thread until the command chain completes execution.
        /// </summary>
        /// <param name="context">The context under which to invoke the chain.</param>
        public static void InvokeAndWait(
            IProtectedContext context,
            Dictionary<DataReference, List<DataReference>> ConsolidateionMap)
        {
            var invoker = new ConsolidateMaterailsInvoker();
            invoker.SetConsolidateionMap(ConsolidateionMap);
            context.InvokeAsync(ConsolidateMaterailsInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates a new invoker that can be used to construct a ConsolidateMaterails command call.
        /// </summary>
        public static ConsolidateMaterailsInvoker Create()
        {
            return new ConsolidateMaterailsInvoker();
        }

        /// <summary>
        /// Sets the ConsolidateionMap parameter for the command.
        /// </summary>
        public ConsolidateMaterailsInvoker SetConsolidateionMap(
            Dictionary<DataReference, List<DataReference>> ConsolidateionMap)
        {
            this._args["ConsolidateionMap"] = ConsolidateionMap;
            return this;
        }

        /// <summary>
        /// Invokes a previously constructed ConsolidateMaterails command chain and blocks the
        /// calling thread until the command chain completes execution.
        /// </summary>
        /// <param name="context">The context under which to invoke the chain.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(ConsolidateMaterailsInvoker.Name, this._args).Wait();
        }

        /// <summary>
        /// Double-dispatch method that invokes this constructed ConsolidateMaterails command chain
        /// on an appropriate system, via a context object known to the command receiver.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, this._args);
        }

        /// <summary>
        /// The name of the underlying command.
        /// </summary>
        public static string Name = "ConsolidateMaterails";

        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
