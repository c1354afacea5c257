// Host stand-in: an operation of the GUI (a menu or toolbar item); its enabling callback comes from IGuiOperationContainer.
namespace Melmedex.UI.Interfaces
{
    public interface IGuiOperation : IGuiOperationContainer
    {
        void Invoke(Melmedex.UI.GuiOperationContext context);
    }
}
