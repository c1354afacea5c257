// Host stand-in: the model behind a view; it tells its observers of changes.
namespace Melmedex.UI.Views
{
    public class ViewModel
    {
        public void NotifyObservers(ViewModelEvent modelEvent) { }
    }
}
