// Host stand-in: the arguments of a toolkit event.
namespace Melmedex.UI.Toolkit
{
    public class EventArgs : System.EventArgs { }
}
