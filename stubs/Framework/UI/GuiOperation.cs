// Host stand-in: the base of GUI operations that take arguments.
namespace Melmedex.UI
{
    public abstract class GuiOperation<TArgs> : Interfaces.IGuiOperation where TArgs : GuiOperationArgs
    {
        public virtual void Invoke(GuiOperationContext context) { }
        public virtual void Invoke(GuiOperationContext context, TArgs args) { Invoke(context); }
        public virtual void GuiItemCallBack(GuiInformationContext context) { }
    }
}
