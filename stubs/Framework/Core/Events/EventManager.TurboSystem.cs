// Host stand-in: members part 005 calls.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Events
{
    public enum SuspendBehavior { QueueEvents, DiscardEvents }

    public partial class EventManager
    {
        private readonly Dictionary<IEventObserver, List<KeyValuePair<IEventObserver, IEventFilter>>> _suspended = new Dictionary<IEventObserver, List<KeyValuePair<IEventObserver, IEventFilter>>>();

        /// <summary>Stops delivering events to the observer until Resume; the stand-in drops what comes meanwhile.</summary>
        public void Suspend(IEventObserver observer, SuspendBehavior behavior)
        {
            if (observer == null || _suspended.ContainsKey(observer)) return;
            _suspended[observer] = _subscriptions.Where(s => s.Key == observer).ToList();
            Unsubscribe(observer);
        }

        public void Resume(IEventObserver observer)
        {
            List<KeyValuePair<IEventObserver, IEventFilter>> subscriptions;
            if (observer == null || !_suspended.TryGetValue(observer, out subscriptions)) return;
            _suspended.Remove(observer);
            _subscriptions.AddRange(subscriptions);
        }
    }
}
