// Host stand-in: options of the file dialogs.
namespace Melmedex.UI.Toolkit
{
    [System.Flags]
    public enum FileDialogOptions { None = 0, AllowMultiSelect = 1 }
}
