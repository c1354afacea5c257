namespace Melmedex.EngineeringData.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;

    /// <summary>
    /// Invokes the DeleteFromFavoriteDeprecated command.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteFromFavoriteDeprecatedInvoker
    {
        /// <summary>
        /// Invokes the DeleteFromFavoriteDeprecated command asynchronously.
        /// </summary>
        /// <param name="context">The context under which to invoke the chain.</param>
        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            DataReference Material)
        {
            var invoker = new DeleteFromFavoriteDeprecatedInvoker();
            invoker.SetMaterial(Material);
            return context.InvokeAsync(DeleteFromFavoriteDeprecatedInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Invokes the DeleteFromFavoriteDeprecated command and blocks the calling thread until the command chain completes execution.
        /// </summary>
        /// <param name="context">The context under which to invoke the chain.</param>
        public static void InvokeAndWait(
            IProtectedContext context,
            DataReference Material)
        {
            var invoker = new DeleteFromFavoriteDeprecatedInvoker();
            invoker.SetMaterial(Material);
            context.InvokeAsync(DeleteFromFavoriteDeprecatedInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates a new invoker that can be used to construct a DeleteFromFavoriteDeprecated command call.
        /// </summary>
        public static DeleteFromFavoriteDeprecatedInvoker Create()
        {
            return new DeleteFromFavoriteDeprecatedInvoker();
        }

        /// <summary>
        /// Sets the Material parameter for the command.
        /// </summary>
        public DeleteFromFavoriteDeprecatedInvoker SetMaterial(
            DataReference Material)
        {
            this._args["Material"] = Material;
            return this;
        }

        /// <summary>
        /// Invokes a previously constructed DeleteFromFavoriteDeprecated command chain and blocks the
        /// calling thread until the command chain completes execution.
        /// </summary>
        /// <param name="context">The context under which to invoke the chain.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(DeleteFromFavoriteDeprecatedInvoker.Name, this._args).Wait();
        }

        /// <summary>
        /// Double-dispatch method that invokes this constructed DeleteFromFavoriteDeprecated command chain
        /// on an appropriate system, via a context object known to the command receiver.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, this._args);
        }

        /// <summary>
        /// The name of the underlying command.
        /// </summary>
        public static string Name = "DeleteFromFavoriteDeprecated";

        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
