namespace Melmedex.EngineeringData.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;

    /// <summary>
    /// Invokes the DeleteFromFavorites command.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteFromFavoritesInvoker
    {
        /// <summary>
        /// Invokes the DeleteFromFavorites command asynchronously.
        /// </summary>
        /// <param name="context">The context under which to invoke the chain.</param>
        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            DataReference Material,
            string Source,
            string Format,
            string Name,
            object Type)
        {
            var invoker = new DeleteFromFavoritesInvoker();
            invoker.SetMaterial(Material);
            invoker.SetSource(Source);
            invoker.SetFormat(Format);
            invoker.SetName(Name);
            invoker.SetType(Type);
            return context.InvokeAsync(DeleteFromFavoritesInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Invokes the DeleteFromFavorites command and blocks the calling thread until the command chain completes execution.
        /// </summary>
        /// <param name="context">The context under which to invoke the chain.</param>
        public static void InvokeAndWait(
            IProtectedContext context,
            DataReference Material,
            string Source,
            string Format,
            string Name,
            object Type)
        {
            var invoker = new DeleteFromFavoritesInvoker();
            invoker.SetMaterial(Material);
            invoker.SetSource(Source);
            invoker.SetFormat(Format);
            invoker.SetName(Name);
            invoker.SetType(Type);
            context.InvokeAsync(DeleteFromFavoritesInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates a new invoker that can be used to construct a DeleteFromFavorites command call.
        /// </summary>
        public static DeleteFromFavoritesInvoker Create()
        {
            return new DeleteFromFavoritesInvoker();
        }

        /// <summary>
        /// Sets the Material parameter for the command.
        /// </summary>
        public DeleteFromFavoritesInvoker SetMaterial(
            DataReference Material)
        {
            this._args["Material"] = Material;
            return this;
        }

        /// <summary>
        /// Sets the Source parameter for the command.
        /// </summary>
        public DeleteFromFavoritesInvoker SetSource(
            string Source)
        {
            this._args["Source"] = Source;
            return this;
        }

        /// <summary>
        /// Sets the Format parameter for the command.
        /// </summary>
        public DeleteFromFavoritesInvoker SetFormat(
            string Format)
        {
            this._args["Format"] = Format;
            return this;
        }

        /// <summary>
        /// Sets the Name parameter for the command.
        /// </summary>
        public DeleteFromFavoritesInvoker SetName(
            string Name)
        {
            this._args["Name"] = Name;
            return this;
        }

        /// <summary>
        /// Sets the Type parameter for the command.
        /// </summary>
        public DeleteFromFavoritesInvoker SetType(
            object Type)
        {
            this._args["Type"] = Type;
            return this;
        }

        /// <summary>
        /// Invokes a previously constructed DeleteFromFavorites command chain and blocks the
        /// calling thread until the command chain completes execution.
        /// </summary>
        /// <param name="context">The context under which to invoke the chain.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(DeleteFromFavoritesInvoker.Name, this._args).Wait();
        }

        /// <summary>
        /// Double-dispatch method that invokes this constructed DeleteFromFavorites command chain
        /// on an appropriate system, via a context object known to the command receiver.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, this._args);
        }

        /// <summary>
        /// The name of the underlying command.
        /// </summary>
        public static string Name = "DeleteFromFavorites";

        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
