// Host stand-in: the buttons of a prebuilt dialog.
namespace Melmedex.UI.Toolkit
{
    [System.Flags]
    public enum DialogButtons { None = 0, OK = 1, Cancel = 2, Yes = 4, No = 8 }
}
