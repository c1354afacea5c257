// Host stand-in: a GUI operation the host invokes from a menu entry.
namespace Melmedex.UI.Interfaces
{
    public interface IGuiOperation
    {
        void Invoke(GuiOperationContext context);
    }
}
