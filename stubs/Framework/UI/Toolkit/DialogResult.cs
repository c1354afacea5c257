// Host stand-in: the answer of a message box.
namespace Melmedex.UI.Toolkit
{
    public enum DialogResult
    {
        None,
        OK,
        Cancel,
        Cancelled = Cancel,
        Yes,
        No
    }
}
