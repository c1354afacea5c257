// Host stand-in: a change of a view's model.
namespace Melmedex.UI.Views
{
    public class ViewModelEvent
    {
        public ViewModelEvent(TableModelEvent kind, string viewName) { Kind = kind; ViewName = viewName; }
        public TableModelEvent Kind { get; private set; }
        public string ViewName { get; private set; }
    }
}
