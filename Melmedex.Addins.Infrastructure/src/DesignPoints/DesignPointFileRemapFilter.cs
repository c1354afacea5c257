using Melmedex.Utilities;
using Melmedex.Core;
using Melmedex.Core.Events;

namespace Melmedex.Addins.Infrastructure.DesignPoints
{
    /// <summary>
    /// A filter for events wrt. design point mapping.
    /// </summary>
    public class DesignPointFileRemapFilter : StandardTopicFilter
    {
        /// <summary>
        /// Create the topic filter.  Topics are "DesignPoint" and "Project".
        /// </summary>
        public DesignPointFileRemapFilter() : base(ListOperations.Create (new string [] { "DesignPoint", "Project" }))
        {
            
        }

        /// <summary>
        /// True if the event passes, false otherwise.
        /// </summary>
        /// <param name="eventInformation">The event information to filter on</param>
        /// <returns>true if this should be passed</returns>
        public override bool IsMatch(IEvent eventInformation)
        {
            // The base filter checks the topic first. The event name is tested only after that
            // check passes.
            if (base.IsMatch(eventInformation))
            {
                // Any other event on these topics is ignored. These two names must match the Name
                // tests in DesignPointFileRemapObserver.Receive.
                if (eventInformation.Name == "DesignPointChanged" || eventInformation.Name == "AboutToDeleteDesignPointFilesFromPartialUpdate")
                {
                    return true;
                }
            }
            return false;
        }
    }
}
