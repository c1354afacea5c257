// Host stand-in: the arguments of a window about to close.
namespace Melmedex.UI.Toolkit
{
    public class WindowCloseEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }
}
