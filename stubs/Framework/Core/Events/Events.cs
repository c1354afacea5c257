// Host stand-in: the host's event bus: observers subscribe with a filter; published events reach each matching observer.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.Messaging;

namespace Melmedex.Core.Events
{
    public partial interface IEvent
    {
        string Name { get; }
        string Topic { get; }
        string Source { get; }
        object GetData(string key);
    }

    public partial interface IEventObserver
    {
        void Receive(IEvent eventInformation);
    }

    public partial interface IEventFilter
    {
        bool IsMatch(IEvent eventInformation);
    }

    public partial class StandardEvent : IEvent
    {
        private readonly Dictionary<string, object> _data = new Dictionary<string, object>();

        public StandardEvent(string name, string topic, string source) { Name = name; Topic = topic; Source = source; }

        public string Name { get; private set; }
        public string Topic { get; private set; }
        public string Source { get; private set; }
        public IDictionary<string, object> Data { get { return _data; } }

        public void AddData(string key, object value) { _data[key] = value; }

        public object GetData(string key) { object value; return _data.TryGetValue(key, out value) ? value : null; }
    }

    /// <summary>An event about data objects, on the "Data" topic.</summary>
    public partial class StandardDataEvent : StandardEvent
    {
        public StandardDataEvent(string name, string source) : base(name, "Data", source) { }
        public StandardDataEvent(string name, string source, IEnumerable<DataReference> dataReferences) : this(name, source)
        {
            AddData("DataReferences", dataReferences == null ? new List<DataReference>() : dataReferences.ToList());
        }
        public StandardDataEvent(string name, string source, params DataReference[] dataReferences) : this(name, source, (IEnumerable<DataReference>)dataReferences) { }
    }

    /// <summary>A message for the user, on the "Message" topic.</summary>
    public partial class StandardMessageEvent : StandardEvent
    {
        public StandardMessageEvent(MessageType type, string name, string source, string message, params object[] details) : base(name, "Message", source)
        {
            MessageType = type;
            Message = message;
            AddData("Message", message);
        }
        public MessageType MessageType { get; private set; }
        public string Message { get; private set; }
    }

    public partial class StandardTopicFilter : IEventFilter
    {
        private readonly HashSet<string> _topics;

        public StandardTopicFilter(IEnumerable<string> topics) { _topics = new HashSet<string>(topics); }
        public StandardTopicFilter(params string[] topics) : this((IEnumerable<string>)topics) { }

        public virtual bool IsMatch(IEvent eventInformation) { return _topics.Contains(eventInformation.Topic); }
    }

    public partial class EventManager
    {
        private readonly List<KeyValuePair<IEventObserver, IEventFilter>> _subscriptions = new List<KeyValuePair<IEventObserver, IEventFilter>>();

        /// <summary>The event manager of the running application.</summary>
        public static EventManager FrameworkInstance { get; set; }

        /// <summary>Messages published so far (the stand-in has no message window).</summary>
        public List<StandardMessageEvent> Messages { get; } = new List<StandardMessageEvent>();

        public void Subscribe(IEventObserver observer, IEventFilter filter = null)
        {
            _subscriptions.Add(new KeyValuePair<IEventObserver, IEventFilter>(observer, filter));
        }

        public void Unsubscribe(IEventObserver observer) { _subscriptions.RemoveAll(s => s.Key == observer); }

        public void Publish(IEvent eventInformation) { PublishAndWait(eventInformation); }

        /// <summary>Delivers the event to every observer whose filter matches it, in order of subscription.</summary>
        public void PublishAndWait(IEvent eventInformation)
        {
            if (eventInformation is StandardMessageEvent message)
            {
                Messages.Add(message);
                Console.Error.WriteLine("{0}: {1}", message.MessageType, message.Message);
            }
            foreach (var subscription in _subscriptions.ToList())
                if (subscription.Value == null || subscription.Value.IsMatch(eventInformation))
                    subscription.Key.Receive(eventInformation);
        }
    }
}
