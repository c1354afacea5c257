// Host stand-in: an operation of the GUI (a menu or toolbar item) and its enabling callback.
namespace Melmedex.UI.Interfaces
{
    public interface IGuiOperation
    {
        void Invoke(Melmedex.UI.GuiOperationContext context);
        void GuiItemCallBack(Melmedex.UI.GuiInformationContext context);
    }
}
