// Host stand-in: a GUI operation the host asks whether its menu entry shows.
namespace Melmedex.UI.Interfaces
{
    public interface IGuiOperationContainer
    {
        void GuiItemCallBack(GuiInformationContext guiInformation);
    }
}
