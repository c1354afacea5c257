// Host stand-in: the handler of a toolkit event.
namespace Melmedex.UI.Toolkit
{
    public delegate void EventDelegate(object sender, EventArgs args);
}
