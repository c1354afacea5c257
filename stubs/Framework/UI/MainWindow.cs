// Host stand-in: the main window of the host's user interface; there is none.
namespace Melmedex.UI
{
    public class MainWindow
    {
        public object Window { get { return null; } }
    }
}
