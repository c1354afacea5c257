using Melmedex.Core.Commands;

namespace Melmedex.Rom.Events
{
    /// <summary>
    /// And event for a producing solver system.
    /// </summary>
    public class SolverSystemEvent : ROMEvent
    {
        /// <summary>
        /// The identifier of the producing solver system.
        /// </summary>
        public string System
        {
            get
            {
                // Returns null if the entry is missing or is not a string.
                return GetData("System") as string;
            }

            private set
            {
                this.AddData("System", value);
            }
        }

        /// <summary>
        /// Every solver system event stores its identifier under the key "System".
        /// </summary>
        internal SolverSystemEvent(string eventName, string system) : base(eventName)
        {
            this.System = system;
        }
    }
}
