// Host stand-in: the buttons of a message box.
namespace Melmedex.UI.Toolkit
{
    public enum MessageBoxButtons
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel
    }
}
