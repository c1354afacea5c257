// Host stand-in: thrown when an event could not be delivered.
namespace Melmedex.Core.Events
{
    public partial class EventPublishFailedException : System.Exception
    {
        public EventPublishFailedException(string message, System.Exception inner) : base(message, inner) { Errors = new[] { inner }; }
        public System.Collections.Generic.IEnumerable<System.Exception> Errors { get; private set; }
    }
}
