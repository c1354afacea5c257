// Host stand-in: the handler of a combo box's selection change.
namespace Melmedex.UI.Toolkit
{
    public delegate void ComboBoxSelectionChangedEventDelegate(object sender, EventArgs args);
}
