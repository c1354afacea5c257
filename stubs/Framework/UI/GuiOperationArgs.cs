// Host stand-in: arguments a GUI operation is invoked with.
namespace Melmedex.UI
{
    public class GuiOperationArgs
    {
    }
}
