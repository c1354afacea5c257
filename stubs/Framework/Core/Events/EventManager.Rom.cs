// Host stand-in: members part 004 calls.
using System.Linq;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Events
{
    public partial class EventManager
    {
        public void SubscribeTopic(IEventObserver observer, string topic) { Subscribe(observer, new StandardTopicFilter(topic)); }

        public bool IsObserverSubscribed(IEventObserver observer) { return _subscriptions.Any(s => s.Key == observer); }
    }

    public partial class StandardDataEvent
    {
        /// <summary>The data references an event carries.</summary>
        public static IDataReferenceSet GetDataEntities(IEvent eventInformation)
        {
            return new DataReferenceSet((eventInformation.GetData("DataReferences") as System.Collections.Generic.IEnumerable<DataReference>) ?? Enumerable.Empty<DataReference>());
        }
    }
}
