using Melmedex.Core.Commands;

namespace Melmedex.Rom.Events
{
    /// <summary>
    /// Common contents of an event related to a producing solver system.
    /// </summary>
    public class SolverSystemEventArgs : CommandEventArgs
    {
        /// <summary>
        /// The identifier of the producing solver system.
        /// </summary>
        public string System { get; private set; }

        /// <summary>
        /// Only this assembly builds these args; the identifier is taken from the published event.
        /// </summary>
        internal SolverSystemEventArgs(IFullContext context, string system) : base(context)
        {
            this.System = system;
        }

    }
}
