// Host stand-in: flags of the file dialogs.
namespace Melmedex.UI.Toolkit
{
    [System.Flags]
    public enum FileDialogFlags { None = 0 }
}
