// Host stand-in: the window style of a dialog.
namespace Melmedex.UI.Toolkit
{
    [System.Flags]
    public enum DialogStyle { None = 0, CloseButton = 1, Resizeable = 2, NoResizeSupport = 4, PositionDisabled = 8, Modal = 16, Title = 32, OKWithDialogResult = 64, Resizable = Resizeable }
}
