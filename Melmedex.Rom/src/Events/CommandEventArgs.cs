namespace Melmedex.Rom.Events
{
    using Melmedex.Core.Commands;

    /// <summary>
    /// A convenience event arguments class that simply contains a reference to the <see cref="IFullContext"/> on which the operation is performed.
    /// </summary>
    public class CommandEventArgs : System.EventArgs
    {
        /// <summary>
        /// Gets the <see cref="IFullContext"/>.
        /// </summary>
        /// <value>The <see cref="IFullContext"/> for the operation.</value>
        public IFullContext Context { get; private set; }

        /// <summary>
        /// Internal, so only this assembly raises events carrying a context.
        /// </summary>
        internal CommandEventArgs(IFullContext context) : base()
        {
            this.Context = context;
        }

    }
}
