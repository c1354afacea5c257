// Host stand-in: the session's message publishing (messages go to the event manager, which keeps them).
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;

namespace Melmedex.Core
{
    public static partial class Session
    {
        public static void PublishMessage(IQueryContext context, MessageType type, string id, string source, string message, string details = null)
        {
            var manager = context == null ? EventManager.FrameworkInstance : context.EventManager;
            manager.PublishAndWait(new StandardMessageEvent(type, id, source, message, details));
        }

        public static void PublishError(IQueryContext context, string id, string source, string message, string details, object extra)
        {
            PublishMessage(context, MessageType.Error, id, source, message, details);
        }
    }
}
