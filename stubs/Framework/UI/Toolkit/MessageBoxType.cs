// Host stand-in: the icon of a message box.
namespace Melmedex.UI.Toolkit
{
    public enum MessageBoxType
    {
        Information,
        Warning,
        Error,
        Question
    }
}
