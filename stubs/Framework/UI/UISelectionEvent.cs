// Host stand-in: the event a view raises when its selection changes ("Selection Changed").
using Melmedex.Core.Events;

namespace Melmedex.UI
{
    public class UISelectionEvent : StandardEvent
    {
        public UISelectionEvent(Views.View view) : base("Selection Changed", "UI", "UI") { View = view; }
        public Views.View View { get; private set; }
        public UISelection<T> GetSelection<T>() { return View.GetSelection<T>(); }
    }
}
