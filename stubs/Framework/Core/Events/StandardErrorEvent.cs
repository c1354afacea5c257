// Host stand-in: an error message published to the user.
using Melmedex.Core.Messaging;

namespace Melmedex.Core.Events
{
    public class StandardErrorEvent : StandardMessageEvent
    {
        public StandardErrorEvent(string name, string source, string message, params object[] details)
            : base(MessageType.Error, name, source, message, details) { }
    }
}
