// Host stand-in: an event reporting an exception to the user.
using System;
using Melmedex.Core.Messaging;

namespace Melmedex.Core.Events
{
    public partial class StandardExceptionEvent : StandardMessageEvent
    {
        public StandardExceptionEvent(MessageType type, Exception exception, string message, string name, string source)
            : base(type, name ?? "Exception", source, message) { Exception = exception; }
        public Exception Exception { get; private set; }
    }
}
