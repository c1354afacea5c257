// Host stand-in: a text input.
namespace Melmedex.UI.Toolkit
{
    public class TextBox : Control { }
}
