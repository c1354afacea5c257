// Host stand-in: events of the user interface.
namespace Melmedex.UI
{
    public class UIEventSource
    {
        public event System.EventHandler ApplicationAboutToExit;
    }
}
