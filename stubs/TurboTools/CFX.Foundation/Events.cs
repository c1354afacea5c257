// Stand-in for the outside CFX Foundation library: editor and project events of the source objects.
using System.Collections.Generic;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;

namespace Melmedex.CFX.Foundation.Events
{
    public interface IEventForEditorHandler { void HandleEvent(IEvent eventInfo); }
    public interface IProjectSavedEventHandler { void HandleEvent(IEvent eventInfo); }
    public interface ISingleEntityModifiedEventHandler { void HandleEvent(IEvent eventInfo); }

    /// <summary>Keeps the editor title of a source object while its editor is open.</summary>
    public static class EditorTitleObserver
    {
        private static readonly HashSet<SourceDataObject> _attached = new HashSet<SourceDataObject>();
        public static void Attach(IProtectedContext context, SourceDataObject data) { _attached.Add(data); }
        public static void Detach(SourceDataObject data) { _attached.Remove(data); }
    }
}

namespace Melmedex.CFX.Foundation.Events
{
    /// <summary>Calls a handler when one entity is modified (published on the entity's topic).</summary>
    public class SingleEntityModifiedObserver : IEventObserver
    {
        private readonly ISingleEntityModifiedEventHandler _handler;
        public Melmedex.Core.DataModel.DataReference Entity { get; set; }

        public SingleEntityModifiedObserver(ISingleEntityModifiedEventHandler handler) { _handler = handler; }

        public void Receive(IEvent eventInfo) { _handler.HandleEvent(eventInfo); }
    }

    /// <summary>Calls a handler when the project is saved.</summary>
    public class ProjectSavedObserver : IEventObserver
    {
        private readonly IProjectSavedEventHandler _handler;
        public ProjectSavedObserver(IProjectSavedEventHandler handler) { _handler = handler; }
        public void Receive(IEvent eventInfo) { _handler.HandleEvent(eventInfo); }
    }
}

namespace Melmedex.CFX.Foundation.Events
{
    /// <summary>Matches the data events (e.g. EntityModified) that name one entity among their references.</summary>
    public class SingleEntityModifiedFilter : IEventFilter
    {
        private readonly Melmedex.Core.DataModel.DataReference _entity;
        public SingleEntityModifiedFilter(Melmedex.Core.DataModel.DataReference entity) { _entity = entity; }

        public bool IsMatch(IEvent eventInformation)
        {
            var refs = eventInformation.GetData("DataReferences") as IEnumerable<Melmedex.Core.DataModel.DataReference>;
            if (refs == null) return false;
            foreach (var r in refs) if (r.Equals(_entity)) return true;
            return false;
        }
    }
}

namespace Melmedex.CFX.Foundation.Events
{
    /// <summary>Matches the project-saved events.</summary>
    public class ProjectSavedFilter : StandardTopicFilter
    {
        public ProjectSavedFilter() : base("ProjectSaved") { }
    }
}

namespace Melmedex.CFX.Foundation.Events
{
    /// <summary>Passes the events its filter matches to an editor's handler while the editor is open.</summary>
    public class EventsForEditorObserver : IEventObserver
    {
        public enum EventQueue { UI, Background }
        private readonly IEventForEditorHandler _handler;
        public IEventFilter Filter { get; private set; }
        public EventsForEditorObserver(IEventForEditorHandler handler, IEventFilter filter, EventQueue queue) { _handler = handler; Filter = filter; }
        public void Receive(IEvent eventInfo) { _handler.HandleEvent(eventInfo); }
    }

    /// <summary>Matches the requests to release a licence.</summary>
    public class RequestAcleReleaseFilter : StandardTopicFilter
    {
        public RequestAcleReleaseFilter() : base("Licensing") { }
    }
}
