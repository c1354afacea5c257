// Host stand-in: the GUI side of an add-in, loaded after its core side.
namespace Melmedex.UI.Interfaces
{
    public partial interface IDefineGui
    {
        void Load(Melmedex.UI.GuiDefineContext context);
    }
}
