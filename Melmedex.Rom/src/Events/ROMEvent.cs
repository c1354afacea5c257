using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;

namespace Melmedex.Rom.Events
{
    /// <summary>
    /// An event used to signal something has happened in a ROM project.
    /// </summary>
    public class ROMEvent : StandardEvent
    {
        /// <summary>
        /// The context in which the changes happened.
        /// </summary>
        public IFullContext Context
        {
            get
            {
                // Returns null until PublishAndWait has stored a context.
                return GetData("Context") as IFullContext;
            }

            private set
            {
                this.AddData("Context", value);
            }
        }

        /// <summary>
        /// Every ROM event is published on the ROM topic, so EventSource, which subscribes by
        /// topic, receives it.
        /// </summary>
        internal ROMEvent(string eventName) : base(eventName, Events.EventTopics.ROM, "ROM")
        {
        }

        internal void PublishAndWait(IFullContext context)
        {
            if (null == context)
            {
                throw new ArgumentNullException("context");
            }

            // The context is stored before publishing so that observers can read it from the
            // event.
            Context = context;

            context.EventManager.PublishAndWait(this);
        }
    }
}
